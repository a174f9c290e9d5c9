using System.Collections.Generic;
using UnityEngine;

namespace com.branevia.gui
{
	/// <summary>
	/// Holds children, drawn in the order they were added so later ones cover earlier ones. Unless a
	/// size is set, its size is the bounds of its children. A mask clips the children to the
	/// rectangle (0, 0, maskSize), for drawing and for the mouse alike.
	/// </summary>
	public class GUIContainer : GUIInteractiveObject
	{
		private List<GUIInteractiveObject> _children = new List<GUIInteractiveObject>();
		private bool _hasMask;
		private Vector2 _maskSize;

		public bool hasMask { get { return _hasMask; } set { _hasMask = value; } }
		public Vector2 maskSize { get { return _maskSize; } set { _maskSize = value; } }

		public GUIContainer()
		{
		}

		/// <summary>
		/// A child that has another parent leaves it first.
		/// </summary>
		public void AddChild(GUIInteractiveObject p_child)
		{
			if (p_child.parent != null)
				p_child.parent.RemoveChild(p_child);
			_children.Add(p_child);
			p_child.parent = this;
		}

		/// <summary>
		/// An object that is not a child is ignored.
		/// </summary>
		public void RemoveChild(GUIInteractiveObject p_child)
		{
			if (_children.Remove(p_child))
				p_child.parent = null;
		}

		public override Vector2 contentSize
		{
			get
			{
				if (_children.Count == 0)
					return Vector2.zero;
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				foreach (GUIInteractiveObject child in _children)
				{
					Matrix4x4 m = child.localMatrix;
					float w = child.width, h = child.height;
					for (int i = 0; i < 4; i++)
					{
						Vector3 p = m.MultiplyPoint3x4(new Vector3(i % 2 == 0 ? 0f : w, i < 2 ? 0f : h, 0f));
						minX = p.x < minX ? p.x : minX;
						minY = p.y < minY ? p.y : minY;
						maxX = p.x > maxX ? p.x : maxX;
						maxY = p.y > maxY ? p.y : maxY;
					}
				}
				return new Vector2(maxX - minX, maxY - minY);
			}
		}

		protected override void Draw()
		{
			if (hasMask)
			{
				GUI.matrix = drawMatrix;
				GUI.BeginGroup(new Rect(0f, 0f, maskSize.x, maskSize.y));
			}
			foreach (GUIInteractiveObject child in _children.ToArray())
				child.Render(drawMatrix, drawAlpha);
			if (hasMask)
				GUI.EndGroup();
		}

		/// <summary>
		/// Children first, topmost first; a container without a mouse-enabled flag hides its whole
		/// subtree from the mouse.
		/// </summary>
		public override GUIInteractiveObject HitTest(Vector2 p_point, Matrix4x4 p_parentMatrix)
		{
			if (!shown || !mouseEnabled)
				return null;
			Matrix4x4 world = p_parentMatrix * localMatrix;
			if (hasMask)
			{
				Vector3 local = ToLocal(p_point, world);
				if (local.x < 0f || local.y < 0f || local.x > maskSize.x || local.y > maskSize.y)
					return null;
			}
			for (int i = _children.Count - 1; i >= 0; i--)
			{
				GUIInteractiveObject hit = _children[i].HitTest(p_point, world);
				if (hit != null)
					return hit;
			}
			return hitsSelf && Contains(p_point, world) ? this : null;
		}

		/// <summary>
		/// Whether the container's own rectangle takes the mouse; a plain container has no area of its
		/// own.
		/// </summary>
		public virtual bool hitsSelf { get { return false; } }
	}
}
