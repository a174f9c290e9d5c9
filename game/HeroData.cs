/// <summary>
/// A hero's card on the character select screen; the values are fractions from 0 to 1.
/// </summary>
public class HeroData
{
	public string name;
	public string realName;
	public int age;
	public string namePower0;
	public string namePower1;
	public string namePower2;
	public string textForces;
	public float valueStrength;
	public float valueSpeed;
	public float valueAgility;
}
