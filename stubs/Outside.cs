// Stand-ins for outside code the scripts name, not UnityEngine: the camera's glow image effect
// (GlowEffect), the weapon trail (Trail), and the web portal's achievement service
// (AchievementManager and the ids in con.aquiris.achievement).
using UnityEngine;

/// <summary>
/// Stand-in for the glow image effect on the gameplay camera; it keeps its settings and renders
/// nothing.
/// </summary>
public class GlowEffect : MonoBehaviour
{
	public float glowIntensity = 1f;
	public Color glowTint = Color.black;
}

/// <summary>
/// Stand-in for the weapon trail renderer; it keeps whether it emits.
/// </summary>
public class Trail : MonoBehaviour
{
	public bool emit;
}

/// <summary>
/// Stand-in for the web portal's achievement service: it prints each stat it is sent.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public static void SendStat(int p_id, int p_value)
	{
		Engine.log("Achievement stat " + p_id + " = " + p_value);
	}
}

namespace con.aquiris
{
	/// <summary>
	/// Achievement ids of the portal that the game names.
	/// </summary>
	public static class achievement
	{
		public const int ArenaChampion = 1;
		public const int Godlike = 2;
		public const int PotionFan = 3;
		public const int LongDistanceRunner = 4;
	}
}
