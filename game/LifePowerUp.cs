/*
 * A pickup that reacts to a collider tagged targetTag. It sends stats, adds valueEffect to hero
 * energy when energy is below 1, and plays the effect, glow and sound. It passes its index to
 * PowerUpManager so a respawn timer starts, then destroys itself.
 */
using UnityEngine;
using com.branevia.system;

public class LifePowerUp : MonoBehaviour 
{
 	public int index;
 	public float valueEffect;
	public string targetTag;
	public GameObject pickUpEffect;
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == targetTag)
		{
			// The first pickup of a run ends the no-health streak, so Godlike is reported at the
			// current level and the flag is cleared.
			if (PowerUpManager.notPickUpHealth)
			{
				AchievementManager.SendStat(con.aquiris.achievement.Godlike, ActionEngine.instance.hero.level);
				PowerUpManager.notPickUpHealth = false;
			}
			
			AchievementManager.SendStat(con.aquiris.achievement.PotionFan, 1);
			
			if(ActionEngine.instance.environment.hero.energy < 1)
			{
				ActionEngine.instance.environment.hero.energy += valueEffect;
			}
			
			Instantiate(pickUpEffect, transform.position, Quaternion.identity);
			
			ActionEngine.instance.GetComponent<PowerUpManager>().CollectedPowerUp(index);
			
			GlowEffect glow = ActionEngine.instance.gamePlayCamera.GetComponent<GlowEffect>();
			// The intensity is saved so the timed callback after 1 second can restore it and turn
			// the glow off.
			var oldGlowInt = glow.glowIntensity;
			glow.glowIntensity = 1.13f;
			glow.enabled = true;
			com.branevia.motion.tween.ByteTween.Add<Color>(glow, "glowTint", new Color(0.0f,0.5294118f,0.6666667f,1.0f), 0.5f, 0, com.branevia.motion.tween.transition.CubicEase.Out);
			com.branevia.motion.tween.ByteTween.Add<Color>(glow, "glowTint", Color.black, 0.5f, 0.5f, com.branevia.motion.tween.transition.CubicEase.In);
			Timer.TimedFunction(1, delegate{
				glow.enabled = false;
				glow.glowIntensity = oldGlowInt;
			});
			
			PowerUpManager.audioSource.Play();
			
			Destroy(this.gameObject);
		}
	}
}
