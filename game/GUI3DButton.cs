/*
 * Tweens a shader blend on a 3D sprite as the mouse enters and leaves it. The ratioTransition
 * property reads and writes the material's _AuxValue float, so tweening it to 1 or 0 drives the
 * blend directly.
 */
using UnityEngine;

using com.branevia.events;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

public class GUI3DButton : GUI3DSprite
{
	protected Texture2D textureOver;
	private bool _enableOver;
	public float transitionTime = 0.5f;

	public GUI3DButton()
	{
	}

	public float ratioTransition
	{
		get
		{
			return renderer.material.GetFloat("_AuxValue");
		}
		set
		{
			renderer.material.SetFloat("_AuxValue", value);
		}
	}

	public bool enableOver
	{
		get
		{
			return _enableOver;
		}
		set
		{
			_enableOver = value;
		}
	}

	// Use this for initialization
	public void Start () 
	{
		// The base setup runs first; hover is then enabled and the _AuxTex texture is kept in
		// textureOver.
		base.Start();
		_enableOver = true;
		textureOver = (Texture2D)renderer.material.GetTexture("_AuxTex");
	}

	// Update is called once per frame
	public void Update () 
	{
		base.Update();
	}

	private void OnMouseEnter()
	{
		// Entering only starts the tween while in game and with hover enabled.
		if(ActionEngine.instance.gameState == GameStates.IN_GAME && _enableOver)
		{
			ByteTween.Add(this, "ratioTransition", 1f, transitionTime, 0, CubicEase.Out);
		}
	}

	private void OnMouseExit()
	{	
		// Leaving ignores _enableOver, so a blend already raised still eases back to 0.
		if(ActionEngine.instance.gameState == GameStates.IN_GAME)
		{
			ByteTween.Add(this, "ratioTransition", 0f, transitionTime, 0, CubicEase.Out);
		}
	}
}
