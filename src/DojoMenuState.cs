/// <summary>
/// Names the dojo menu states, with HOME fixed at zero and the rest counting up by one.
/// </summary>
public enum DojoMenuState
{
	HOME = 0,
	BULLETIN,
	SOUNDBOARD,
	MODE,
	CHAPTER,
	CHAPTER_PROMPT,
	CUTSCENE,
	STAGE,
	DOJOLIVE,
	BONUS,
	CREDITS
}
