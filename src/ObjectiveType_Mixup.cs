/// <summary>
/// Mixup objective variants, valued zero to two in declaration order.
/// </summary>
public enum ObjectiveType_Mixup {
	
	MIXUP_HZ=0,
	MIXUP_VT,
	MIXUP_HZVT,
}
