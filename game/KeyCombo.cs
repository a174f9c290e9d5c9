/*
 * Detects a key pressed `times` times with no gap longer than delay seconds. Call Update once per
 * frame; it returns true on the frame of the final press.
 */
using UnityEngine;

public class KeyCombo
{
    private KeyCode code;
    private int times;
    private float delay;
    private bool pressed;
    private float timer;
    private int counter;
    public KeyCombo(KeyCode p_code, int p_times, float p_delay)
    {
        code = p_code;
        times = p_times;
        delay = p_delay;
    }
    public bool Update()
    {
        if (Input.GetKeyDown(code))
        {
            if (!pressed)
            {
                pressed = true;
                counter++;
                timer = 0;
            }
            else
            {
                if (timer <= delay)
                {
                    counter++;
                    timer = 0;

                    if (counter == times)
                    {
                        timer = 0;
                        counter = 0;
                        pressed = false;
                        return true;
                    }
                }
            }
        }
        // Resets the sequence when delay passes without a press. For example, with times 2 and
        // delay 0.3, presses at 0 and 0.2 seconds return true, while presses at 0 and 0.5 seconds
        // start over.
        if (timer > delay)
        {
            counter = 0;
            pressed = false;
            timer = 0;
        }

        timer += Time.deltaTime;
        return false;
    }
}
