using UnityEngine;
using com.branevia.events;

namespace com.branevia.gui
{
	/// <summary>
	/// Anything on the GUI stage. It is placed by position, rotation (degrees) and scale about its
	/// pivot, a fraction of its size; it fades with alpha (a negative alpha hides it from drawing and
	/// from the mouse, while 0 stays hittable) and hears the GUI events.
	/// </summary>
	public abstract class GUIInteractiveObject : EventDispatcher<int, GUIEventHandler>
	{
		public GUIContainer parent;
		private Vector2 _position;
		private Vector2 _scale = Vector2.one;
		private Vector2 _relativePivot;
		private float _rotation;
		private float _alpha = 1f;
		/// <summary>
		/// A size set from outside, or -1 to follow the content.
		/// </summary>
		private float _width = -1f;
		private float _height = -1f;
		private bool _visible = true;
		private bool _mouseEnabled = true;

		public bool visible { get { return _visible; } set { _visible = value; } }
		public bool mouseEnabled { get { return _mouseEnabled; } set { _mouseEnabled = value; } }

		/// <summary>
		/// The one stage, wherever the object is.
		/// </summary>
		public GUIStage stage { get { return GUIStage.stage; } }

		public Vector2 position { get { return _position; } set { _position = value; } }
		public float x { get { return _position.x; } set { _position.x = value; } }
		public float y { get { return _position.y; } set { _position.y = value; } }
		public Vector2 scale { get { return _scale; } set { _scale = value; } }
		public float rotation { get { return _rotation; } set { _rotation = value; } }
		public float alpha { get { return _alpha; } set { _alpha = value; } }
		public Vector2 relativePivot { get { return _relativePivot; } set { _relativePivot = value; } }
		public float relativePivotX { set { _relativePivot.x = value; } }
		public float relativePivotY { set { _relativePivot.y = value; } }

		public virtual float width { get { return _width >= 0f ? _width : contentSize.x; } set { _width = value; } }
		public virtual float height { get { return _height >= 0f ? _height : contentSize.y; } set { _height = value; } }
		public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }

		public bool widthSet { get { return _width >= 0f; } }

		/// <summary>
		/// The size the content gives when none is set.
		/// </summary>
		public virtual Vector2 contentSize { get { return Vector2.zero; } }

		/// <summary>
		/// A nine-slice guide; plain objects have nothing to slice.
		/// </summary>
		public virtual RectGuide sliceGuide { set { } }

		/// <summary>
		/// The image; plain objects have none.
		/// </summary>
		public virtual Texture2D texture { get { return null; } set { } }

		/// <summary>
		/// The mouse's y in this object's own coordinates.
		/// </summary>
		public float mouseY { get { return ToLocal(GUIStage.mouse).y; } }

		public void AddListener(GUIMouseEventType p_type, GUIEventHandler p_handler) { AddListener((int)p_type, p_handler); }
		public void AddListener(GUIEventType p_type, GUIEventHandler p_handler) { AddListener((int)p_type, p_handler); }
		public void AddListener(GUIStageEventType p_type, GUIEventHandler p_handler) { AddListener((int)p_type, p_handler); }

		public override void Dispatch(int p_type, params object[] p_args)
		{
			Dispatch(new GUIBaseEvent(p_type, this));
		}

		/// <summary>
		/// Dispatches on this object, then on each parent up to the stage.
		/// </summary>
		public void Bubble(GUIMouseEventType p_type)
		{
			for (GUIInteractiveObject o = this; o != null; o = o.parent)
				o.Dispatch((int)p_type);
		}

		/// <summary>
		/// Position, then rotation and scale about the pivot.
		/// </summary>
		public Matrix4x4 localMatrix
		{
			get
			{
				Matrix4x4 place = Matrix4x4.TRS(new Vector3(_position.x, _position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, _rotation)), new Vector3(_scale.x, _scale.y, 1f));
				if (_relativePivot.x == 0f && _relativePivot.y == 0f)
					return place;
				return place * Matrix4x4.TRS(new Vector3(-_relativePivot.x * width, -_relativePivot.y * height, 0f), Quaternion.identity, Vector3.one);
			}
		}

		public Matrix4x4 worldMatrix { get { return parent == null ? localMatrix : parent.worldMatrix * localMatrix; } }

		/// <summary>
		/// The transform and alpha of the pass being drawn, each multiplied down from the stage.
		/// </summary>
		public Matrix4x4 drawMatrix;
		public float drawAlpha;

		public bool shown { get { return visible && _alpha >= 0f; } }

		public void Render(Matrix4x4 p_parentMatrix, float p_parentAlpha)
		{
			if (!shown)
				return;
			drawMatrix = p_parentMatrix * localMatrix;
			drawAlpha = p_parentAlpha * Mathf.Clamp01(_alpha);
			Draw();
		}

		protected virtual void Draw()
		{
		}

		/// <summary>
		/// Draws a texture over this object's own rectangle with its transform, tint and alpha.
		/// </summary>
		public void DrawImage(Texture2D p_texture, Color p_tint, Rect p_texCoords)
		{
			GUI.matrix = drawMatrix;
			GUI.color = new Color(p_tint.r, p_tint.g, p_tint.b, p_tint.a * drawAlpha);
			GUI.DrawTextureWithTexCoords(new Rect(0f, 0f, width, height), p_texture, p_texCoords);
		}

		/// <summary>
		/// A stage point in this object's own coordinates.
		/// </summary>
		public Vector3 ToLocal(Vector2 p_point)
		{
			return ToLocal(p_point, worldMatrix);
		}

		public static Vector3 ToLocal(Vector2 p_point, Matrix4x4 p_world)
		{
			return p_world.inverse.MultiplyPoint3x4(new Vector3(p_point.x, p_point.y, 0f));
		}

		/// <summary>
		/// Whether a stage point falls in this object's own rectangle.
		/// </summary>
		public bool Contains(Vector2 p_point, Matrix4x4 p_world)
		{
			Vector3 local = ToLocal(p_point, p_world);
			return local.x >= 0f && local.y >= 0f && local.x <= width && local.y <= height;
		}

		/// <summary>
		/// The topmost mouse-enabled object at the point, within this one.
		/// </summary>
		public virtual GUIInteractiveObject HitTest(Vector2 p_point, Matrix4x4 p_parentMatrix)
		{
			return shown && mouseEnabled && Contains(p_point, p_parentMatrix * localMatrix) ? this : null;
		}
	}
}
