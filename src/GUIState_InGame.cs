using UnityEngine;

/// <summary>
/// The GUIState that is active during game play
/// </summary>
public class GUIState_InGame : GUIState {

	/// <summary>
	/// Constructor for the GUIState_InGame
	/// </summary>
	/// <param name="managers">The Managers object</param>
	public GUIState_InGame(Managers managers) {
		this.managers = managers;
		stateType = GUIStateTypes.IN_GAME;
		// The order matters: windows[0] becomes the default, so the in-game window opens when this
		// state is entered.
		windows.Add(new Window_InGame(managers, this));
		windows.Add(new Window_Pause(managers, this));
		windows.Add(new Window_Win(managers, this));
		windows.Add(new Window_Lose(managers, this));
		windows.Add(new Window_Controls(managers, this));
		defaultWindow = windows[0];
	}
}
