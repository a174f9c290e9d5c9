/*
 * Two-leaf sliding door. Open and Close each cancel any running tween on both leaves and tween
 * their localPosition to the stored open or close point over duration. isOpened flips at once, so
 * repeated calls do nothing until the state changes. DoorData holds one leaf's transform and its
 * two local positions.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

[System.Serializable]
public class DoorData 
{
    public Transform transform;
    public Vector3 closePosition;
    public Vector3 openPosition;
}

public class Doors : MonoBehaviour 
{
    public DoorData doorA;
    public DoorData doorB;
    public float duration;

    [HideInInspector]
    public bool isOpened = false;

    public virtual void Open()
    {
        if (!isOpened)
        {
            // Cancelling first lets a reversal start from wherever a leaf stopped mid-tween.
            ByteTween.Cancel(doorA.transform);
            ByteTween.Cancel(doorB.transform);

            ByteTween.Add(doorA.transform, "localPosition", doorA.openPosition, duration, 0, LinearEase.Ease);
            ByteTween.Add(doorB.transform, "localPosition", doorB.openPosition, duration, 0, LinearEase.Ease);

            isOpened = true;
        }
    }

    public virtual void Close()
    {
        if (isOpened)
        {
            ByteTween.Cancel(doorA.transform);
            ByteTween.Cancel(doorB.transform);

            ByteTween.Add(doorA.transform, "localPosition", doorA.closePosition, duration, 0, LinearEase.Ease);
            ByteTween.Add(doorB.transform, "localPosition", doorB.closePosition, duration, 0, LinearEase.Ease);

            isOpened = false;
        }
    }
}
