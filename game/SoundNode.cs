/*
 * Fades the required AudioSource toward a target volume in a coroutine, starting playback first if
 * it is stopped.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Sound/Sound Node")]
[RequireComponent(typeof(AudioSource))]
public class SoundNode : MonoBehaviour
{	
	public void Fade (float p_volume, float p_time)
	{
		StartCoroutine(DoFade(p_volume, p_time));
	}
	
	private IEnumerator DoFade (float p_volume, float p_time)
	{
		if (audio != null) {
			if (!audio.isPlaying)
				audio.Play();
			//if p_time is 0 then the audio changes its volume with no transition
			if (p_time <= 0) {
				audio.volume = p_volume;
			}
			// Each frame changes the volume by deltaTime / p_time, so a full swing from 0 to 1
			// takes p_time seconds; fading from 1 to 0.5 with p_time 2 takes about one second. The
			// assignment after each loop snaps to the exact target after an overshoot.
			float signal = Mathf.Sign(p_volume - audio.volume);
			
			if (signal < 0) {
				while (audio.volume > p_volume) {
					audio.volume += signal * Time.deltaTime / p_time;
					yield return null;
				}
				audio.volume = p_volume;
			} else {
				while (audio.volume < p_volume) {
					audio.volume += signal * Time.deltaTime / p_time;
					yield return null;
				}
				audio.volume = p_volume;
			}
		} else {
			yield return 0;
		}
	}
	
}
