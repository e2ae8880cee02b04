/// <summary>
/// Two watch kinds, where STOPWATCH is zero and TIMER is one.
/// </summary>
public enum WatchType
{
	STOPWATCH,
	TIMER
}
