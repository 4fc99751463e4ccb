/*
 * Owns the pause state and switches between first-person control and menu control. The no-argument
 * TogglePaused flips the pause state, sets Time.timeScale, changes controls and cursor, opens the
 * PAUSE or IN_GAME window and pauses or resumes sounds. The bool overload does the same but leaves
 * windows unchanged. Both return early in the MAIN_MENU GUI state. ToggleFPSControlMode turns both
 * players' controls on or off and sets cursor lock and menu-control use.
 */
using UnityEngine;


public class GameplayManager : Manager {

	private bool isPaused = false;


	public GameplayManager(Managers managers){
		this.managers = managers;
	}

	public bool GetIsPaused(){
		return isPaused;
	}

	public override void Reset(){
		if (Application.loadedLevelName == "_MainMenu"){
			ToggleFPSControlMode(false);
		}
		else{
			ToggleFPSControlMode(true);
		}
	}

	// Toggling paused state
	public void TogglePaused(){
		if (managers.guiManager.currentState.GetStateType() == GUIState.GUIStateTypes.MAIN_MENU){
			return;
		}
		isPaused = !isPaused;
		// Setting both flags makes InputManager ignore stick input until the stick returns to
		// centre, so a direction held at the moment of pausing does not move the selection at
		// once.
		managers.inputManager.movedSelection = true;
		managers.inputManager.movedSelectionPrevious = true;

		if (isPaused){
			// A timeScale of 0 is what CoroutineManager's delays check for when switching to frame
			// counting.
			Time.timeScale = 0;
			ToggleFPSControlMode(false,true,true);
			managers.guiManager.currentState.OpenWindow(Animating_Window.WindowType.PAUSE,true);
			managers.audioManager.PauseSounds(true);
		}
		else{
			Time.timeScale = 1;
			ToggleFPSControlMode(true);
			managers.guiManager.currentState.OpenWindow(Animating_Window.WindowType.IN_GAME,true);
			managers.audioManager.PauseSounds(false);
		}
	}

	// Toggling paused state (forced state)
	public void TogglePaused(bool paused){
		if (managers.guiManager.currentState.GetStateType() == GUIState.GUIStateTypes.MAIN_MENU){
			return;
		}
		isPaused = paused;
		managers.inputManager.movedSelection = true;
		managers.inputManager.movedSelectionPrevious = true;
		
		if (isPaused){
			Time.timeScale = 0;
			ToggleFPSControlMode(false,true,true);
			managers.audioManager.PauseSounds(true);
		}
		else{
			Time.timeScale = 1;
			ToggleFPSControlMode(true);
			managers.audioManager.PauseSounds(false);
		}
	}

	public void ToggleFPSControlMode(bool fpsMode){
		if (fpsMode){
			if (managers.playerManager.player1){
				managers.playerManager.player1.EnableControls(true);
			}
			if (managers.playerManager.player2){
				managers.playerManager.player2.EnableControls(true);
			}
			Screen.lockCursor = true;
			Screen.showCursor = false;
			// Passing false only marks menu controls for disabling; GUIManager.DrawGUI applies
			// this on the next GUI pass and deselects the selected element.
			managers.guiManager.SetUsingMenuControls(false);
		}
		else{
			if (managers.playerManager.player1){
				managers.playerManager.player1.EnableControls(false);
			}
			if (managers.playerManager.player2){
				managers.playerManager.player2.EnableControls(false);
			}
			Screen.lockCursor = false;
			Screen.showCursor = true;
			// Menu navigation by stick stays on only when at least one joystick name is reported.
			if (Input.GetJoystickNames().Length > 0){
				managers.guiManager.SetUsingMenuControls(true);
			}
			else{
				managers.guiManager.SetUsingMenuControls(false);
			}
		}
	}

	/// <summary>
	/// Unlike the one-argument form, the cursor is shown and unlocked only when cursorVisible asks.
	/// </summary>
	public void ToggleFPSControlMode(bool fpsMode,bool cursorVisible,bool allowMenuControls){
		// Cursor state is set before the branch, so it applies in both modes.
		Screen.lockCursor = !cursorVisible;
		Screen.showCursor = cursorVisible;
		if (fpsMode){
			if (managers.playerManager.player1){
				managers.playerManager.player1.EnableControls(true);
			}
			if (managers.playerManager.player2){
				managers.playerManager.player2.EnableControls(true);
			}
			// In fps mode allowMenuControls is passed straight through, with no joystick check.
			managers.guiManager.SetUsingMenuControls(allowMenuControls);
		}
		else{
			if (managers.playerManager.player1){
				managers.playerManager.player1.EnableControls(false);
			}
			if (managers.playerManager.player2){
				managers.playerManager.player2.EnableControls(false);
			}

			if (Input.GetJoystickNames().Length > 0){
				managers.guiManager.SetUsingMenuControls(allowMenuControls);
			}
			else{
				managers.guiManager.SetUsingMenuControls(false);
			}
		}
	}

	public override void Update (){
	}
}
