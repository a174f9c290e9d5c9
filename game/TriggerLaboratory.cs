/*
 * When a collider named Hero enters, plays the laboratory cut scene, deactivates this trigger so
 * it can't fire again while inactive, and dispatches the pause event.
 */
using UnityEngine;
using com.branevia.events;

public class TriggerLaboratory : MonoBehaviour
{
    public CutSceneLaboratory cutSceneLaboratory;

	void OnTriggerEnter(Collider p_collider)
    {
        if (p_collider.name == "Hero")
        {
            cutSceneLaboratory.Play();
            gameObject.active = false;

            ActionEngine.instance.OnPauseGame.Dispatch(new BaseEvent());
        }
    }

}
