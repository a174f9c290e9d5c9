/*
 * Owns the level sequence plus the shared spawn points and per-type enemy counts that Level reads.
 * ActionEngine enables it when play starts. While enabled, Update switches to the next level once
 * the current one's enemiesToKill reaches zero, deactivating the finished level's object. The last
 * level stays active.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour 
{
    public bool scenarioTest = false;
	
	public bool audioOff = false;
	
    public static LevelManager instance;
	
    public Level[] levels;
    public int currentLevel;
	
	public EnemySpawnPoint[] spawnPoints;
    public Dictionary<EnemyType, int> currentEnemies;
    public int totalKilledEnemies;
	
	public void Awake()
	{
		instance = this;
		enabled = false;
		totalKilledEnemies = 0;
	}
	
	void Start()
	{
		totalKilledEnemies = 0;
		
		if (audioOff)
		{
			AudioListener.volume = 0;
		}
	}

    public void Update()
    {
        if (levels[currentLevel].enemiesToKill <= 0)
        {
            if (currentLevel < levels.Length - 1)
            {
                levels[currentLevel].gameObject.active = false;
                currentLevel++;
                levels[currentLevel].Enable();
            }
        }
    }

    public void Enable()
    {
        // Created once and kept, so counts carry over when the manager is enabled again.
        if (currentEnemies == null)
        {
            currentEnemies = new Dictionary<EnemyType, int>();
        }

        // With scenarioTest set, the manager is enabled without enabling any Level, so nothing
        // spawns.
        if (!scenarioTest)
        {
            levels[currentLevel].Enable();
        }
        enabled = true;
    }
    public void Disable()
    {
        levels[currentLevel].Disable();
        enabled = false;
    }

    public void EnemyHasDied(EnemyType p_type)
    {
        levels[currentLevel].EnemyHasDied(p_type);
    }
}
