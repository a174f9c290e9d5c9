/*
 * Runs an enemy on top of BasicEnemy. Every intention change goes through ChangeIntention, which
 * updates the life bar, drops hits that would interrupt attacks or leaving, and swaps which
 * EnemyBehavior component is enabled. Pause and unpause events from ActionEngine switch the
 * current behavior off and on. Update forces GO_OUT once energy falls to 2 and keeps a laugh timer
 * cycling while the enemy is active.
 */
using System;
using com.branevia.events;
using UnityEngine;

public class Agregor : BasicEnemy
{
    /// <summary>
    /// The behavior component now driving the enemy. It stays null until the first ChangeIntention
    /// that matches a case in the switch.
    /// </summary>
    private EnemyBehavior currentBehavior;
    public AgreggorLife lifeBar;
    public AudioClip[] risadas;
    private float hitDelay;
    private bool laugh;
    private float laughTimer;
    private float laughDelay;

    public Agregor()
    {
    }

    public new void Start()
    {
        base.Start();
        this.ChangeIntention(EnemyActions.CHASE);
        // The first laugh interval is 6 seconds. Later intervals are drawn between 6 and 8.
        this.laughDelay = 6f;
        // Both listeners are keyed by the PAUSE type. A pause disables only the active behavior
        // component and leaves the enemy's own updates running.
        ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, handlerPause);
        ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, handlerUnpause);
    }

    private void handlerPause(BaseEvent ev)
    {
        if (this.currentBehavior != null)
        {
            this.currentBehavior.enabled = false;
        }
    }

    private void handlerUnpause(BaseEvent ev)
    {
        if (this.currentBehavior != null)
        {
            this.currentBehavior.enabled = true;
        }
    }

    public new void Update()
    {
        base.Update();
        // At energy 2 or below the enemy leaves. The GO_OUT check keeps ChangeIntention from being
        // called again every frame once it is leaving.
        if (this.energy <= 2f && this.intention != EnemyActions.GO_OUT)
        {
            this.ChangeIntention(EnemyActions.GO_OUT);
        }
        // Seconds since the last HIT intention. ChangeIntention resets it to 0.
        this.hitDelay += Time.deltaTime;
        // The laugh timer runs only outside WAIT, GO_OUT and ARRIVE. When it reaches the delay, it
        // restarts from 0 with a new random delay.
        if (this.intention != EnemyActions.WAIT && this.intention != EnemyActions.GO_OUT && this.intention != EnemyActions.ARRIVE)
        {
            if (this.laughTimer >= this.laughDelay)
            {
                this.laughTimer = 0f;
                this.laughDelay = UnityEngine.Random.Range(6f, 8f);
            }
            this.laughTimer += Time.deltaTime;
        }
    }

    public void FixedUpdate()
    {
        base.Update();
    }

    public override void ChangeIntention(EnemyActions p_intention)
    {
        // Maps energy 2..10 onto the bar's 0..1, so energy 6 gives (6 - 2) / 8 = 0.5. This runs
        // before any filtering below, so the bar updates even when the new intention is rejected.
        this.lifeBar.SetLife((this.energy - 2f) / 8f);
        // A hit is ignored while any of these four attack intentions is running, so the attack is
        // not cut short.
        if (p_intention == EnemyActions.HIT && (this.intention == EnemyActions.ATTACK || this.intention == EnemyActions.CHARGER || this.intention == EnemyActions.FOOT_STOMP || this.intention == EnemyActions.JUMP_SMASH))
        {
            return;
        }
        // Once the enemy is leaving, hits no longer change its intention.
        if (p_intention == EnemyActions.HIT && this.intention == EnemyActions.GO_OUT)
        {
            return;
        }
        base.ChangeIntention(p_intention);
        if (this.intention == EnemyActions.HIT)
        {
            this.hitDelay = 0f;
        }
        if (this.intention == EnemyActions.ARRIVE)
        {
            this.lifeBar.SetLife(1f);
        }
        switch (this.intention)
        {
            case EnemyActions.CHASE:
            case EnemyActions.HIT:
            case EnemyActions.GO_OUT:
            case EnemyActions.TAUNT:
            case EnemyActions.STUN:
            case EnemyActions.CHARGER:
            case EnemyActions.CHARGER_HIT:
            case EnemyActions.IDLE:
            case EnemyActions.FOOT_STOMP:
            case EnemyActions.JUMP_SMASH:
            case EnemyActions.SLAP:
            case EnemyActions.PUNCH_SEQUENCE:
                // The previous behavior is deactivated before the one stored in _behaviors for
                // this intention is enabled. Intentions without a case leave the current behavior
                // untouched.
                if (this.currentBehavior != null)
                {
                    this.currentBehavior.Deactivate();
                }
                this.currentBehavior = this._behaviors[this.intention];
                this.currentBehavior.enabled = true;
                break;
            case EnemyActions.ATTACK:
                if (this.currentBehavior != null)
                {
                    this.currentBehavior.Deactivate();
                }
                // Picks a random entry from attacks. Random.Range with int bounds excludes the
                // upper bound, so any index from 0 to Length - 1 can come up.
                this.currentBehavior = this.attacks[UnityEngine.Random.Range(0, this.attacks.Length)];
                this.currentBehavior.enabled = true;
                break;
        }
    }
}
