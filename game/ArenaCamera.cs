/*
 * Each late update points the follow camera at the hero's camera target, but moves it only while
 * the game state is IN_GAME.
 */
using UnityEngine;

public class ArenaCamera : FollowCamera {

	public virtual void Start ()
	{
		base.Start ();
	}
	
	public override void LateUpdate ()
	{
		
		targetToLook = ActionEngine.instance.hero.targetCamera;
		
		switch (ActionEngine.instance.gameState) {
		case GameStates.IN_GAME:
			base.LateUpdate ();
			break;
		}
	}
}
