/*
 * Forwards Unity's physics tick and frame tick to static managers in a fixed order.
 */
using UnityEngine;
using com.branevia.manager;

public class FrameworkManager : MonoBehaviour 
{
	private void FixedUpdate()
	{
		ProjectileManager.FixedUpdate();
	}
	
	private void Update()
	{
		TimerManager.Update();
		InputLogManager.Update();
		InputComboManager.Update();
	}
}
