/*
 * RunSpecial plays a special move as overlapping timed effects. These are slow motion through
 * Time.timeScale, a glow tint pulse, a camera zoom in and out, a hole object spawned above the
 * hand, a scrolling trail texture and a sound. The timeScale and rastroOffset properties let
 * ByteTween drive Time.timeScale and the trail material's texture offset by property name.
 * Time.timeScale is global, so the slowdown affects the whole game.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.events;
using com.branevia.system;

public class HeroSpecial : MonoBehaviour {
    public GlowEffect glowEffect;
    public GameObject buracoSpecial;
    public Transform handTransform;
    public Renderer rastro;
    public AudioSource audioSource;
    
    public float timeScale {
        get {
            return Time.timeScale;
        }
        set {
            Time.timeScale = value;
        }
    }
    private Vector2 rastroOffset {
        get {
            return rastro.material.GetTextureOffset("_MainTex");
        }
        set {
            rastro.material.SetTextureOffset("_MainTex", value);
        }
    }
    public void RunSpecial() {
        // Two tweens target timeScale, first 0.4 and then 1, so the slowdown ends at normal speed.
        // The same paired pattern drives glowTint to grey then black, and zoomFactor to 0.7 then
        // 1.
        ByteTween.Add(this, "timeScale", 0.4f, 0.7f, 0.05f, com.branevia.motion.tween.transition.CubicEase.Out);
        ByteTween.Add(this, "timeScale", 1f, 0.6f, 1.5f, com.branevia.motion.tween.transition.CubicEase.Out);
        glowEffect.enabled = true;
        ByteTween.Add(glowEffect, "glowTint", new Color(0.3f, 0.3f, 0.3f), 0.9f, 0.3f, com.branevia.motion.tween.transition.CubicEase.Out);
        ByteTween.Add(glowEffect, "glowTint", new Color(0, 0, 0), 0.6f, 1.7f, com.branevia.motion.tween.transition.CubicEase.Out);
        // The glow component is disabled by a timed callback, not by its tweens.
        Timer.TimedFunction(2.3f, delegate {
            glowEffect.enabled = false;
        });
        ByteTween.Add(ActionEngine.instance.gamePlayCamera, "zoomFactor", 0.7f, 0.5f, 0f, com.branevia.motion.tween.transition.CubicEase.Out);
        ByteTween.Add(ActionEngine.instance.gamePlayCamera, "zoomFactor", 1f, 0.6f, 1.7f, com.branevia.motion.tween.transition.CubicEase.Out);
        Timer.TimedFunction(1f, delegate {
            // The hole is placed at the hand's x and z but at a fixed height of 10, facing
            // straight down.
            GameObject buraco = (GameObject)Instantiate(buracoSpecial, new Vector3(handTransform.position.x, 10f, handTransform.position.z), Quaternion.identity);
            buraco.transform.forward = Vector3.down;
        });
        AchievementManager.SendStat(102, 1);
        // The trail's x offset scrolls to -1 while keeping its current y. When the tween reports
        // COMPLETE, the offset snaps back to zero, so the next special starts from the origin.
        ByteTween.Add(this, "rastroOffset", new Vector2(-1, rastroOffset.y), 0.6f, 0.67f, com.branevia.motion.tween.transition.CubicEase.Out).AddListener(TweenEventType.COMPLETE, delegate(TweenEvent ev) {
            rastroOffset = new Vector2(0, 0);
        });
        Timer.TimedFunction(0.3f, delegate {
            audioSource.Play();
        });
    }
}
