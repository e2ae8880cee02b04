/// <summary>
/// The individual-target objective has a single variant, IND_TARGET, equal to zero.
/// </summary>
public enum ObjectiveType_IndTarget {
	
	IND_TARGET = 0,
	
}
