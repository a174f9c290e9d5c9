/*
 * Draws three fixed help labels, stacked 20 pixels apart at the screen's top-left, on every GUI
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class GuiText : MonoBehaviour
{
    public virtual void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 300, 20), "Use the WASD keys  to move");
        GUI.Label(new Rect(10, 30, 300, 20), "Hold 'Shift' to run");
        GUI.Label(new Rect(10, 50, 300, 20), "Press the keys 0-9 to test extra animations");
    }

    public virtual void Main()
    {
    }

}
