public enum ObjectiveType_Combo {
	/// <summary>
	/// The combo objective has one variant, SEQ_UP, equal to zero.
	/// </summary>
	SEQ_UP = 0,
}
