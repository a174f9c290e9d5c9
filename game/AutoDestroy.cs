/*
 * Accumulates elapsed time each frame and destroys its GameObject once time is reached. If a
 * pointLight is set, it is switched off after timeLight seconds.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
    public float time;
    public Light pointLight;
    public float timeLight = 1.5f;
    private float currentTime;
    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime >= time)
        {
            Destroy(gameObject);
        }
		
		if (pointLight != null)
        {
            if (currentTime >= timeLight)
            {
                pointLight.enabled = false;
            }
		}
	}
}
