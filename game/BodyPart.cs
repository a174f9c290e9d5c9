/// <summary>
/// The body part a hit lands on; BRACO_DIR is the right arm, BRACO_ESQ the left.
/// </summary>
public enum BodyPart
{
	BRACO_DIR,
	BRACO_ESQ
}
