/// <summary>
/// The match objective has a single variant, MATCHING, equal to zero.
/// </summary>
public enum ObjectiveType_Match {
	
	MATCHING=0,
}
