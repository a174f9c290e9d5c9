namespace com.branevia.manager
{
	/// <summary>
	/// FrameworkManager ticks it every frame; nothing gives it combos to watch yet.
	/// </summary>
	public static class InputComboManager
	{
		public static void Update()
		{
		}
	}
}
