/// <summary>
/// The order is the order of each spawn point's prefabs.
/// </summary>
public enum EnemyType
{
	ROBOT1,
	TROLL,
	AGREGOR
}
