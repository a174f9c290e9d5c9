/*
 * Keeps one respawning pickup per PowerUp slot. Start writes each slot's index into its prefab and
 * spawns it. LifePowerUp reports a collection through CollectedPowerUp, after which Update counts
 * time and re-instantiates the pickup at location once timeToCreate is passed. LifePowerUp and
 * ActionEngine read the static audioSource and notPickUpHealth.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PowerUp
{
	public int index;
	public LifePowerUp powerUpPrefab;
	public Transform location;
	public float timeToCreate;
	[HideInInspector]
	public float currentTime;
	[HideInInspector]
	public bool isCreated;
}

public class PowerUpManager : MonoBehaviour 
{
	public PowerUp[] powerUps;
	public AudioSource audioPowerUp;
	public static AudioSource audioSource;
	public static bool notPickUpHealth;
	
	
	void Start () 
	{
		for (int i = 0; i < powerUps.Length; i++)
		{
			// The index is written on the prefab before Instantiate, so each clone carries its
			// slot index back through CollectedPowerUp.
			powerUps[i].powerUpPrefab.index = i;
			Instantiate(powerUps[i].powerUpPrefab.gameObject, powerUps[i].location.position, powerUps[i].powerUpPrefab.gameObject.transform.rotation);
			powerUps[i].currentTime = 0;
			powerUps[i].isCreated = true;
		}
		audioSource = audioPowerUp;
		notPickUpHealth = true;
	}
	
	void Update () 
	{
		for (int i = 0; i < powerUps.Length; i++)
		{
			if (!powerUps[i].isCreated)
			{
				powerUps[i].currentTime += Time.deltaTime;
			}
			
			// Only slots that are not created accumulate time, so with a non-negative timeToCreate
			// this fires only after a pickup.
			if (powerUps[i].currentTime > powerUps[i].timeToCreate)
			{
				Instantiate(powerUps[i].powerUpPrefab.gameObject, powerUps[i].location.position, powerUps[i].powerUpPrefab.gameObject.transform.rotation);
				powerUps[i].currentTime = 0;
				powerUps[i].isCreated = true;
			}
		}
	}
	
	public void CollectedPowerUp(int p_index)
	{
		powerUps[p_index].isCreated = false;
	}
}
