/// <summary>
/// Stage phases, implicitly numbered from zero, with READY first and PAUSED last.
/// </summary>
public enum StagePhase
{
	READY,
	COUNTDOWN,
	GO,
	PLAY,
	FINISH,
	ENDLEVEL,
	PAUSED
}
