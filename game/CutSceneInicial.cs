/*
 * Plays the opening cut-scene on request: the door camera turns on, the door opens and the hero
 * moves to a fixed spot over eight seconds while its color tweens, then the view returns to the
 * hero camera.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class CutSceneInicial : MonoBehaviour {

    public Camera cameraPortaInicial;
    public Camera cameraHero;
    public Doors portaInicial;
    public Renderer heroRenderer;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            Play();
        }
	}

    public void Play()
    {
        float delay = 0;

        Timer.TimedFunction(delay, delegate
        {
            cameraPortaInicial.enabled = true;
            portaInicial.Open();
            ByteTween.Add(ActionEngine.instance.hero.transform, "position", new Vector3(-0.4514495f, 0.1177433f, 9.624231f), 8, 0, LinearEase.Ease);
            // Starts after 3.2 s and lasts 1.4 s, so the tint ends at 4.6 s, inside the
            // eight-second walk.
            ByteTween.Add(heroRenderer.material, "color", new Color(0.784313738f, 0.784313738f, 0.784313738f), 1.4f, 3.2f, LinearEase.Ease);

        });

        delay += 8;
        Timer.TimedFunction(delay , delegate
        {
            cameraPortaInicial.enabled = false;
            cameraHero.enabled = true;
        
        });



	}

}
