using UnityEngine;

/// <summary>
/// The GUIState that is currently active during the main menu
/// </summary>
public class GUIState_MainMenu : GUIState {

	/// <summary>
	/// Constructor for the GUIState_MainMenu
	/// </summary>
	/// <param name="managers">The Managers object</param>
	public GUIState_MainMenu(Managers managers) {
		this.managers = managers;
		stateType = GUIStateTypes.MAIN_MENU;
		// The main menu window is first, which makes it the default when this state opens.
		windows.Add(new Window_MainMenu(managers, this));
		windows.Add(new Window_LevelSelect(managers, this));
		windows.Add(new Window_Controls(managers, this));
		defaultWindow = windows[0];
	}
}
