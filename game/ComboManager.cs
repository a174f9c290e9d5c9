/*
 * Counts consecutive hits and resets the count 2.2 seconds after the last Hit. A combo above 2 is
 * reported as a stat, and the HUD hit counter is refreshed.
 */
using UnityEngine;
using con.aquiris;

public class ComboManager : MonoBehaviour 
{	
	[HideInInspector]
	public int count;
	private float timer;

	public void Update() 
	{
		if (timer >= 2.2f) 
		{
			// Rankeia a distancia do combo
			if (count > 2)
			{
				AchievementManager.SendStat(achievement.LongDistanceRunner, count);
			}
			
			count = 0;
			
			ActionEngine.instance.hudGUI.SetHits(count);
			
			timer = 0;
		}
		timer += Time.deltaTime;
	}

	public void Hit()
	{
		count++;
		timer = 0;
		
		ActionEngine.instance.hudGUI.SetHits(count);
	}
	
	public void StopCombo()
	{
		count = 0;
	}
}
