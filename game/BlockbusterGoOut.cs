/*
 * Exit state that walks the boss through nav areas to endArea after the fight. OnEnable aims at
 * endArea, activates both door triggers, ends the boss track, sets the next respawn score and adds
 * 30 points to the score and HUD. Update finds the path, steps through it area by area, heads for
 * endArea once inside it, and moves through the GoTo base each frame.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BlockbusterGoOut : GoTo
{
    public float chaseRate;

    public NavArea endArea;

    private float elapsedTime;

    private float targetNoiseTimer = 0f;

    private List<NavArea> path;
    private int currentPathGoal = 0;

    private NavArea lastKnownEndArea = null;

    private NavArea nextArea;

    public GameObject triggerPorta;
    public GameObject triggerPortaClose;

    public override void OnEnable()
    {
        base.OnEnable();

        elapsedTime = 0;
        goal = TargetPrediction();
        lastKnownEndArea = null;

        entity.animation.CrossFade(animationClip.name);

        triggerPorta.gameObject.active = true;
        triggerPortaClose.gameObject.active = true;
        
        ActionEngine.instance.EndTrilhaChefao();
        
        // Example: at score 5000 the next respawn score becomes 7000. The 30-point bonus is added
        // afterwards, so it isn't part of that sum.
        CutSceneChefao.nextPointsToRespawn = ActionEngine.instance.scoreManager.score + 2000;

        ActionEngine.instance.scoreManager.IncreaseScore(30);
        ActionEngine.instance.hudGUI.SetPoints(ActionEngine.instance.scoreManager.score);
    }

    public override void Update()
    {
        // lastKnownEndArea stores endArea here, so the path is found once; if endArea is null
        // the path is never rebuilt.
        if (endArea != lastKnownEndArea)
        {
            path = entity.pathFinder.Find(entity.currentArea, endArea);

            // Returning before lastKnownEndArea is set makes the search retry on the next frame.
            if (path == null)
                return;

            // Same countdown as the chase: start at Count - 2, or 0 for a one-area path, and step
            // toward index 0.
            currentPathGoal = path.Count;

            if (currentPathGoal > 1)
                currentPathGoal -= 2;
            else
                currentPathGoal--;

            goal = path[currentPathGoal].center.position;
            nextArea = path[currentPathGoal];

            lastKnownEndArea = endArea;

            if (entity.currentArea == lastKnownEndArea)
            {
                goal = endArea.transform.position;
            }

        }
        else if (entity.currentArea != lastKnownEndArea)
        {
            // Advance on entering nextArea or coming within 0.5 units of goal on XZ; the index
            // stays at 0 once reached.
            if (entity.currentArea == nextArea || XMath.XZDistance(entity.transform.position, goal) < 0.5f)
            {
                if (currentPathGoal > 0)
                    currentPathGoal--;

                if (currentPathGoal >= 0 && path != null && (currentPathGoal < path.Count) && path[currentPathGoal] != null)
                {
                    goal = path[currentPathGoal].center.position;
                    nextArea = path[currentPathGoal];
                }
            }
        }
        else
        {
            goal = endArea.transform.position;
        }

        elapsedTime += Time.deltaTime;

        base.Update();
    }

    /// <summary>
    /// Once a second it returns the point shifted along X by up to 3 units each way when farther
    /// than 1.5 × distanceToKeep; between refreshes it returns goal.
    /// </summary>
    private Vector3 ApplyNoise(Vector3 p_point)
    {
        if (targetNoiseTimer <= 0)
        {
            Random.seed = Random.Range(0, 9999);
            Vector2 randCircle = new Vector2(Random.Range(-1.0f, 1.0f), 0f);
            Vector3 noise = new Vector3(randCircle.x, 0, randCircle.y);
            targetNoiseTimer = 1;

            if (XMath.XZDistance(entity.transform.position, p_point) > entity.distanceToKeep * 1.5f)
                return p_point + noise * 3.0f;
            else
                return p_point;

        }
        else
        {
            targetNoiseTimer -= Time.deltaTime;
            return goal;
        }
    }

    /// <summary>
    /// The starting goal reads endArea, so endArea must be assigned before this state is enabled.
    /// </summary>
    private Vector3 TargetPrediction()
    {
        return endArea.transform.position;
    }
}
