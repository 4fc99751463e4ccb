/*
 * Drives the menus and scene flow the way a player would, with input lines sent through
 * Play.Lines. Results are read back from GUI.drawn (what the GUI drew on the last frame), the
 * active window and the loaded scene name. The selected button is the one drawn in the selected
 * skin's button style, which lets Choose step the stick until the wanted button is highlighted and
 * then press A. The helpers for levels, falls and wins each begin from Play.Start, so one test can
 * chain several fresh starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Window = Animating_Window.WindowType;

// Jobs 1-9 of JOBS.md: the menus and the game flow, driven from the start as a player drives them.
public class MenuFlowTests
{
	// The text of the button drawn in the selected skin on the last frame, or null.
	static string Selected(Managers managers)
	{
		// If several buttons were drawn in the selected style, the last one wins; with nothing
		// selected this returns null.
		GUI.Drawn d = GUI.drawn.LastOrDefault(x => x.kind == "Button" && x.style == managers.resourceManager.selectedSkin.button);
		return d == null ? null : d.text;
	}

	// Steps the selection down with the stick to that button, then presses A.
	static void Choose(Managers managers, string text)
	{
		// Each step is a push and a release, so it counts as one move. There are at most 10 steps,
		// after which the assertion fails instead of looping forever.
		for (int i = 0; i < 10 && Selected(managers) != text; i++) Play.Lines("L_YAxis_1 -1", "L_YAxis_1 0");
		Assert.Equal(text, Selected(managers));
		// The extra frame lets the chosen action load its scene or switch its window before the
		// caller checks.
		Play.Lines("A_1", "wait 1");
	}

	// The input line that moves the mouse to the middle of that button as last drawn.
	static string MouseOn(string text)
	{
		Rect r = Play.Drawn(text).rect;
		// The centre of the rect; for example, x 100 with width 200 gives 200.
		return "mouse " + (r.x + r.width / 2) + " " + (r.y + r.height / 2);
	}

	static Player P(int number)
	{
		// Looked up by name every time, because a restart replaces the player objects.
		return GameObject.Find("Player " + number).GetComponent<Player>();
	}

	static int Count(string text)
	{
		return GUI.drawn.Count(d => d.text == text);
	}

	static void AssertAt(Managers managers, string scene, Window window)
	{
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(window, Play.Window(managers));
	}

	// A level as the player picked it from a fresh start.
	static Managers InLevel(int level)
	{
		Managers managers = Play.Start();
		Play.ToLevel(level);
		return managers;
	}

	// Player 1 falls into a Respawner that many times; each respawn costs a life.
	static void Fall(int times)
	{
		GameObject pit = new GameObject("Pit");
		pit.AddComponent<Collider>();
		pit.AddComponent<Respawner>();
		Play.Lines("wait 1");
		for (int i = 0; i < times; i++) pit.SendMessage("OnTriggerEnter", P(1).collider);
		Play.Lines("wait 1");
	}

	// Both players walk into the level's end zone.
	static Managers Won(int level)
	{
		Managers managers = InLevel(level);
		GameObject end = new GameObject("End");
		end.AddComponent<Collider>();
		end.AddComponent<LevelEnd>();
		Play.Lines("wait 1");
		// Player 1 alone keeps the game IN_GAME; only the second player's entry, plus a frame,
		// opens WIN.
		end.SendMessage("OnTriggerEnter", P(1).collider);
		Assert.Equal(Window.IN_GAME, Play.Window(managers));
		end.SendMessage("OnTriggerEnter", P(2).collider);
		Play.Lines("wait 1");
		return managers;
	}

	[Fact]
	public void MainMenuDrawsTitleButtonsCreditsAndTheWarningOnlyWithOnePad()
	{
		Play.Start();
		Assert.NotNull(Play.Drawn("titleImage").texture);
		foreach (string button in new[] { "Play", "Controls", "Quit" }) Assert.Equal("Button", Play.Drawn(button).kind);
		Assert.Contains(GUI.drawn, d => d.kind == "Label" && d.text.StartsWith("Developed By:"));
		// The two-controller warning shows only while exactly one pad is reported.
		Assert.DoesNotContain(GUI.drawn, d => d.text.Contains("two controllers"));
		Play.Lines("pads 1");
		Assert.Contains(GUI.drawn, d => d.text.Contains("two controllers"));
		Play.Lines("pads 2");
		Assert.DoesNotContain(GUI.drawn, d => d.text.Contains("two controllers"));
	}

	[Fact]
	public void MainMenuPlayOpensLevelSelectAndQuitQuits()
	{
		Managers managers = Play.Start();
		// Play is selected at start, so A alone opens the level select.
		Play.Lines("A_1");
		AssertAt(managers, "MainMenu", Window.LEVEL_SELECT);

		managers = Play.Start();
		Choose(managers, "Quit");
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void LevelButtonsLoadTheirLevelUnpausedAndBackReturnsToMainMenu()
	{
		// For each level the scene index equals the level number, and play starts unpaused at time
		// scale 1.
		for (int level = 1; level <= 8; level++)
		{
			Managers managers = InLevel(level);
			AssertAt(managers, "Level" + level, Window.IN_GAME);
			Assert.Equal(level, Application.loadedLevel);
			Assert.Equal(1, Time.timeScale);
			Assert.False(managers.gameplayManager.GetIsPaused());
			Assert.Equal("Player 1", managers.playerManager.player1.gameObject.name);
			Assert.Equal("Player 2", managers.playerManager.player2.gameObject.name);
		}
		Managers menu = Play.Start();
		Play.Lines("A_1");
		Choose(menu, "Back");
		AssertAt(menu, "MainMenu", Window.MAIN_MENU);
	}

	[Fact]
	public void ControlsBackReturnsToMainMenuOrToPause()
	{
		Managers managers = Play.Start();
		Choose(managers, "Controls");
		// Back from Controls goes to the window that opened it: the main menu there, the pause
		// window in a level.
		AssertAt(managers, "MainMenu", Window.CONTROLS);
		Assert.NotNull(Play.Drawn("controls"));
		Choose(managers, "Back");
		AssertAt(managers, "MainMenu", Window.MAIN_MENU);

		managers = InLevel(1);
		Play.Lines("Start_1");
		Choose(managers, "Controls");
		AssertAt(managers, "Level1", Window.CONTROLS);
		Choose(managers, "Back");
		AssertAt(managers, "Level1", Window.PAUSE);
	}

	[Fact]
	public void InGameDrawsTwoCrosshairsAndAHeartPerLifeLeft()
	{
		Managers managers = InLevel(1);
		// Three hearts to start, one fewer per fall. At zero hearts the game is still IN_GAME,
		// because losing takes one more fall.
		Assert.Equal(2, Count("crosshair"));
		Assert.Equal(3, Count("heart"));
		Fall(1);
		Assert.Equal(2, Count("heart"));
		Fall(2);
		Assert.Equal(0, Count("heart"));
		Assert.Equal(Window.IN_GAME, Play.Window(managers));
	}

	[Fact]
	public void StartPausesInALevelOnlyAndPauseButtonsWork()
	{
		Managers managers = Play.Start();
		// Start does nothing in the main menu.
		Play.Lines("Start_2");
		AssertAt(managers, "MainMenu", Window.MAIN_MENU);
		Assert.Equal(1, Time.timeScale);

		Play.ToLevel(1);
		Play.Lines("L_YAxis_1 1", "wait 1");
		CharacterMotor motor = P(1).GetComponent<CharacterMotor>();
		AudioSource idle = P(1).GetComponentInChildren<AudioSourceScript>().audio;
		Assert.NotEqual(Vector3.zero, motor.inputMoveDirection);
		// Pausing sets time scale to 0, shows four buttons, clears move input, stops the player's
		// idle audio and frees the cursor; Resume reverses all of these.
		Play.Lines("Start_1", "L_YAxis_1 0", "wait 1");
		AssertAt(managers, "Level1", Window.PAUSE);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(4, new[] { "Resume", "Restart", "Controls", "Main Menu" }.Count(t => Play.Drawn(t) != null));
		Assert.Equal(Vector3.zero, motor.inputMoveDirection);
		Assert.False(idle.isPlaying);
		Assert.True(Screen.showCursor && !Screen.lockCursor);

		Choose(managers, "Resume");
		AssertAt(managers, "Level1", Window.IN_GAME);
		Assert.Equal(1, Time.timeScale);
		Assert.True(idle.isPlaying);
		Assert.True(!Screen.showCursor && Screen.lockCursor);
		Play.Lines("L_YAxis_1 1", "wait 1");
		Assert.NotEqual(Vector3.zero, motor.inputMoveDirection);
		Play.Lines("L_YAxis_1 0");

		Player before = P(1);
		// Player two's Start pauses too.
		Play.Lines("Start_2");
		Choose(managers, "Restart");
		AssertAt(managers, "Level1", Window.IN_GAME);
		// A destroyed Unity object compares as false, which shows that Restart reloaded the scene.
		Assert.False(before);
		Assert.Equal(1, Time.timeScale);

		AudioSourceScript music = managers.GetComponentInChildren<AudioSourceScript>();
		Play.Lines("Start_1");
		Choose(managers, "Main Menu");
		AssertAt(managers, "MainMenu", Window.MAIN_MENU);
		// Returning to the main menu keeps a single Managers, and its music keeps playing.
		Assert.Same(managers, Assert.Single(Object.FindObjectsOfType(typeof(Managers))));
		Assert.True(music && music.audio.isPlaying);
		// Main Menu leaves the game paused; picking a level unpauses it.
		Play.ToLevel(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(managers.gameplayManager.GetIsPaused());
	}

	[Fact]
	public void WinWindowButtonsGoWhereTheySay()
	{
		Managers managers = Won(1);
		AssertAt(managers, "Level1", Window.WIN);
		// On a win both players' signals are playing.
		AudioManager.Audio[] chirps = Object.FindObjectsOfType(typeof(AudioSourceScript)).Cast<AudioSourceScript>().Select(s => s.playingAudio).ToArray();
		Assert.Contains(AudioManager.Audio.Signal1, chirps);
		Assert.Contains(AudioManager.Audio.Signal2, chirps);
		Choose(managers, "Next Level");
		AssertAt(managers, "Level2", Window.IN_GAME);
		Assert.Equal(2, Application.loadedLevel);

		managers = Won(3);
		Player before = P(1);
		Choose(managers, "Replay");
		AssertAt(managers, "Level3", Window.IN_GAME);
		Assert.False(before);

		managers = Won(1);
		Choose(managers, "Level Select");
		AssertAt(managers, "MainMenu", Window.LEVEL_SELECT);

		managers = Won(8);
		// Level 8 has no Next Level, so Replay is selected first.
		Assert.Null(Play.Drawn("Next Level"));
		Assert.Equal("Replay", Selected(managers));
		Choose(managers, "Main Menu");
		AssertAt(managers, "MainMenu", Window.MAIN_MENU);
	}

	[Fact]
	public void LoseWindowComesBelowZeroLivesAndItsButtonsWork()
	{
		Managers managers = InLevel(2);
		// Four falls take lives from 3 to -1, which brings LOSE and time scale 0. Replay restores
		// all three hearts.
		Fall(4);
		AssertAt(managers, "Level2", Window.LOSE);
		Assert.Equal(0, Time.timeScale);
		Choose(managers, "Replay");
		AssertAt(managers, "Level2", Window.IN_GAME);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(3, Count("heart"));

		Fall(4);
		Choose(managers, "Level Select");
		AssertAt(managers, "MainMenu", Window.LEVEL_SELECT);

		managers = InLevel(1);
		Fall(4);
		Choose(managers, "Main Menu");
		AssertAt(managers, "MainMenu", Window.MAIN_MENU);
	}

	[Fact]
	public void StickAMouseAndPadsDriveTheMenu()
	{
		Managers managers = Play.Start();
		// Holding the stick moves the selection only one step. Stepping down from Quit and up from
		// Play both wrap around.
		Play.Lines("L_YAxis_1 -1", "wait 5");
		Assert.Equal("Controls", Selected(managers));
		Play.Lines("L_YAxis_1 0", "L_YAxis_1 -1", "L_YAxis_1 0", "L_YAxis_1 -1", "L_YAxis_1 0");
		Assert.Equal("Play", Selected(managers));
		Play.Lines("L_YAxis_1 1", "L_YAxis_1 0");
		Assert.Equal("Quit", Selected(managers));
		// A horizontal push also steps the selection, here from Quit back to Play.
		Play.Lines("L_XAxis_1 1", "L_XAxis_1 0");
		Assert.Equal("Play", Selected(managers));
		// B in the main menu stays there and keeps the selection.
		Play.Lines("B_1");
		AssertAt(managers, "MainMenu", Window.MAIN_MENU);
		Assert.Equal("Play", Selected(managers));

		// With menu controls off nothing is selected and the stick selects nothing.
		Play.Lines("pads 0", "L_YAxis_1 -1", "L_YAxis_1 0");
		Assert.Null(Selected(managers));
		// Plugging a pad back in does not bring the selection back while the cursor is still
		// locked.
		Play.Lines("pads 1", "L_YAxis_1 -1", "L_YAxis_1 0");
		Assert.Null(Selected(managers));
		// The player unlocks the cursor (Escape in Unity), then plugs a pad in again.
		Play.Lines("pads 0");
		Screen.lockCursor = false;
		Screen.showCursor = true;
		Play.Lines("pads 1", "wait 1");
		Assert.Equal("Play", Selected(managers));

		// Hovering the mouse selects Quit, and a click then quits.
		Play.Lines(MouseOn("Quit"), "wait 1");
		Assert.Equal("Quit", Selected(managers));
		Play.Lines("click");
		Assert.True(Application.isQuitting);
	}
}
