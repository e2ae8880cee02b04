/// <summary>
/// The float objective has a single variant, FLOAT, equal to zero.
/// </summary>
public enum ObjectiveType_Float {
	
	FLOAT = 0,
	
}
