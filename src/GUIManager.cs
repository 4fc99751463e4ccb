using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Owns the GUI states, the selected element and keyboard or controller menu navigation.
/// </summary>
public class GUIManager : Manager {

	public GUIState currentState;
	private List<GUIState> guiStates = new List<GUIState>();
	private Rect screenRect = new Rect(0f,0f,0f,0f);
	public float guiDeltaTime;
	public Animating_Element selectedElement;
	public bool mouseMoved;
	public bool useMenuControls = true;
	/// <summary>
	/// Disabling is deferred to DrawGUI so a hover reported mid-frame does not drop the selection
	/// before drawing.
	/// </summary>
	private bool disableMenuControls;
	public Vector2 GUIMousePosition = Vector2.zero;
	private Vector2 previousMousePosition = Vector2.zero;

	
	public GUIManager (Managers managers){
		screenRect = new Rect (0f,0f,Screen.width,Screen.height);
		this.managers = managers;
		managers.guiManager = this;
		guiStates.Add (new GUIState_MainMenu(managers));
		guiStates.Add (new GUIState_InGame(managers));
		// Pick the starting state from the scene loaded when the managers were created.
		if (Application.loadedLevelName == "MainMenu"){
			SwitchState(GUIState.GUIStateTypes.MAIN_MENU);
		}
		else{
			SwitchState(GUIState.GUIStateTypes.IN_GAME);
		}
	}

	// Animating_Element can tell us to not use menu controls when a mouse hovers
	public void SetUsingMenuControls(bool usingMenuControls){
		if (!usingMenuControls){
			disableMenuControls = true;
		}
		else{
			useMenuControls = usingMenuControls;
		}
	}

	// Set all elements as unselected
	public void DeselectSelected(){
		if (selectedElement != null){
			selectedElement.SelectElement(false,false);
			selectedElement = null;
		}
	}

	// Select the first element
	public void SelectInitialElement(){
		if (!useMenuControls){
			return;
		}
		// The old selection is cleared first so the search below can find any selectable element.
		DeselectSelected();
		foreach (Animating_Element element in currentState.GetCurrentWindow().GetContainedElements()){
			// An element needs to be selectable, drawn and enabled to take the selection.
			if (element.GetCanBeSelected() && !element.GetIsSelected() && element.GetIsDrawing() && element.GetIsEnabled()){
				element.SelectElement(true,false);
				break;
			}
		}
	}

	// Select the last element
	public void SelectLastElement(){
		if (!useMenuControls){
			return;
		}
		DeselectSelected();
		for (int x = currentState.GetCurrentWindow().GetContainedElements().Count -1; x >= 0; x--){
			Animating_Element element = currentState.GetCurrentWindow().GetContainedElements()[x];
			if (element.GetCanBeSelected() && !element.GetIsSelected() && element.GetIsDrawing() && element.GetIsEnabled()){
				element.SelectElement(true,false);
				break;
			}
		}
	}

	// Using some key or something, we can select the next element
	public void SelectNext(){
		if (!useMenuControls){
			return;
		}
		managers.inputManager.movedSelection = true;
		managers.audioManager.PlayAudio(AudioManager.Audio.MenuButtonClick,managers.transform);
		if (selectedElement == null){
			SelectInitialElement();
			return;
		}
		// The search starts at the current element, which fails the not-selected check, so the
		// next match after it is chosen.
		int begin = currentState.GetCurrentWindow().GetContainedElements().IndexOf(selectedElement);
		for (int x = begin; x < currentState.GetCurrentWindow().GetContainedElements().Count; x++){
			Animating_Element element = currentState.GetCurrentWindow().GetContainedElements()[x];
			if (element.GetCanBeSelected() && !element.GetIsSelected() && element.GetIsDrawing() && element.GetIsEnabled()){
				element.SelectElement(true,false);
				break;
			}
			else if (x == currentState.GetCurrentWindow().GetContainedElements().Count-1){
				SelectInitialElement();
			}
		}
	}
	
	// Using some key or something, we can select the previous element
	public void SelectPrevious(){
		if (!useMenuControls){
			return;
		}
		managers.inputManager.movedSelectionPrevious = true;
		managers.audioManager.PlayAudio(AudioManager.Audio.MenuButtonClick,managers.transform);
		if (selectedElement == null){
			SelectInitialElement();
			return;
		}
		int begin = currentState.GetCurrentWindow().GetContainedElements().IndexOf(selectedElement);
		for (int x = begin; x >= 0; x--){
			Animating_Element element = currentState.GetCurrentWindow().GetContainedElements()[x];
			if (element.GetCanBeSelected() && !element.GetIsSelected() && element.GetIsDrawing() && element.GetIsEnabled()){
				element.SelectElement(true,false);
				break;
			}
			else if (x == 0){
				SelectLastElement();
			}
		}

	}
	
	// Passes direction vector to the element (eg slider)
	public void SelectRight(float amount){
		if (!useMenuControls){
			return;
		}
		// Elements without a left/right action, such as plain buttons, treat right as moving to
		// the next element.
		if (selectedElement == null || !selectedElement.GetHasLeftRight()){
			SelectNext();
		}
		else{
			selectedElement.SetLeftRightDirection(amount);
		}
	}
	
	// Passes direction vector to the element (eg slider)
	public void SelectLeft(float amount){
		if (!useMenuControls){
			return;
		}
		if (selectedElement == null || !selectedElement.GetHasLeftRight()){
			SelectPrevious();
		}
		else{
			selectedElement.SetLeftRightDirection(amount);
		}
	}

	// Using some key or something, we use the selected element
	public void ActivateSelected(){
		if (!useMenuControls || selectedElement == null){
			return;
		}
		selectedElement.Activate();
	}
	
	// Back pressed
	public void BackPressed(){
		// Back is ignored when nothing is selected, as well as when menu controls are off.
		if (!useMenuControls || selectedElement == null){
			return;
		}
		if (currentState.GetCurrentWindow().ReturnToPreviousScreen()){
			managers.audioManager.PlayAudio(AudioManager.Audio.MenuButtonClick,managers.transform);
		}
	}
	
	// Scroll the current window
	public void Scroll(float strength){
		if (!useMenuControls){
			return;
		}
		// Scroll strength is scaled by 10 before reaching the window.
		currentState.GetCurrentWindow().Scroll(strength*10);
	}
	
	// Rect of the whole screen.
	public Rect GetScreenRect(){
		return screenRect;
	}

	// Nothing to reset
	public override void Reset (){
	}

	// Change the state of the GUI
	public void SwitchState(GUIState.GUIStateTypes stateType){
		foreach (GUIState state in guiStates){
			if (stateType == state.GetStateType()){
				if (currentState != null){
					currentState.CloseState();
				}
				currentState = state;
				// The selection belongs to the old state's window, so it is dropped before opening
				// the new one.
				selectedElement = null;
				currentState.OpenDefaultWindow();
			}
		}
	}

	// Switch the state, and go straight to a provided window
	public void SwitchState(GUIState.GUIStateTypes stateType,Animating_Window.WindowType windowType){
		foreach (GUIState state in guiStates){
			if (stateType == state.GetStateType()){
				if (currentState != null){
					currentState.CloseState();
				}	
				currentState = state;
				selectedElement = null;
				currentState.OpenWindow(windowType,true);
			}
		}
	}

	// If the mouse moves, we got some new values to work with
	public override void Update (){
		// Reset every frame; anything else can still mark it true later in the frame.
		mouseMoved = false; //  Things can set mouseMoved as true
		Vector2 mousePosition = managers.inputManager.GetMousePosition();
		// Input has its origin at the bottom left while GUI uses the top left, so y is flipped.
		GUIMousePosition = new Vector2(mousePosition.x,Screen.height - mousePosition.y);
		if (GUIMousePosition != previousMousePosition){
			mouseMoved = true;
		}
		previousMousePosition = GUIMousePosition;
		// guiDeltaTime keeps the last unpaused frame time so paused delays can count frames.
		if (Time.timeScale != 0) guiDeltaTime = Time.deltaTime;
		if (currentState != null) {
			currentState.UpdateGUI ();
		}
	}
	
	// For OnGUI.  Draw the GUI onto the screen.  It will be above everything on screen.
	public void DrawGUI(){
		if (disableMenuControls){
			disableMenuControls = false;
			useMenuControls = false;
			DeselectSelected();
		}
		GUI.skin = managers.resourceManager.generalSkin;
		// Refreshed each draw so a resolution change is picked up.
		screenRect = new Rect (0f,0f,Screen.width,Screen.height);
		if (currentState != null) {
			currentState.DrawGUI ();
		}
	}
}
