// The host's part: starts the game on the engine stand-in, runs the typed commands and prints the
// screen (the GUI of the last frame, what the main camera sees, the sounds and log lines since the
// last print).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class GameHost
{
	const float settleSeconds = 0.2f;

	/// <summary>Starts the game from the splash screen, with PlayerPrefs kept in the named file.</summary>
	public GameHost(string prefsPath)
	{
		Host.Reset();
		Host.PrefsPath = prefsPath;
		Scenes.Register();
		Application.LoadLevel("Splash");
		Host.Frame();
	}

	public bool Quit
	{
		get { return Host.QuitRequested; }
	}

	/// <summary>Runs one typed command and returns the screen after it.</summary>
	public string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		string rest = words.Length > 1 ? words[1] : "";
		string[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
			case "press":
				Host.GUIRecord button = FindButton(rest);
				if (button == null)
					return "no button \"" + rest + "\" on the screen\n";
				Host.Tap(button.Rect.x + button.Rect.width / 2, button.Rect.y + button.Rect.height / 2);
				break;
			case "tap":
				Host.Tap(Number(numbers, 0), Number(numbers, 1));
				break;
			case "scroll":
				Host.Drag(Number(numbers, 0), Number(numbers, 1), Number(numbers, 2));
				break;
			case "back":
				Host.Back();
				break;
			case "wait":
				Host.Run(Number(numbers, 0));
				return Screen();
			case "screen":
			case "quit":
				return Screen();
			default:
				return "commands: press LABEL | tap X Y | scroll X Y DY | back | wait SECONDS | screen | quit\n";
		}
		// An input is taken in the next frame; a few more let what it started show.
		Host.Run(settleSeconds);
		return Screen();
	}

	/// <summary>The button with that text (a line break in it may be typed as a space).</summary>
	public Host.GUIRecord FindButton(string label)
	{
		foreach (Host.GUIRecord record in Host.Drawn)
			if (record.Kind == "Button" && record.Text.Replace('\n', ' ') == label)
				return record;
		return null;
	}

	public string Screen()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("=== " + Application.loadedLevelName + (Host.QuitRequested ? " (quit)" : ""));
		foreach (Host.GUIRecord record in Host.Drawn)
			screen.AppendLine(record.Kind + " \"" + record.Text.Replace("\n", "\\n") + "\" at " + Format(record.Rect)
				+ (record.Background == null ? "" : " on " + record.Background));
		foreach ((GameObject obj, Vector3 point) in Host.Visible())
			screen.AppendLine("Object " + obj.name + " at " + Point(point));
		// The gizmo icons, as the editor's scene view shows them, on one line for each icon.
		foreach (var icons in Host.Icons.GroupBy(icon => icon.Icon))
			screen.AppendLine("Gizmo " + icons.Key + " at" + string.Concat(icons.Select(icon => " " + Point(Camera.main.WorldToScreenPoint(icon.Position)))));
		Collapse(screen, "Sound ", Host.Sounds);
		Collapse(screen, "Log ", Host.Logs);
		return screen.ToString();
	}

	/// <summary>Prints the lines and empties the list; a line repeated in a row is printed once with its count.</summary>
	static void Collapse(StringBuilder screen, string prefix, List<string> lines)
	{
		for (int i = 0; i < lines.Count; )
		{
			int repeat = 1;
			while (i + repeat < lines.Count && lines[i + repeat] == lines[i])
				repeat++;
			screen.AppendLine(prefix + lines[i] + (repeat > 1 ? " (x" + repeat + ")" : ""));
			i += repeat;
		}
		lines.Clear();
	}

	static float Number(string[] numbers, int index)
	{
		return index < numbers.Length ? float.Parse(numbers[index], CultureInfo.InvariantCulture) : 0;
	}

	static string Whole(float value)
	{
		return ((int)Math.Round(value)).ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>A screen point (y from the bottom, as the camera gives it) counted from the top left.</summary>
	static string Point(Vector3 screen)
	{
		return "(" + Whole(screen.x) + ", " + Whole(UnityEngine.Screen.height - screen.y) + ")";
	}

	static string Format(Rect rect)
	{
		return "(" + Whole(rect.x) + ", " + Whole(rect.y) + ", " + Whole(rect.width) + " x " + Whole(rect.height) + ")";
	}
}
