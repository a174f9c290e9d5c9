/*
 * Laboratory door that plays a timed sequence before the plain Doors open. Open tweens both halves
 * and the center bars to fixed rotations over 1.8 s and moves the center glow 0.4 units toward
 * negative local Z. It fades the three glow colors through two 0.9 s steps, then opens the leaves
 * 2 s later. The glow properties wrap material colors so ByteTween can animate them by name.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class DoorLaboratory : Doors
{
    public Transform parentTop;
    public Transform parentBottom;
    public Renderer faixaGlowTop;
    public Renderer faixaGlowBottom;
    public Renderer centerGlow;
    public Transform centerBars;

    private Vector3 initialPositionGlow;
    private bool opening;

    /// <summary>
    /// Reads and writes _Color on faixaGlowTop's material at index 2, so that renderer needs at
    /// least three materials.
    /// </summary>
    private Color glowTop
    {
        get
        {
            return faixaGlowTop.materials[2].GetColor("_Color");
        }

        set
        {
            faixaGlowTop.materials[2].SetColor("_Color", value);
        }
    }

    private Color glowBottom
    {
        get
        {
            return faixaGlowBottom.materials[2].GetColor("_Color");
        }

        set
        {
            faixaGlowBottom.materials[2].SetColor("_Color", value);
        }
    }

    private Color glowCenter
    {
        get
        {
            return centerGlow.materials[0].GetColor("_Color");
        }

        set
        {
            centerGlow.materials[0].SetColor("_Color", value);
        }
    }
	
	void Start()
    {
        // Open offsets from this stored position, so repeated opens target the same point rather
        // than drifting.
        initialPositionGlow = centerGlow.transform.localPosition;
	}
	
    public override void Open()
    {
		if (opening)
			return;
		opening = true;
		float accumDelay = 0.0f;
		
		/* ABRIR */
		ByteTween.Add(parentTop, "rotation", Quaternion.Euler(new Vector3(90f, 315f, -180f)), 1.8f, accumDelay, CubicEase.Out);
        ByteTween.Add(parentBottom, "rotation", Quaternion.Euler(new Vector3(90f, 315f, 180f)), 1.8f, accumDelay, CubicEase.Out);
        ByteTween.Add(centerBars, "rotation", Quaternion.Euler(new Vector3(0f, 135f, -180f)), 1.8f, accumDelay, CubicEase.Out);

        // With accumDelay 0, the first color runs from 0 to 0.9 s and the second, delayed 0.9 s,
        // runs from 0.9 to 1.8 s, ending with the rotations.
        ByteTween.Add(this, "glowTop", new Color(254 / 255.0f, 159 / 255.0f, 55 / 255.0f), 0.9f, accumDelay, LinearEase.Ease);
        ByteTween.Add(this, "glowBottom", new Color(254 / 255.0f, 159 / 255.0f, 55 / 255.0f), 0.9f, accumDelay, LinearEase.Ease);
        ByteTween.Add(this, "glowCenter", new Color(254 / 255.0f, 159 / 255.0f, 55 / 255.0f), 0.9f, accumDelay, LinearEase.Ease);

		ByteTween.Add(this, "glowTop", new Color(75 / 255.0f, 253 / 255.0f, 40 / 255.0f), 0.9f, 0.9f + accumDelay, LinearEase.Ease);
        ByteTween.Add(this, "glowBottom", new Color(75 / 255.0f, 253 / 255.0f, 40 / 255.0f), 0.9f, 0.9f + accumDelay, LinearEase.Ease);
        ByteTween.Add(this, "glowCenter", new Color(75 / 255.0f, 253 / 255.0f, 40 / 255.0f), 0.9f, 0.9f + accumDelay, LinearEase.Ease);
		
        ByteTween.Add(centerGlow.transform, "localPosition", initialPositionGlow + new Vector3(0, 0, -0.4f), 1.8f, 0.0f, CubicEase.Out);
		
		// base.Open starts at 2.0 s, 0.2 s after the 1.8 s tweens end.
		accumDelay += 2.0f;
		
		// The call is deferred, so isOpened stays false for these 2 s; opening keeps a second Open
		// in that window from scheduling the sequence again.
		Timer.TimedFunction(accumDelay, delegate { opening = false; base.Open(); });
    }
}
