/*
 * Flashes a light and plays sounds when a collider outside the stage_colider layer enters the
 * trigger. Start adds two AudioSources. On entry the light tweens to intensity 8 over 1 s, then
 * back to 0 over the next second, and is disabled on completion. A random death clip plays and the
 * camera shakes.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.events;

public class HoleLight : MonoBehaviour 
{
    public Light objectLight;

    public AudioClip clipDesintegration;
    public AudioClip[] clipDeath;

    private AudioSource sourceDesintegration;
    private AudioSource sourceDeath;

	// Use this for initialization
	void Start () 
    {
        sourceDesintegration = gameObject.AddComponent<AudioSource>();
        sourceDesintegration.playOnAwake = false;
        sourceDesintegration.clip = clipDesintegration;

        sourceDeath = gameObject.AddComponent<AudioSource>();
        sourceDeath.playOnAwake = false;
	}

    void OnTriggerEnter(Collider p_collider)
    {
        if (p_collider.gameObject.layer != LayerMask.NameToLayer("stage_colider"))
        {
            objectLight.enabled = true;
            ByteTween.Add(objectLight, "intensity", 8f, 1, 0, CubicEase.Out);
            ByteTween.Add(objectLight, "intensity", 0f, 1, 1, CubicEase.In).AddListener(TweenEventType.COMPLETE, delegate 
            {
                objectLight.enabled = false;
            });
            
            sourceDesintegration.Play();

            // clipDeath needs at least one entry; Random.Range(0, n) picks an index from 0 to n -
            // 1.
            sourceDeath.clip = clipDeath[UnityEngine.Random.Range(0, clipDeath.Length)];
            sourceDeath.Play();

            ActionEngine.instance.gamePlayCamera.Shake(.3f, 38, 0, .04f);
        }
    }
}
