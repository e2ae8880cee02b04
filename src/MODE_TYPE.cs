/// <summary>
/// Names the nine play modes; OpenFeintManager submits each mode's score to its own leaderboard ID.
/// </summary>
public enum MODE_TYPE {

	SPEED = 0,
	CHAIN,
	REFLEX,
	FALL,
	MATCH,
	MIXUP,
	IND_TARGET,
	COMBO,
	FLOAT,
} 
