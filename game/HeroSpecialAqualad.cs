/*
 * Another special move runs slow motion and a camera zoom through paired tweens and reports a
 * stat. It also pulses the glow tint, activates and plays the parentEspecial hierarchy, and plays
 * a sound. One timed callback turns off both the glow and the hierarchy, so each RunSpecial ends
 * with them inactive.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class HeroSpecialAqualad : MonoBehaviour {
    
    public GlowEffect glowEffect;
    public GameObject buracoSpecial;
    public AudioSource audioSource;
    public GameObject parentEspecial;
    
    public float timeScale {
        get {
            return Time.timeScale;
        }
        set {
            Time.timeScale = value;
        }
    }
    
    public void RunSpecial() 
    {
		ByteTween.Add(this, "timeScale", 0.5f, 0.7f, 0.05f, CubicEase.Out);
		ByteTween.Add(this, "timeScale", 1f, 0.6f, 1.5f, CubicEase.Out);
		
		ByteTween.Add(ActionEngine.instance.gamePlayCamera, "zoomFactor", 0.7f, 0.5f, 0, CubicEase.Out);
		ByteTween.Add(ActionEngine.instance.gamePlayCamera, "zoomFactor", 1f, 0.6f, 1.7f, CubicEase.Out);

		AchievementManager.SendStat(103, 1);
		
		glowEffect.enabled = true;
		// The tint eases linearly toward light grey, and a second tween later returns it to black.
		ByteTween.Add(glowEffect, "glowTint", new Color(.7f, .7f, .7f), 2.7f, 0, LinearEase.Ease);
		ByteTween.Add(glowEffect, "glowTint", new Color(0, 0, 0), 0.8f, 2f, CubicEase.Out);
		               
		parentEspecial.SetActiveRecursively(true);
		parentEspecial.animation.Play();
		
		Timer.TimedFunction(3.2f, delegate() {
			glowEffect.enabled = false;
			parentEspecial.SetActiveRecursively(false);
		});
		
		Timer.TimedFunction(0.4f, delegate() {
			audioSource.Play();
		});
	}
}
