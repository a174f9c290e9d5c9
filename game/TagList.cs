/// <summary>
/// String constants for tag names compared against GameObject tags.
/// </summary>
public class TagList
{
    public const string OBSTACLE = "obstacle";
    public const string ENEMY_HIT = "EnemyHit";
    public const string PLAYER = "Player";
    public const string ENEMY = "Enemy";
}
