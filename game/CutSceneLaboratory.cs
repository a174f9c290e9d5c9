/*
 * Plays the laboratory cutscene when Play is called, handing the view from the hero camera to a
 * chain of cut-scene cameras and back. Each shot enables its camera and disables the previous one,
 * and ByteTween moves that camera or its look-at target during the shot. Every step after the
 * fly-in is scheduled inside the callback that fires when the fly-in ends, so all later delays
 * count from the door opening. The last step swaps in the placed genomorph and dispatches the
 * unpause event.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;
using com.branevia.events;
public class CutSceneLaboratory : MonoBehaviour {

    public HeroRun scriptRun;

    public Camera cameraHero;
    public Camera cameraFechadura;
    public Camera cameraPorta;
    public Camera cameraCapsula0;
    public Camera cameraItem;
    
    /// <summary>
    /// Set only in Play, from the hero held by ActionEngine.
    /// </summary>
    private Transform heroTransform;

    public Transform lookAtCameraCapsula0;
    public Transform centroPorta;
    public Transform genomorphAnimation;
    public Transform genomorphInstTransform;
    public Transform posInstance;

    public DoorLaboratory portao;

    public Capsule[] capsules;

    public void Play()
    {
        float delay = 0;
        cameraHero.enabled = false;
        cameraFechadura.enabled = true;

        heroTransform = ActionEngine.instance.hero.transform;

        // The keyhole camera's placed pose is saved here because the next lines overwrite it; the
        // two tweens then fly back to these saved values.
        Vector3 pos = cameraFechadura.transform.position;
        Quaternion rot = cameraFechadura.transform.rotation;
        // Measured before the camera is moved onto the hero's view, where the distance would be
        // zero and the fly time with it.
        float distance = Vector3.Distance(cameraFechadura.transform.position, cameraHero.transform.position);

        // Fly time grows with distance at 0.09 s per unit. For example, 20 units gives 1.8 s.
        float newTime = 0.09f * distance ;
        
        // The camera starts at the hero's view and tweens back to its saved pose, so the cut looks
        // continuous.
        cameraFechadura.transform.position = cameraHero.transform.position;
        cameraFechadura.transform.rotation = cameraHero.transform.rotation;
        ByteTween.Add(cameraFechadura.transform, "position", pos, newTime, 0, CubicEase.Out);
        ByteTween.Add(cameraFechadura.transform, "rotation", rot, newTime, 0, CubicEase.Out);
        // Y is zeroed so the hero turns toward the door centre without tilting.
        heroTransform.forward = new Vector3( centroPorta.position.x - heroTransform.position.x, 0,  centroPorta.position.z - heroTransform.position.z );
        // Fires when the fly-in tweens end, so the door and its sound start once the camera has
        // arrived.
        Timer.TimedFunction(newTime, delegate
        {
            Timer.TimedFunction(0.05f, delegate
            {
                audio.Play();
            });
            portao.Open();

            // Delays below count from the door opening: 2.4, 4.7, 8.5 and 12.6 s.
            delay = 2.4f;

            Timer.TimedFunction(delay, delegate
            {
                ActionEngine.instance.hero.ChangeAction(HeroAction.IDLE);
                cameraFechadura.enabled = false;
                cameraPorta.enabled = true;
                // This 6 s rise outlasts the shot, because the door camera is switched off at 4.7
                // s.
                ByteTween.Add(cameraPorta.transform, "localPosition", cameraPorta.transform.localPosition + new Vector3(0, 1.7f, 0), 6, 0, CubicEase.Out);

                for (int i = 0; i < capsules.Length; i++)
                {
                    capsules[i].Show();
                }

            });


            // TimedFunction receives delay's value when it is called, so the running total can be
            // raised for the next step without changing earlier ones.
            delay += 2.3f;

            Timer.TimedFunction(delay, delegate
            {
                cameraPorta.enabled = false;
                cameraItem.enabled = true;
                ByteTween.Add(cameraItem.transform, "localPosition",cameraItem.transform.localPosition + new Vector3(-2, 0, 0), 4, 0, LinearEase.Ease);

            });

            delay += 3.8f;
            Timer.TimedFunction(delay, delegate
            {
                cameraCapsula0.enabled = true;
                cameraItem.enabled = false;
                ByteTween.Add(lookAtCameraCapsula0, "localPosition", lookAtCameraCapsula0.localPosition + new Vector3(0, 0.8f, 0), 2.4f, 0, CubicEase.Out);

            });

            delay += 4.1f;
            Timer.TimedFunction(delay, delegate
            {
                cameraCapsula0.enabled = false;
                cameraHero.enabled = true;
                // Swaps the animated genomorph for the placed instance before unpausing.
                Destroy(genomorphAnimation.gameObject);
                genomorphInstTransform.gameObject.active = true;
                genomorphInstTransform.position = posInstance.position;
                // Sent at 12.6 s, once the hero camera is back.
                ActionEngine.instance.OnUnpauseGame.Dispatch(new BaseEvent((int)AutoGameTypes.PAUSE));
            });



        });
	}
}
