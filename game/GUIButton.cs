/*
 * Builds a button from stacked layers. A normal layer sits under an over layer that fades in and
 * out on mouse over and out, and an optional active layer is shown while the button is selected. A
 * hit area receives the mouse events. Width and height setters copy the value to each non-null
 * layer. While selected, the hover handlers do nothing, and the normal and active layers swap
 * visibility.
 */
using com.branevia;
using com.branevia.gui;
using com.branevia.events;
using com.branevia.manager;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

public class GUIButton : GUIContainer
{
	private GUIInteractiveObject _normalObject;
	private GUIInteractiveObject _overObject;
	private GUIInteractiveObject _activeObject;
	private GUIInteractiveObject _hitCollider;
	
	private bool _selected;
	
	/// <summary>
	/// Default fade length in seconds, copied into each button when it is constructed; changing it
	/// later leaves existing buttons unchanged.
	/// </summary>
	public static float globalTransitionTime = 0.1f;
	private TransitionHandler _easeIn;
	private TransitionHandler _easeOut;
	private float _transitionTime;
	
	public GUIButton(GUIInteractiveObject p_normalObject, GUIInteractiveObject p_overObject, GUIInteractiveObject p_activeObject = null, GUIInteractiveObject p_hitCollider = null)
	{
		_normalObject = p_normalObject;
		// Only the hit area is meant to take mouse input, so the visual layers have it turned off.
		_normalObject.mouseEnabled = false;
		AddChild(_normalObject);
		
		_overObject = p_overObject;
		// The over layer starts fully transparent and only becomes visible through the hover fade.
		_overObject.alpha = 0f;
		_overObject.mouseEnabled = false;
		AddChild(_overObject);
		
		if (p_activeObject != null)
		{
			_activeObject = p_activeObject;
			_activeObject.visible = false;
			_activeObject.mouseEnabled = false;
			AddChild(_activeObject);
		}
		
		_easeIn = LinearEase.Ease;
		_easeOut = LinearEase.Ease;
		_transitionTime = globalTransitionTime;
		
		
		
		// With no separate hit area, the over layer also serves as the hit area and has mouse
		// input turned back on; a separate one is added last and kept transparent.
		if (p_hitCollider == null)
		{
			_hitCollider = _overObject;
			_hitCollider.mouseEnabled = true;
		}
		else
		{
			_hitCollider = p_hitCollider;
			_hitCollider.alpha = 0f;
			AddChild(_hitCollider);
		}
		
		_transitionTime = globalTransitionTime;
		
		_hitCollider.AddListener(GUIMouseEventType.MOUSE_OVER, 
			delegate(GUIBaseEvent ev)
			{
				if (!_selected)
				{
					// Reads the transitionTime property, which returns the same field; a time of
					// zero or less sets alpha directly instead of tweening.
					if (transitionTime > 0f)
					{
						ByteTween.Add<float>( _overObject, "alpha", 1f, _transitionTime, 0f, _easeIn);
					} else{
						_overObject.alpha = 1f;
					}
				}
			}
			
		);
		
		_hitCollider.AddListener(GUIMouseEventType.MOUSE_OUT, 
			delegate(GUIBaseEvent ev)
			{
				if (!_selected)
				{
					if (transitionTime > 0f)
					{
						ByteTween.Add<float>( _overObject, "alpha", 0f, _transitionTime, 0f, _easeOut);
					} else{
						_overObject.alpha = 0f;
					}
				}
				
			}
		);
	}
	
	/// <summary>
	/// The getter reports the normal layer's width, while the height getter reports the container's
	/// own value.
	/// </summary>
	public override float width
	{
		set
		{
			base.width = value;
			if (_normalObject != null)
				_normalObject.width = value;
			if (_overObject != null)
				_overObject.width = value;
			if (_activeObject != null)
				_activeObject.width = value;
			if (_hitCollider != null)
				_hitCollider.width = value;
		}
		
		get
		{
			return _normalObject.width;
		}
	}

	public override float height
	{
		set
		{
			base.height = value;
			if (_normalObject != null)
				_normalObject.height = value;
			if (_overObject != null)
				_overObject.height = value;
			if (_activeObject != null)
				_activeObject.height = value;
			if (_hitCollider != null)
				_hitCollider.height = value;
		}
		
		get
		{
			return base.height;
		}
	}
	
	
	/// <summary>
	/// These setters only swap the stored reference; the new object is not added as a child, and
	/// the constructor's mouse listeners stay on the original hit area.
	/// </summary>
	public GUIInteractiveObject normalObject
	{
		get	{ return _normalObject; }
		set { _normalObject = value; }
	}
	
	public GUIInteractiveObject overObject
	{
		get	{ return _overObject; }
		set { _overObject = value; }
	}
	
	public GUIInteractiveObject activeObject
	{
		get	{ return _activeObject; }
		set { _activeObject = value; }
	}
	
	public GUIInteractiveObject hitCollider
	{
		get	{ return _hitCollider; }
		set { _hitCollider = value; }
	}
	
	/// <summary>
	/// Maps straight to the container's mouseEnabled.
	/// </summary>
	public bool enabled
	{
		get	{ return mouseEnabled; }
		set { mouseEnabled = value; }
	}
	
	public bool selected
	{
		get	{ return _selected; }
		
		set
		{
			if (value == true)
			{
				if (_overObject != null)
				{
					// Cancelling before alpha is set to 0 keeps a running fade from raising it
					// again afterwards.
					ByteTween.Cancel(_overObject);
					_overObject.alpha = 0f;
				}
					
				if (_normalObject != null)
					_normalObject.visible = false;
				
				if (_activeObject != null)
					_activeObject.visible = true;
				
			}else
			{
				// Deselecting brings back the normal layer, but the over layer stays at alpha 0
				// until the next mouse over.
				if (_normalObject != null)
					_normalObject.visible = true;
				
				if (_activeObject != null)
					_activeObject.visible = false;
			}

			// Stored after the layers change; while it is true, both hover handlers skip their
			// fades.
			_selected = value;
		}
	}
	
	/// <summary>
	/// Only the three visual layers receive the slice guide, not the hit area.
	/// </summary>
	public override RectGuide sliceGuide
	{
		set
		{
			if (_normalObject != null)
				_normalObject.sliceGuide = value;
			if (_overObject != null)
				_overObject.sliceGuide = value;
			if (_activeObject != null)
				_activeObject.sliceGuide = value;
		}
	}
	
	public TransitionHandler easeIn
	{
		get { return _easeIn; }
		set { _easeIn = value; }
	}
	
	public TransitionHandler easeOut
	{
		get { return _easeOut; }
		set { _easeOut = value; }
	}
	
	public float transitionTime
	{
		get { return _transitionTime; }
		set { _transitionTime = value; }
	}
}
