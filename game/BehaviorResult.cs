/// <summary>
/// Two results: SUCCESS is 0, and so the default, and FAIL is 1.
/// </summary>
public enum BehaviorResult
{
	SUCCESS,
	FAIL
}
