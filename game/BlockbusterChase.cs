/*
 * Chase state that steers a GoTo goal through nav areas and chooses the next attack. Update finds
 * a new path when the hero's area changes and walks it area by area. In the hero's area it aims at
 * a point beside the hero. Base movement runs only outside the attack area. Timers and distances
 * then pick TAUNT or CHARGER when the hero is far, FOOT_STOMP when the hero stays close, and
 * PUNCH_SEQUENCE or SLAP when near.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BlockbusterChase : GoTo
{
    public float chaseRate;

    public float timeToCharger;
    public float distToCharger;

    public float footstompRadius;
    public float footstompPlayerTime;
    private float footstompPlayerInside;

    public float distNearAttacks;
    private float timeNearToAttack;

    private float elapsedTime;

    private float targetNoiseTimer = 0f;

    private List<NavArea> path;
    private int currentPathGoal = 0;

    private NavArea lastKnownPlayerArea = null;

    private NavArea nextArea;

    public override void OnEnable()
    {
        base.OnEnable();

        elapsedTime = 0;
        goal = ActionEngine.instance.environment.heroPosition + ((ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized) * entity.distanceToKeep;

        goal = TargetPrediction();
        lastKnownPlayerArea = null;

        entity.animation.CrossFade(animationClip.name);

		timeNearToAttack = 0;
    }

    public override void Update()
    {
        // A null path returns before lastKnownPlayerArea is updated, so the search repeats on the
        // next frame.
        if (ActionEngine.instance.environment.currentHeroArea != lastKnownPlayerArea)
        {
            path = entity.pathFinder.Find(entity.currentArea, ActionEngine.instance.environment.currentHeroArea);
			
			if(path == null)
				return;
			
            // Walking starts at index Count - 2 and counts down toward 0. For example, a 5-area
            // path starts at 3 and a 1-area path at 0.
            currentPathGoal = path.Count;

            if (currentPathGoal > 1)
                currentPathGoal -= 2;
            else
                currentPathGoal--;

            goal = path[currentPathGoal].center.position;
            nextArea = path[currentPathGoal];

            lastKnownPlayerArea = ActionEngine.instance.environment.currentHeroArea;

            // Sharing the hero's area: aim distanceToKeep away from the hero, on the boss's side.
            if (entity.currentArea == lastKnownPlayerArea)
            {
                goal = ActionEngine.instance.environment.heroPosition + ((entity.transform.position - ActionEngine.instance.environment.heroPosition).normalized) * entity.distanceToKeep;
            }

        }
        else if (entity.currentArea != lastKnownPlayerArea)
        {
            // Step to the next index when the boss enters nextArea or is within 0.5 units of goal
            // on XZ; the index stops at 0.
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
            goal = ActionEngine.instance.environment.heroPosition + ((entity.transform.position - ActionEngine.instance.environment.heroPosition2d).normalized) * entity.distanceToKeep;
        }

        goal = ApplyNoise(goal);
        elapsedTime += Time.deltaTime;
        if (!entity.insideAttackArea)
            base.Update();

        // After timeToCharger seconds with the hero beyond distToCharger, Random.Range(0, 5) gives
        // 0 to 4, so one roll in five taunts and the rest charge.
        if (elapsedTime >= timeToCharger && entity.distanceToTarget > distToCharger)
        {
            if (Random.Range(0, 5) == 0)
                entity.ChangeIntention(EnemyActions.TAUNT);
            else
                entity.ChangeIntention(EnemyActions.CHARGER);
            return;
        }

        //footstomping
        if (entity.distanceToTarget < footstompRadius)
            footstompPlayerInside += Time.deltaTime;
        else
            footstompPlayerInside = 0;


        // The hero must stay within footstompRadius without a break for more than
        // footstompPlayerTime seconds, since any frame outside resets the count.
        if (footstompPlayerInside > footstompPlayerTime)
        {
            entity.ChangeIntention(EnemyActions.FOOT_STOMP);
            footstompPlayerInside = 0;
            return;
        }

        timeNearToAttack += Time.deltaTime;

        // A punch resets the timer, so the slap check below can't also fire that frame. Between 1
        // and 1.8 units with the timer past 2, the punch wins. Under 1 unit, only the slap
        // applies.
        if (entity.distanceToTarget < distNearAttacks && entity.distanceToTarget > 1f && timeNearToAttack > 2)
        {
            timeNearToAttack = 0;
            entity.ChangeIntention(EnemyActions.PUNCH_SEQUENCE);
        }
        if (entity.distanceToTarget < 1.8f && timeNearToAttack > 0.4f)
        {
            entity.ChangeIntention(EnemyActions.SLAP);
            timeNearToAttack = 0;
        }
    }

    /// <summary>
    /// Once a second it returns the point shifted along X by up to 3 units each way if the boss is
    /// farther than 1.5 × distanceToKeep, or else the point as it is. Between refreshes it counts
    /// down and returns goal, which Update has just passed in.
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
    /// Predicted target: hero position plus one unit of the hero's ground movement.
    /// </summary>
    private Vector3 TargetPrediction()
    {
        Vector3 position = entity.transform.position;

        position = ActionEngine.instance.environment.heroPosition + ActionEngine.instance.environment.hero.groundMovement * 1;

        return position;

    }
}
