/*
 * Places a 3D object as a screen GUI item using a pixel offset from a chosen corner, edge or
 * middle. Start finds the camera named "gui3D_Camera" and records the original scale. It also
 * turns initialPixelInset, written against a 900 by 500 layout, into an offset from the chosen
 * anchor. Update reapplies the offset and rescales whenever the screen size changes. The size
 * starts at zero, so this also happens on the first Update. Setting pixelInset converts anchor
 * plus offset to a world position through that camera and keeps the object's z.
 */
using UnityEngine;

public abstract class GUI3DElement : MonoBehaviour
{
	public GUI3DAlignmentVertical alignVertical;
	public GUI3DAlignmentHorizontal alignHorizontal;
	
	public Vector3 initialPixelInset;
	
	/*PROPERTIES*********************************************************************************/
	public Vector2 pixelInset {
		get {
			return _pixelInset;
		} set {
			_pixelInset = value;
			
			float initialZ = thisTransform.position.z;
			// Screen.width / 2 is integer division, so a width of 1281 anchors MIDDLE at 640.
			float newX = (alignHorizontal == GUI3DAlignmentHorizontal.RIGHT ? Screen.width : alignHorizontal == GUI3DAlignmentHorizontal.MIDDLE ? Screen.width / 2 : 0) + value.x;
			// newY counts down from the top, as the inset does; Unity screen y grows upward, so it
			// is turned over for ScreenToWorldPoint.
			float newY = (alignVertical == GUI3DAlignmentVertical.BOTTOM ? Screen.height : alignVertical == GUI3DAlignmentVertical.MIDDLE ? Screen.height / 2 : 0) + value.y;
			// ScreenToWorldPoint with z 0 yields a point on the camera's plane, so only x and y
			// are used and the next line restores the original depth.
			thisTransform.position = cameraGUI.ScreenToWorldPoint(new Vector3(newX, Screen.height - newY, 0));
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, initialZ);
		}
	}
	
	public float alpha {
		get {
			return renderer.material.color.a;
		} set {
			Color c = renderer.material.color;
			renderer.material.color = new Color(c.r, c.g, c.b, value);
		}
	}
	
	private Vector2 _pixelInset;
	private float _alpha;
	
	/*PRIVATE VARIABLES**************************************************************************/
	private Camera cameraGUI;
	private Transform thisTransform;
	private Vector2 oldSreenSize;
	private Vector3 initialScale;
	private RaycastHit hitTest;
	
	/*INITIALIZATION*****************************************************************************/
	public virtual void Start()
	{
		thisTransform = transform;
		// Requires a GameObject with exactly this name carrying a Camera, or the lookup fails.
		cameraGUI = GameObject.Find("gui3D_Camera").camera;
		
		initialScale = thisTransform.localScale;
		
		// Example: RIGHT with initial x 860 stores -40. On a 1280-wide screen the setter then
		// gives newX = 1280 - 40 = 1240, keeping the distance from the right edge.
		_pixelInset = new Vector2(initialPixelInset.x - (alignHorizontal == GUI3DAlignmentHorizontal.RIGHT ? 900 : alignHorizontal == GUI3DAlignmentHorizontal.MIDDLE ? 450 : 0), 
			initialPixelInset.y - (alignVertical == GUI3DAlignmentVertical.BOTTOM ? 500 : alignVertical == GUI3DAlignmentVertical.MIDDLE ? 250 : 0));
	}
	
	public virtual void Update()
	{
		if(Screen.width != oldSreenSize.x || Screen.height != oldSreenSize.y)
		{
			pixelInset = _pixelInset;
			// Scales x and z by 500 / height, so on a 1000-high screen both halve. The y scale is
			// always set to 1.
			thisTransform.localScale = new Vector3(initialScale.x * (500.0f / Screen.height), 1, initialScale.z * (500.0f / Screen.height));
		}
		oldSreenSize = new Vector2(Screen.width, Screen.height);
	}
}
