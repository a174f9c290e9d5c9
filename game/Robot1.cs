/*
 * Robot1 enters CHASE on start, subscribes pause handlers that toggle only the active behaviour,
 * and fades its material in from black. ChangeIntention passes the intention to the base class
 * first. It then deactivates the running behaviour and enables either the one stored in _behaviors
 * for that intention or, for ATTACK, a random entry of attacks. OnDisable undoes the subscriptions
 * made in Start, and FixedUpdate calls base.Update on each physics step.
 */
using System;
using com.branevia.events;
using com.branevia.motion.tween;
using UnityEngine;

/// <summary>
/// Basic enemy that fades in from black and swaps behaviours by intention.
/// </summary>
public class Robot1 : BasicEnemy
{
    private EnemyBehavior currentBehavior;
    public Renderer meshRenderer;

    public Robot1()
    {
    }

    public new void Start()
    {
        base.Start();
        // This runs before the listeners are added and needs a CHASE entry in _behaviors.
        this.ChangeIntention(EnemyActions.CHASE);
        ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, handlerPause);
        ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, handlerUnpause);
        if (this.meshRenderer != null)
        {
            // The original colour is read before blackening, so it becomes the tween's end value.
            Color color = this.meshRenderer.material.color;
            this.meshRenderer.material.color = Color.black;
            // Fades to the original colour over 2.8 s after 2.4 s, starting from black.
            ByteTween.Add<Color>(this.meshRenderer.material, "color", color, 2.8f, 2.4f, com.branevia.motion.tween.transition.CubicEase.Out);
        }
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

    private void OnDisable()
    {
        // Removing listeners here stops pause events from reaching a disabled robot.
        ActionEngine.instance.OnPauseGame.RemoveListener((int)AutoGameTypes.PAUSE, handlerPause);
        ActionEngine.instance.OnUnpauseGame.RemoveListener((int)AutoGameTypes.PAUSE, handlerUnpause);
    }

    public void FixedUpdate()
    {
        base.Update();
    }

    public override void ChangeIntention(EnemyActions p_intention)
    {
        base.ChangeIntention(p_intention);
        // Intentions not listed keep the current behaviour.
        switch (this.intention)
        {
            case EnemyActions.CHASE:
            case EnemyActions.WAIT:
            case EnemyActions.WANDER:
            case EnemyActions.HIT:
            case EnemyActions.DEAD:
            case EnemyActions.SURROUND:
                if (this.currentBehavior != null)
                {
                    this.currentBehavior.Deactivate();
                }
                // Every intention listed above needs its own entry in _behaviors.
                this.currentBehavior = this._behaviors[this.intention];
                this.currentBehavior.enabled = true;
                break;
            case EnemyActions.ATTACK:
                if (this.currentBehavior != null)
                {
                    this.currentBehavior.Deactivate();
                }
                // With int arguments the upper bound is exclusive, so any index from 0 to Length -
                // 1 can be chosen.
                this.currentBehavior = this.attacks[UnityEngine.Random.Range(0, this.attacks.Length)];
                this.currentBehavior.enabled = true;
                break;
        }
    }
}
