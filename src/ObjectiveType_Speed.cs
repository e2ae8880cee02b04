/// <summary>
/// Speed objective variants, valued zero to three in declaration order.
/// </summary>
public enum ObjectiveType_Speed {

	SPEED=0,
	SPEED_MOVHZ,
	SPEED_MOVVT,
	SPEED_TOTEMS,
	
}
