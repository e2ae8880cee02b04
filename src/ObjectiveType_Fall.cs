/// <summary>
/// The fall objective has a single variant, FALL, equal to zero.
/// </summary>
public enum ObjectiveType_Fall {
	
	FALL=0,
	
}
