/*
 * Runs the boss entrance cut-scene as a chain of timer callbacks timed from Start, then watches
 * the score to bring the boss back. Start fades in, swaps the hero camera for the door camera,
 * opens the doors, walks and tints the boss, and finally restores the hero camera, places the boss
 * and unpauses play. The color0, color1 and roll properties let the tween library and the shake
 * coroutine animate values by name.
 */
using UnityEngine;
using System.Collections;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;
using com.branevia.events;


public class CutSceneChefao : MonoBehaviour
{
    public Camera cameraPorta;
    public Camera cameraHero;
    public Doors doors;
    public GameObject fumaca;
    public Animation blockbusterAnimation;
    public Renderer blockbusterRenderer;
    public GameObject blockbusterParent;
    public Transform placePosition;
    public Transform secondRespawnPosition;
    /// <summary>
    /// Static, so it outlives any one instance; Start resets it to 100000 and each respawn in
    /// Update raises it by 100000.
    /// </summary>
    public static int nextPointsToRespawn = 100000;
    /// <summary>
    /// Reading renderer.material gives this renderer its own material copy, so tweening the boss
    /// colors leaves the shared asset unchanged.
    /// </summary>
    public Color color0
    {
        get
        {
            return blockbusterRenderer.material.GetColor("_Color");
        }
        set
        {
            blockbusterRenderer.material.SetColor("_Color", value);
        }
    }
    public Color color1
    {
        get
        {
            return blockbusterRenderer.material.GetColor("_Color2");
        }
        set
        {
            blockbusterRenderer.material.SetColor("_Color2", value);
        }
    }

    /// <summary>
    /// Writes only the z Euler angle of the door camera and keeps x and y, so the shake tilts the
    /// view without turning it.
    /// </summary>
    public float roll
    {
        get
        {
            return cameraPorta.transform.eulerAngles.z;
        }
        set
        {
            cameraPorta.transform.eulerAngles = new Vector3(cameraPorta.transform.eulerAngles.x, cameraPorta.transform.eulerAngles.y, value);
        }
    }

    void Start()
    {
        float delay = 0;
        nextPointsToRespawn = 100000;
        ActionEngine.instance.FadeIn(0.7f);
        audio.Play();
        delay += 0.7f;
        Timer.TimedFunction(delay, delegate
        {
            ActionEngine.instance.PlayTrilhaChefao();
            ActionEngine.instance.FadeOut(2f);
            Time.timeScale = 1;
            cameraHero.enabled = false;
            gameObject.SetActiveRecursively(true);
            Timer.TimedFunction(0.1f, delegate
            {
                ActionEngine.instance.OnPauseGame.Dispatch(new BaseEvent((int)AutoGameTypes.PAUSE));
            });
        });


        // Delays add up from Start: with a doors.duration of 2, the doors open at 5.2 s, the boss
        // walks at 8.6 s and play resumes at 11.6 s.
        delay += 4.5f;
        Timer.TimedFunction(delay, delegate
        {
            doors.Open();

            // The shake starts when the doors finish opening; its position amount of 0 means only
            // the camera roll moves.
            Timer.TimedFunction(doors.duration, delegate
            {
                Shake(0.4f, 8, 0, 0.03f);
            });
            fumaca.SetActiveRecursively(true);

        });

        delay += 1 + doors.duration;

        Timer.TimedFunction(delay + 0.4f, delegate
        {
            blockbusterAnimation["walk"].normalizedSpeed = 0.8f;
            blockbusterAnimation.CrossFade("walk");

            ByteTween.Add(blockbusterAnimation.transform, "position", blockbusterAnimation.transform.position + new Vector3(0, 0, 11), 5.3f, 0, LinearEase.Ease);
            ByteTween.Add(this, "color0", Color.white, 3, 0, LinearEase.Ease);
            ByteTween.Add(this, "color1", Color.white, 3, 0, LinearEase.Ease);
            blockbusterParent.GetComponent<Agregor>().enabled = true;

        });

        delay += 3.4f;
        Timer.TimedFunction(delay, delegate
        {
            cameraPorta.gameObject.active = false;
            cameraHero.enabled = true;
            blockbusterParent.transform.position = placePosition.position;
            blockbusterParent.rigidbody.isKinematic = false;
            doors.Close();
            ActionEngine.instance.hero.ChangeAction(HeroAction.IDLE);
            ActionEngine.instance.OnUnpauseGame.Dispatch(new BaseEvent((int)AutoGameTypes.PAUSE));
            // Deactivating everything and then reactivating only this object keeps Update running,
            // so the score-based respawn still works after the cut-scene.
            gameObject.SetActiveRecursively(false);
            gameObject.active = true;
        });
    }

    public virtual void Shake(float p_amount, int p_times, float p_position, float p_interval)
    {
        StartCoroutine(DoShake(p_amount, p_times, p_position, p_interval));
    }

    /// <summary>
    /// Flips the roll sign each step and scales it by a random 30 to 100 percent of p_amount; the
    /// call above gives 8 steps 0.03 s apart, with rolls between 0.12 and 0.4 degrees either way.
    /// </summary>
    public IEnumerator DoShake(float p_amount, int p_times, float p_position, float p_interval)
    {
        int side = 1;
        while (p_times > 0)
        {
            roll = p_amount * side * Random.Range(0.3f, 1f);
            p_times--;
            side *= -1;
            transform.position += transform.up * Random.Range(-1f, 1f) * p_position;
            transform.position += transform.right * Random.Range(-1f, 1f) * p_position;
            yield return new WaitForSeconds(p_interval);
        }
    }

    void Update()
    {
        // Fires only while the boss is leaving; a score of 100001 respawns it once and raises the
        // threshold to 200000, so each crossing gives one respawn.
        if (ActionEngine.instance.scoreManager.score > nextPointsToRespawn && blockbusterParent.GetComponent<Agregor>().intention == EnemyActions.GO_OUT)
        {
            Agregor ag = blockbusterParent.GetComponent<Agregor>();
            ag.transform.position = secondRespawnPosition.position;
            ag.lifeBar.SetLife(1);
            ag.energy = 10;
            ag.rigidbody.isKinematic = false;
            ag.enabled = true;
            ag.ChangeIntention(EnemyActions.CHASE);
            ActionEngine.instance.PlayTrilhaChefao();
            doors.Open();
            Timer.TimedFunction(doors.duration + 1, delegate
            {
                doors.Close();
            });
            nextPointsToRespawn += 100000;
        }
    }

}
