/*
 * Plays a timed opening sequence with ByteTween. Show schedules all its tweens at once with
 * growing delays: it moves the two lids, raises the capsule in two steps and, when esvaziaAgua is
 * set, drains the water and opens the doors.
 */
using com.branevia.motion.tween;
using UnityEngine;

public class Capsule : MonoBehaviour
{
    public bool esvaziaAgua;
    public Transform capsuleTransform;
    public Transform leftDoorTransform;
    public Transform rightDoorTransform;
    public Transform tampaA;
    public Transform tampaB;
    public Transform water;
    public ParticleEmitter particle;

    public Capsule()
    {
    }

    public void Show()
    {
        // delay holds each step's start time. The lids move at 2.1 s, the rise starts at 3.3 s,
        // the final lift at 7.6 s and the doors at 9.1 s.
        float delay = 2.1f;
        ByteTween.Add<Vector3>(this.tampaA, "localPosition", new Vector3(this.tampaA.localPosition.x, this.tampaA.localPosition.y, -24.84918f), 1f, delay, com.branevia.motion.tween.transition.LinearEase.Ease);
        ByteTween.Add<Vector3>(this.tampaB, "localPosition", new Vector3(this.tampaB.localPosition.x, this.tampaB.localPosition.y, -22.61708f), 1f, delay, com.branevia.motion.tween.transition.LinearEase.Ease);
        delay += 1.2f;
        if (this.esvaziaAgua)
        {
            // The water flattens from 5.3 s (3.3 + 2) to 9.1 s (5.3 + 3.8), so it is empty just as
            // the doors start to open.
            ByteTween.Add<Vector3>(this.water, "localScale", new Vector3(1f, 0f, 1f), 3.8f, delay + 2f, com.branevia.motion.tween.transition.LinearEase.Ease);
        }
        ByteTween.Add<Vector3>(this.capsuleTransform, "localPosition", new Vector3(this.capsuleTransform.localPosition.x, 2.656019f, this.capsuleTransform.localPosition.z), 4.3f, delay, com.branevia.motion.tween.transition.LinearEase.Ease);
        delay += 4.3f;
        // Starts as the 4.3 s rise ends and lifts the capsule another 0.4 units with an ease-out.
        ByteTween.Add<Vector3>(this.capsuleTransform, "localPosition", new Vector3(this.capsuleTransform.localPosition.x, 3.056019f, this.capsuleTransform.localPosition.z), 1.4f, delay, com.branevia.motion.tween.transition.CubicEase.Out);
        delay += 1.5f;
        if (this.esvaziaAgua)
        {
            this.OpenDoors(delay);
        }
    }

    public void OpenDoors(float p_delay)
    {
        // The doors swing 75 degrees in opposite directions about local up over 3 seconds. These
        // are absolute rotations, not added to the current ones.
        ByteTween.Add<Quaternion>(this.rightDoorTransform, "localRotation", Quaternion.AngleAxis(-75f, Vector3.up), 3f, p_delay, com.branevia.motion.tween.transition.CubicEase.Out);
        ByteTween.Add<Quaternion>(this.leftDoorTransform, "localRotation", Quaternion.AngleAxis(75f, Vector3.up), 3f, p_delay, com.branevia.motion.tween.transition.CubicEase.Out);
    }
}
