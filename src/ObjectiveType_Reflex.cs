/// <summary>
/// Six reflex objective variants valued zero to five, with the three GB-suffixed ones last.
/// </summary>
public enum ObjectiveType_Reflex {
	
	REFLEX=0,
	REFLEX_MOVING_HOR,
	REFLEX_MOVING_VERT,
	REFLEX_GB,
	REFLEX_MOVING_HOR_GB,
	REFLEX_MOVING_VERT_GB,
	
}
