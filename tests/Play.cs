using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Starts the game as the example does and drives it with the example's input lines.
public static class Play
{
	// A fresh game in the MainMenu scene after its first frame, with a PlayerPrefs file of its own.
	public static Managers Start()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Managers managers = Scenes.Start();
		Host.Frame();
		return managers;
	}

	public static void Lines(params string[] lines)
	{
		foreach (string line in lines) Program.RunLine(line);
	}

	public static Animating_Window.WindowType Window(Managers managers)
	{
		return managers.guiManager.currentState.GetCurrentWindow().GetWindowType();
	}

	// The last thing the GUI drew with that text on the last frame, or null.
	public static GUI.Drawn Drawn(string text)
	{
		return GUI.drawn.LastOrDefault(d => d.text == text);
	}

	// From the main menu through level select into LevelN, as a player picks it with the stick.
	public static void ToLevel(int level)
	{
		Lines("A_1");
		for (int i = 1; i < level; i++) Lines("L_YAxis_1 -1", "L_YAxis_1 0");
		Lines("A_1", "wait 1");
	}

	public static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Xunit.Assert.True(Vector3.Distance(expected, actual) < within, expected + " != " + actual);
	}
}
