using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Abstract class representing a window that contains some number of elements.  May be animating or not.
/// </summary>
public abstract class Animating_Window : AnimatingGUIElement {

	/// <summary>
	/// The types of windows that may be instantiated
	/// </summary>
	public enum WindowType {
		NONE,
		MAIN_MENU,
		PAUSE,
		LEVEL_SELECT,
		IN_GAME,
		WIN,
		LOSE,
		CONTROLS
	}

	/// <summary>
	/// The current window type
	/// </summary>
	protected WindowType windowType = WindowType.NONE;

	/// <summary>
	/// The state that this window is contained in
	/// </summary>
	protected GUIState parentState;

	/// <summary>
	/// A list of the elements contained by this window
	/// </summary>
	protected List<Animating_Element> containedElements = new List<Animating_Element>();

	//Draws the window
	public abstract void Draw();

	//Starts the process of returning to the previous screen.  Returns false if nothing happens (is already open)
	public abstract bool ReturnToPreviousScreen();

	//Scrolls the content of the window by the defined amount
	public abstract void Scroll(float amount);

	/// <summary>
	/// Returns the window type of this window
	/// </summary>
	/// <returns>The window type of this window</returns>
	public WindowType GetWindowType() {
		return windowType;
	}

	/// <summary>
	/// Forces this element to close, as well as elements contained in this window
	/// </summary>
	public override void ForceClosed() {
		// Child elements are closed first, then the window, so no child keeps drawing after its
		// window is gone.
		foreach(Animating_Element element in containedElements) {
			element.ForceClosed();
		}
		base.ForceClosed();
	}

	/// <summary>
	/// Returns the elements contained in this window
	/// </summary>
	/// <returns>A list of the elements contained in this window</returns>
	public List<Animating_Element> GetContainedElements() {
		return containedElements;
	}

	/// <summary>
	/// Overrides the AnimatingGUIElement open command so that elements in this window are also opened and the elements are selected
	/// </summary>
	/// <param name="overrideDelay">Whether or not to override the delay</param>
	public override void Open(bool overrideDelay) {
		// Children open before the window, and selection runs last, so the initial element is
		// picked once everything is already opening.
		foreach(Animating_Element element in containedElements) {
			element.Open(overrideDelay);
		}
		base.Open(overrideDelay);
		managers.guiManager.SelectInitialElement();
	}

	/// <summary>
	/// Overrides the AnimatingGUIElement close command so that elements in this window are also closed
	/// </summary>
	/// <param name="overrideDelay">Whether or not to override the delay</param>
	public override void Close(bool overrideDelay) {
		// Closing an already closed window does nothing. This keeps the selection from being
		// cleared by repeated close calls.
		if(GetIsDrawing()) {
			managers.guiManager.DeselectSelected();
			base.Close(overrideDelay);
			foreach(Animating_Element element in containedElements) {
				// Elements that do not animate cannot play a close animation, so they are only
				// disabled and stay visible until FinishClosing.
				if(element.IsAnimatingElement()) {
					element.Close(overrideDelay);
				} else {
					element.SetIsEnabled(false);
				}
			}
		}
	}

	//This element should not ever call the open delay, so it sends an error
	protected override void StartOpenDelayEnumerator(float delaySeconds) {
		// Windows open and close through their own Open and Close overrides. Reaching either delay
		// path is treated as an error, and no coroutine is started.
		Debug.LogError("Calling wrong enumerator");
	}

	//This element should not ever call the close delay, so it sends an error
	protected override void StartCloseDelayEnumerator(float delaySeconds) {
		Debug.LogError("Calling wrong enumerator");
	}

	//Overrides the AnimatingGUIElement method of FinishClosing to force close any elements contained in this element
	protected override void FinishClosing() {
		// This force-closes any child still drawing once the window's close animation ends,
		// including the non-animating ones that were only disabled.
		foreach(Animating_Element element in containedElements) {
			if(element.GetIsDrawing()) {
				element.ForceClosed();
			}			
		}
		base.FinishClosing();
	}
}
