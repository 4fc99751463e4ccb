// The example start: plays the engine's part. It loads the MainMenu scene, then runs each input
// line as one frame and prints what the GUI drew on it.
//   A_1            a button, pressed for that frame
//   L_YAxis_1 -1   an axis, held at that value until changed
//   pads 0         how many controllers are plugged in
//   mouse 640 360  move the mouse (GUI coordinates, top-left origin)
//   click          click where the mouse is
//   wait 30        run that many frames
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		Host.levelLoaded += name => Console.WriteLine("== scene " + name + " loaded");
		Host.Frame();
		Print();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			RunLine(line);
			Print();
		}
		if (Application.isQuitting) Console.WriteLine("== Application.Quit");
	}

	// Applies one input line and runs its frames; the tests drive the game through here too.
	public static void RunLine(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		if (words[0] == "wait") frames = int.Parse(words[1]);
		else if (words[0] == "pads") Input.HostSetPads(int.Parse(words[1]));
		else if (words[0] == "mouse") Input.HostMoveMouse(Number(words[1]), Number(words[2]));
		else if (words[0] == "click") Input.HostClick();
		else if (words.Length > 1) Input.HostSetAxis(words[0], Number(words[1]));
		else Input.HostPress(words[0]);
		for (int i = 0; i < frames && !Application.isQuitting; i++) Host.Frame();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// One line per GUI call of the last frame; "*" marks what was drawn in the selected skin.
	static void Print()
	{
		Managers managers = Object.FindObjectOfType(typeof(Managers)) as Managers;
		Animating_Window window = managers.guiManager.currentState.GetCurrentWindow();
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "-- {0}, window {1}, time {2:0.00}", Application.loadedLevelName, window == null ? "none" : window.GetWindowType().ToString(), Time.time));
		GUISkin selected = managers.resourceManager.selectedSkin;
		foreach (GUI.Drawn d in GUI.drawn)
		{
			bool inSelected = d.style != null && Array.IndexOf(new[] { selected.button, selected.toggle, selected.textField, selected.horizontalSlider }, d.style) >= 0;
			string text = (d.text ?? "").Replace("\n", " / ");
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1,-8} {2,-40} at {3},{4} {5}x{6}", inSelected ? "*" : " ", d.kind, "\"" + text + "\"", d.rect.x, d.rect.y, d.rect.width, d.rect.height));
		}
	}
}
