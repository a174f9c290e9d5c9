/*
 * Describes one level: which enemy types to keep on the field and how many kills end it. While
 * enabled, Update tops up each type through LevelManager's spawn points and its shared
 * currentEnemies counts. It also starts any assigned cut scene once, dispatching a pause at the
 * same time. EnemyHasDied lowers the kill target and the counts, adds score scaled by the combo,
 * and fills the hero's special bar.
 */
using com.branevia.events;
using UnityEngine;

[System.Serializable]
public class EnemiesToSpawn
{
    public EnemyType type;
    public int number;
}
public class Level : MonoBehaviour 
{
    public EnemiesToSpawn[] enemiesToSpawn;
    public int enemiesToKill = 0;
    public CutSceneLaboratory cutSceneLaboratory;
    public CutSceneChefao cutSceneChefao;
    void Awake()
    {
        // Starts disabled so nothing spawns until Enable runs, which also seeds the dictionary
        // keys that Update indexes.
        enabled = false;
    }

    void Start()
    {
        ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, HandlerPause);

        ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, HandlerUnpause);
    }

    private void HandlerPause(BaseEvent ev)
    {
        enabled = false;
    }

    private void HandlerUnpause(BaseEvent ev)
    {
        enabled = true;
    }

    void OnDisable()
    {
    }

    void Update()
    {
        for (int i = 0; i < enemiesToSpawn.Length; i++)
        {
            // Spawns when the type is below its target count. The == 0 clause also spawns a type
            // configured with number 0 whenever none is alive.
            if (LevelManager.instance.currentEnemies[enemiesToSpawn[i].type] < enemiesToSpawn[i].number || LevelManager.instance.currentEnemies[enemiesToSpawn[i].type] == 0)
            {
                if (enemiesToSpawn[i].type != EnemyType.TROLL)
                {
                	// Random.Range with int arguments excludes the maximum, so non-troll enemies
                	// use spawn points 0 or 1 only, leaving index 2 for trolls. If the chosen
                	// point is cooling down, nothing spawns and the check repeats next frame.
                	int col  = Random.Range(0, 2);
                    if (!LevelManager.instance.spawnPoints[col].spawning)
                    {
                        LevelManager.instance.spawnPoints[col].Spawn(enemiesToSpawn[i].type);
                        LevelManager.instance.currentEnemies[enemiesToSpawn[i].type]++;
                    }
                }
                else
                {
                    if (!LevelManager.instance.spawnPoints[2].spawning)
                    {
                        LevelManager.instance.spawnPoints[2].Spawn(EnemyType.TROLL);
                        LevelManager.instance.currentEnemies[enemiesToSpawn[i].type]++;
                    }
                }
            }
            // Each field is nulled after use, so each cut scene starts once. The pause dispatch
            // disables this Level and the spawn points and sets ActionEngine.isPaused.
            if(cutSceneLaboratory != null)
            {
                cutSceneLaboratory.Play();
                ActionEngine.instance.OnPauseGame.Dispatch(new BaseEvent((int)AutoGameTypes.PAUSE));
                cutSceneLaboratory = null;
            }
            
            if (cutSceneChefao != null)
            {
                cutSceneChefao.enabled = true;
                ActionEngine.instance.OnPauseGame.Dispatch(new BaseEvent((int)AutoGameTypes.PAUSE));
                cutSceneChefao = null;
            }
        }
    }
    public void Enable()
    {
        // Adds a zero entry for each type so Update's dictionary indexing finds every key. Counts
        // that already exist from earlier levels are kept.
        for (int i = 0; i < enemiesToSpawn.Length; i++)
        {
            if (!LevelManager.instance.currentEnemies.ContainsKey(enemiesToSpawn[i].type))
            {
                LevelManager.instance.currentEnemies.Add(enemiesToSpawn[i].type, 0);
            }
        }
        enabled = true;
    }
    public void Disable()
    {
        enabled = false;
    }

    public void EnemyHasDied(EnemyType p_type)
    {
        // enemiesToKill can go below zero; LevelManager advances on any value up to zero.
        enemiesToKill--;
        
        if (LevelManager.instance.currentEnemies.ContainsKey(p_type))
        {
            LevelManager.instance.currentEnemies[p_type]--;
        }
        
        LevelManager.instance.totalKilledEnemies++;
        
        var testPoints = (ActionEngine.instance.testPoints) ? 10 : 1;
        
        // Score example: a combo of 12 gives min((int)(12/5f) + 1, 4) = 3, multiplied by
        // testPoints. ScoreManager then multiplies by 10, giving 30 points; with no combo a kill
        // gives 10. AGREGOR kills still count down but add no score.
        if (ActionEngine.instance.comboManager.count > 0)
        {
            if(p_type != EnemyType.AGREGOR)
                ActionEngine.instance.scoreManager.IncreaseScore(Mathf.Min((int)(ActionEngine.instance.comboManager.count / 5f) + 1, 4) * testPoints);
        }
        else
        {   if(p_type != EnemyType.AGREGOR)
                ActionEngine.instance.scoreManager.IncreaseScore(1 * testPoints);
        }
        ActionEngine.instance.hudGUI.SetPoints(ActionEngine.instance.scoreManager.score);
        // Each kill adds 0.05 to specialBar, clamped to 1, so 20 kills fill it from empty.
        ActionEngine.instance.environment.hero.specialBar = Mathf.Clamp(ActionEngine.instance.environment.hero.specialBar + 0.05f, 0f, 1f);
    }
}
