/*
 * Opens the door while any collider stays in the trigger, and closes it 0.8 s after it is open
 * with no OnTriggerStay resetting the timer.
 */
using UnityEngine;

public class DoorsEnemys : MonoBehaviour
{
    public Doors door;
    private float timer = 0f;
	
    void OnTriggerStay(Collider p_collider)
    {
        if (!door.isOpened)
        {
            door.Open();
        }
        else
            timer = 0;
        
    }

    void Update()
    {
        if (door.isOpened)
            timer += Time.deltaTime;

        if (timer > 0.8f)
        {
            door.Close();
            timer = 0;
        }
    }
}
