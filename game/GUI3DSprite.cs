/*
 * Adds to the base element the texture the material holds as _MainTex at Start, kept for
 * subclasses as textureNormal.
 */
using UnityEngine;

public class GUI3DSprite : GUI3DElement
{
	protected Texture2D textureNormal;
	/*METHODS************************************************************************************/
	public new void Start()
	{
		base.Start();
		
		textureNormal = (Texture2D)renderer.material.GetTexture("_MainTex");
	}
	
	public new void Update()
	{
		base.Update();
	}
}
