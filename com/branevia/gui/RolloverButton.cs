using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

namespace com.branevia.gui
{
	/// <summary>
	/// A button of two textures: the over texture fades in over transitionTime while the mouse is on
	/// the button and out when it leaves. The button itself takes the mouse, not its images.
	/// </summary>
	public class RolloverButton : GUIContainer
	{
		private GUISprite _normal;
		private GUISprite _over;
		private float _transitionTime;

		public float transitionTime { get { return _transitionTime; } set { _transitionTime = value; } }

		public RolloverButton(Texture2D p_normal, Texture2D p_over)
		{
			_normal = new GUISprite(p_normal);
			_normal.mouseEnabled = false;
			AddChild(_normal);
			_over = new GUISprite(p_over);
			_over.mouseEnabled = false;
			_over.alpha = 0f;
			AddChild(_over);
			AddListener(GUIMouseEventType.MOUSE_OVER, (ev) => Fade(1f));
			AddListener(GUIMouseEventType.MOUSE_OUT, (ev) => Fade(0f));
		}

		public Texture2D normalTexture { set { _normal.texture = value; } }

		public override bool hitsSelf { get { return true; } }

		private void Fade(float p_alpha)
		{
			ByteTween.Cancel(_over, "alpha");
			ByteTween.Add(_over, "alpha", p_alpha, transitionTime, 0f, LinearEase.Ease);
		}
	}
}
