/*
 * A spawn point that instantiates enemy prefabs and then blocks itself for spawnRate seconds.
 * Spawn sets spawning, and Update accumulates time while it is set and clears it once spawnRate is
 * reached. Level reads spawning to pick a free point. Pause events disable the component, which
 * freezes the cooldown.
 */
using UnityEngine;
using com.branevia.events;

public class EnemySpawnPoint : MonoBehaviour
{
    public Difficulty difficulty;
    public bool spawning = false;
    public GameObject[] prefabs;
    public float spawnRate = 3f;
    float spawnTimer = 0f;
    public GameObject spawnEffect;

    public BasicEnemy Spawn(EnemyType p_type)
    {
        spawning = true;

        if (spawnEffect != null)
        {
            Instantiate(spawnEffect, transform.position, transform.rotation);
        }
        // prefabs must be ordered by EnemyType value, because the enum is cast directly to the
        // array index.
        return (Instantiate(prefabs[(int)p_type], transform.position, transform.rotation) as GameObject).GetComponent<BasicEnemy>();
    }

    void Start()
    {
        ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, delegate(BaseEvent ev)
        {
            enabled = false;
        });

        ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, delegate(BaseEvent ev)
        {
            enabled = true;
        });
    }

    void Update()
    {
        if (spawning)
        {
            spawnTimer += Time.deltaTime;
        }

        if (spawnTimer >= spawnRate)
        {
            spawning = false;
            spawnTimer = 0;
        }
    }
}
