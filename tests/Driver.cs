using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example host in-process by typed commands, as a user would.</summary>
public sealed class Driver : IDisposable
{
	public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "ninja-prefs-" + Guid.NewGuid() + ".txt");
	public GameHost Game;
	public string Screen;

	public Driver(bool pastSplash = true)
	{
		Game = new GameHost(PrefsPath);
		Screen = Game.Screen();
		if (pastSplash)
			Do("wait 10.2");
	}

	public string Do(string command)
	{
		Screen = Game.Run(command);
		Assert.Empty(Host.Errors);
		return Screen;
	}

	public bool Shows(string kind, string text)
	{
		return Screen.Contains(kind + " \"" + text + "\"");
	}

	/// <summary>The screen positions of the listed objects whose name starts with the prefix.</summary>
	public List<Vector2> Objects(string prefix)
	{
		return Regex.Matches(Screen, "^Object " + Regex.Escape(prefix) + @"\S* at \((-?\d+), (-?\d+)\)", RegexOptions.Multiline)
			.Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
			.ToList();
	}

	public void Tap(Vector2 point)
	{
		Do("tap " + point.x.ToString(CultureInfo.InvariantCulture) + " " + point.y.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>From the home screen to the stage list of that chapter.</summary>
	public void StageList(int chapter)
	{
		Do("press START");
		Do("press STORY");
		Do("press " + chapter);
		Do("press SKIP");
	}

	/// <summary>From the home screen into a stage's PLAY phase; the stage before it is opened first.</summary>
	public void PlayStage(int chapter, int stage)
	{
		OpenStage(chapter, stage);
		Start();
	}

	/// <summary>From the home screen to a stage's READY screen; the stage before it is opened first.</summary>
	public void OpenStage(int chapter, int stage)
	{
		PlayerPrefs.SetInt("CH" + chapter + "_STG" + (stage - 1) + "_pShurCount", 1);
		StageList(chapter);
		Do("scroll 600 200 " + (stage - 1) * 56);
		Do("press " + chapter + "-" + stage);
		Do("press PLAY");
	}

	/// <summary>START on the READY screen, then the countdown and GO!.</summary>
	public void Start()
	{
		Do("press START");
		Do("wait 4");
	}

	/// <summary>Waits up to the given seconds for objects with that name prefix, in short steps.</summary>
	public List<Vector2> WaitFor(string prefix, float seconds = 5)
	{
		for (float waited = 0; waited < seconds && Objects(prefix).Count == 0; waited += 0.1f)
			Do("wait 0.1");
		return Objects(prefix);
	}

	public T Mode<T>() where T : Component
	{
		return GameObject.FindWithTag("GameMode").GetComponent<T>();
	}

	public void Dispose()
	{
		File.Delete(PrefsPath);
	}
}
