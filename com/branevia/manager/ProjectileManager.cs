namespace com.branevia.manager
{
	/// <summary>
	/// FrameworkManager steps it every fixed frame; nothing gives it projectiles to move yet.
	/// </summary>
	public static class ProjectileManager
	{
		public static void FixedUpdate()
		{
		}
	}
}
