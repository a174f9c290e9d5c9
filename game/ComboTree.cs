/*
 * Serializable data for combo attacks: each node names the button, cancel type, attack state and
 * attack it stands for.
 */
using UnityEngine;


[System.Serializable]
public class AttackBranch
{
	public AttackNode node;
}

[System.Serializable]
public class AttackNode
{
	public Buttons button;
	public CancelationType type;
	public HeroAttackState state;
	public bool activated;
	public HeroAttack attack;
	public bool endAttack;
	public int availableAtLevel = -1;
}
