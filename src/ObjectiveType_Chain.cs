/// <summary>
/// Chain objective variants, valued zero to two in declaration order.
/// </summary>
public enum ObjectiveType_Chain {
	
	CHAIN=0,
	CHAIN_MOVHZ,
	CHAIN_MOVVT,
	
}
