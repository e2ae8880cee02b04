using UnityEngine;

/// <summary>
/// Stage clock added by each mode manager. STOPWATCH counts up, TIMER counts down from the minutes
/// and seconds written after ResetTimer and stops at 0:00. It runs by the scaled Time.deltaTime, so
/// a pause freezes it.
/// </summary>
public class Stopwatch : MonoBehaviour
{
	public WatchType watch_type = WatchType.STOPWATCH;
	public float minutes;
	public float seconds;
	
	//Stopwatch GUI Vars
	public GUISkin StopwatchSkin;
	public Font StopwatchFont;
	public Color stopwatchColorBack;
	public Color stopwatchColorFront;
	
	private bool isOn = false;
	private bool timeExpired = false;
	private bool isVisible = true;
	
	void Update()
	{
		if(!isOn)
			return;
		
		if(watch_type == WatchType.STOPWATCH)
		{
			seconds += Time.deltaTime;
			// Whole minutes roll over, so the callers can pack the time as minutes*100 + seconds.
			while(seconds >= 60.0f)
			{
				seconds -= 60.0f;
				minutes++;
			}
		}
		else
		{
			seconds -= Time.deltaTime;
			while(seconds < 0.0f && minutes > 0)
			{
				seconds += 60.0f;
				minutes--;
			}
			// At 0:00 the timer stops and stays expired until the next ResetTimer.
			if(seconds <= 0.0f && minutes <= 0.0f)
			{
				seconds = 0.0f;
				minutes = 0.0f;
				isOn = false;
				timeExpired = true;
			}
		}
	}
	
	public void StartStopwatch()
	{
		isOn = true;
	}
	
	public void StartTimer()
	{
		isOn = true;
	}
	
	public void StopStopwatch()
	{
		isOn = false;
	}
	
	public void ResetStopwatch()
	{
		minutes = 0.0f;
		seconds = 0.0f;
		isOn = false;
	}
	
	public void ResetTimer()
	{
		ResetStopwatch();
		timeExpired = false;
	}
	
	public bool IsStopwatchOn()
	{
		return isOn;
	}
	
	public bool IsTimerOn()
	{
		return isOn;
	}
	
	public bool TimeExpired()
	{
		return timeExpired;
	}
	
	public void ShowTimer()
	{
		isVisible = true;
	}
	
	public void HideTimer()
	{
		isVisible = false;
	}
	
	/// <summary>
	/// Draws with IMGUI, so it must be called from an OnGUI pass; the time is drawn as m:ss.ff,
	/// first in the back colour and then offset 2 pixels in the front colour.
	/// </summary>
	public void OnSWGUI()
	{
		if(!isVisible)
			return;
		
		Rect stopwatchRect = new Rect(Screen.width * 0.4f, Screen.height * 0.02f, Screen.width * 0.25f, Screen.height * 0.15f);
		string time = minutes.ToString("0") + ":" + seconds.ToString("00.00");
		
		GUI.skin = StopwatchSkin;
		StopwatchSkin.label.font = StopwatchFont;
		
		StopwatchSkin.label.normal.textColor = stopwatchColorBack;
		GUI.Label(stopwatchRect, time);
		
		StopwatchSkin.label.normal.textColor = stopwatchColorFront;
		GUI.Label(new Rect(stopwatchRect.x + 2, stopwatchRect.y + 2, stopwatchRect.width, stopwatchRect.height), time);
	}
}
