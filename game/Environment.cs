/*
 * Tracks the hero for other scripts. It takes the hero from the engine once the game is in
 * progress, then each frame caches the hero's position, its XZ projection, and the nav area below
 * it. It also keeps a timer for explosion sounds with camera shake, spaced by a randomized delay.
 */
using UnityEngine;

public class Environment : MonoBehaviour
{
	[HideInInspector]
	public Vector3 heroPosition;
	public Vector3 heroPosition2d;
	
	[HideInInspector]
	public Hero hero;
	
	public NavArea currentHeroArea;
	public NavGraph currentStageGraph;
	public LayerMask navAreaCheckMask;
	
	private RaycastHit navAreaCheck;
	public float explosionDelay;
	float originalDelay;
	public AudioClip[] explosionSounds;
	float explosionTimer = 0;

	void Start ()
	{
		explosionTimer = 0;
		originalDelay = explosionDelay;
	}
	
	public void Update ()
	{
		if (hero == null && ActionEngine.instance.gameState == GameStates.IN_GAME) {
			hero = ActionEngine.instance.hero;
		}
		
		if (hero == null) {
			return;
		}
		
		heroPosition = hero.transform.position;
		heroPosition2d = XMath.XZPosition(heroPosition);
		
		// Casts up to 10 units along the hero's own down axis from one unit above it; with no hit,
		// currentHeroArea becomes null.
		if (Physics.Raycast(hero.transform.position+Vector3.up, -hero.transform.up, out navAreaCheck, 10, navAreaCheckMask)) {
			currentHeroArea = navAreaCheck.collider.GetComponent<NavArea>();
		} else {
			currentHeroArea = null;
		}
	}
	
	private void EventualExplosion ()
	{
		if (explosionTimer >= explosionDelay) {
			audio.PlayOneShot(explosionSounds[Random.Range(0, explosionSounds.Length)], 1);
			explosionTimer = 0;
			// Each new gap is drawn between 80% and 120% of the starting delay; a delay of 2 s
			// gives 1.6 s to 2.4 s.
			explosionDelay = Random.Range(.8f, 1.2f) * originalDelay;
			ActionEngine.instance.gamePlayCamera.Shake(.5f, 20, .5f);
		} else {
			explosionTimer += Time.deltaTime;
		}
	}
	
}
