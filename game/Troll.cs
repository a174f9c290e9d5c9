/*
 * An enemy whose every intention maps straight to one EnemyBehavior component. ChangeIntention
 * turns hits taken during HIT, punches or smashes into a random hit sound without changing state,
 * and ignores hits while leaving. Otherwise it defers to BasicEnemy and swaps the active behavior.
 * Pause events switch that behavior off and back on.
 */
using System;
using com.branevia.events;
using UnityEngine;

public class Troll : BasicEnemy
{
    private EnemyBehavior currentBehavior;
    public AudioClip[] hitTroll;

    public Troll()
    {
    }

    public new void Start()
    {
        base.Start();
        // Starts in FALL_A, which also enables that intention's behavior.
        this.ChangeIntention(EnemyActions.FALL_A);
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
    }

    public void FixedUpdate()
    {
        base.Update();
    }

    public override void ChangeIntention(EnemyActions p_intention)
    {
        // The intention stays as it was, and only a random clip from hitTroll plays.
        if (p_intention == EnemyActions.HIT && (this.intention == EnemyActions.HIT || this.intention == EnemyActions.PUNCH_A || this.intention == EnemyActions.PUNCH_C || this.intention == EnemyActions.SMASH_A || this.intention == EnemyActions.SMASH_B))
        {
            this.audio.clip = this.hitTroll[UnityEngine.Random.Range(0, this.hitTroll.Length)];
            this.audio.Play();
            return;
        }
        if (p_intention == EnemyActions.HIT && this.intention == EnemyActions.GO_OUT)
        {
            return;
        }
        base.ChangeIntention(p_intention);
        if (this.currentBehavior != null)
        {
            this.currentBehavior.Deactivate();
        }
        // The lookup uses the intention as it stands after the base call, so _behaviors needs an
        // entry for each intention that can be set.
        this.currentBehavior = this._behaviors[this.intention];
        this.currentBehavior.enabled = true;
    }
}
