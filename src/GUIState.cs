using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Abstract class defining the contract that must be fulfilled for a GUIState
/// </summary>
public abstract class GUIState {

	/// <summary>
	/// The types of GUIStates that may be defined and returned
	/// </summary>
	public enum GUIStateTypes {
		NONE,
		MAIN_MENU,
		IN_GAME
	}

	//THe Managers object
	public Managers managers;

	//The type of this GUIState
	protected GUIStateTypes stateType = GUIStateTypes.NONE;

	//The window that will be opened by default when this GUIState becomes the current state
	protected Animating_Window defaultWindow;

	//The windows that are contained in this GUIState
	protected List<Animating_Window> windows = new List<Animating_Window>();

	//The window that is currently open, if any
	protected Animating_Window currentWindow;

	/// <summary>
	/// Returns the type of this GUIState
	/// </summary>
	/// <returns>The type of this GUIState</returns>
	public GUIStateTypes GetStateType() {
		return stateType;
	}

	/// <summary>
	/// Opens the default window for this GUIState
	/// </summary>
	public void OpenDefaultWindow() {
		// Opening the default window closes every other window in the state. defaultWindow must
		// already be set, or this throws.
		OpenWindow(defaultWindow.GetWindowType(), true);
	}

	/// <summary>
	/// Prepares this state to be left, closing the windows
	/// </summary>
	public void CloseState() {
		// Windows that are still drawing are force-closed with no animation, so nothing from the
		// old state stays on screen.
		foreach(Animating_Window window in windows) {
			if(window.GetIsDrawing()) {
				window.ForceClosed();
			}
		}
	}

	/// <summary>
	/// Returns the window in this GUIState of a certain type
	/// </summary>
	/// <param name="windowType">The WindowType of the window that should be returned</param>
	/// <returns>The WindowType asked for if it is in the windows list, null otherwise</returns>
	public Animating_Window GetWindowByType(Animating_Window.WindowType windowType) {
		// The first window of a matching type is returned. Adding duplicate types would hide every
		// later one.
		foreach(Animating_Window window in windows) {
			if(window.GetWindowType() == windowType) {
				return window;
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the current window
	/// </summary>
	/// <returns>The current window</returns>
	public Animating_Window GetCurrentWindow() {
		return currentWindow;
	}

	/// <summary>
	/// Opens a window if it is contained in this GUIState and sets it as the current window
	/// </summary>
	/// <param name="windowType">The WindowType of the window to open</param>
	/// <param name="closeOtherWindows">Whether or not to close the other windows contained in this GUIState</param>
	/// <returns>The new current window</returns>
	public Animating_Window OpenWindow(Animating_Window.WindowType windowType, bool closeOtherWindows) {
		if(windowType == Animating_Window.WindowType.NONE) {
			Debug.LogError("Window type is NONE");
			return null;
		}
		bool foundWindow = false;
		// If several windows share a type, the last match becomes current. Every non-matching
		// window is closed when requested.
		foreach(Animating_Window window in windows) {
			if(window.GetWindowType() == windowType) {
				currentWindow = window;
				foundWindow = true;
			} else if(closeOtherWindows) {
				window.Close(false);
			}
		}
		// A missing type clears currentWindow, so afterwards callers receive null and can see no
		// window is current.
		if(!foundWindow) {
			Debug.LogError("Window of type " + windowType + " not found in this GUIState");
			currentWindow = null;
		} else {
			// The window is opened after the others have started closing, so its selection is not
			// undone by their DeselectSelected calls.
			currentWindow.Open(false);
		}
		return currentWindow;
	}

	/// <summary>
	/// Closes the window of a certain type if it is contained in this GUIState
	/// </summary>
	/// <param name="windowType">The WindowType of the window to close</param>
	public void CloseWindow(Animating_Window.WindowType windowType) {
		if(windowType == Animating_Window.WindowType.NONE) {
			Debug.LogError("Window type is NONE");
			return;
		}
		bool foundWindow = false;
		// Every window of the given type is closed. currentWindow is not cleared, even when it was
		// the one closed.
		foreach(Animating_Window window in windows) {
			if(window.GetWindowType() == windowType) {
				window.Close(false);
				foundWindow = true;
			}
		}
		if(!foundWindow) {
			Debug.LogError("Window of type " + windowType + " not found in this GUIState");
		}
	}

	/// <summary>
	/// Tells each window to draw itself
	/// </summary>
	public virtual void DrawGUI() {
		// Only windows still drawing get Draw or Update, so fully closed windows cost nothing per
		// frame.
		foreach(Animating_Window window in windows) {
			if(window.GetIsDrawing()) {
				window.Draw();
			}
		}
	}

	/// <summary>
	/// Tells each window to update itself
	/// </summary>
	public virtual void UpdateGUI() {
		foreach(Animating_Window window in windows) {
			if(window.GetIsDrawing()) {
				window.Update();
			}
		}
	}
}
