/*
 * Links an object to a BasicEnemy and a BodyPart.
 */
using UnityEngine;

public class EnemyFakeCollider : MonoBehaviour
{
	public BasicEnemy basicEnemy;
	public BodyPart bodyPart;
}
