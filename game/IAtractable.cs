using UnityEngine;

/// <summary>
/// Something force fields pull: they tell it when it enters or leaves them and push it each frame
/// while it is inside.
/// </summary>
public interface IAtractable
{
	void BeInfluenced(float p_forcePower, Vector3 p_forceDirection, Vector3 p_rotationInfluence);
	void ForceFieldEnter(ForceField p_field);
	void ForceFieldExit(ForceField p_field);
}
