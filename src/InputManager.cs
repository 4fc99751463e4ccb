using UnityEngine;

/// <summary>
/// Reads both controllers, watches for controllers being plugged in or out, and drives menu
/// navigation.
/// </summary>
public class InputManager : Manager {
	
	public InputManager (Managers managers){
		this.managers = managers;
		this.currentJoystickCount = Input.GetJoystickNames().Length;
	}
	
	private int currentJoystickCount;
	public bool movedSelection;
	public bool movedSelectionPrevious;

	public override void Reset (){
	}

	public bool GetIsUsingController(){
		if (currentJoystickCount > 0)
			return true;
		else
			return false;
	}

	public Vector2 GetMousePosition(){
		return Input.mousePosition;
	}

	// Did we plug in a controller?
	private void ChangeJoystickCount(){
		// Menu controls stay off without a controller or while the cursor is locked for play.
		if (currentJoystickCount == 0 || (Screen.lockCursor && !Screen.showCursor)){
			managers.guiManager.SetUsingMenuControls(false);
		}
		else{
			managers.guiManager.SetUsingMenuControls(true);
			managers.guiManager.SelectInitialElement();
		}
	}

	public override void Update (){
		if (Input.GetJoystickNames().Length != currentJoystickCount){ // Check if we changed our joystick count
			currentJoystickCount = Input.GetJoystickNames().Length;
			ChangeJoystickCount();
		}
		// Start on either controller toggles the pause.
		if (Input.GetButtonDown("Start_1") || Input.GetButtonDown("Start_2")){ // Pressing start pauses
			managers.gameplayManager.TogglePaused();
		}
		if (managers.guiManager.useMenuControls){
			if (Input.GetButtonDown("A_1") || Input.GetButtonDown("A_2")){ // Activate selected
				managers.guiManager.ActivateSelected();
			}
			if (Input.GetButtonDown("B_1") || Input.GetButtonDown("B_2")){ // Go back
				managers.guiManager.BackPressed();
			}
			
			// Both sticks have a 0.2 dead zone. Down moves to the next element, up to the
			// previous.
			if (GetDirectionVector1().z <= -0.2f){
				if (!movedSelection){
					managers.guiManager.SelectNext();
				}
			}
			else if (GetDirectionVector1().x >= 0.2f){
				if (!movedSelection){ // We need to make sure this only goes off once, which the movedSelection check is for
					managers.guiManager.SelectRight(GetDirectionVector1().x);
				}
			}
			else if (GetDirectionVector2().z <= -0.2f){
				if (!movedSelection){
					managers.guiManager.SelectNext();
				}
			}
			else if (GetDirectionVector2().x >= 0.2f){
				if (!movedSelection){ // We need to make sure this only goes off once, which the movedSelection check is for
					managers.guiManager.SelectRight(GetDirectionVector2().x);
				}
			}
			else{ // We let go of the joystick!
				// The flag is cleared only once both sticks are back inside the dead zone, so
				// holding a direction moves just one step.
				movedSelection = false;
			}
			
			// The previous-direction checks use their own flag so up and down do not block each
			// other.
			if (GetDirectionVector1().z >= 0.2f){
				if (!movedSelectionPrevious){
					managers.guiManager.SelectPrevious();
				}
			}
			else if (GetDirectionVector1().x <= -0.2f){
				if (!movedSelectionPrevious){ // Again, some kind of rate-limiting
					managers.guiManager.SelectLeft(GetDirectionVector1().x);
				}
			}
			
			else if (GetDirectionVector2().z >= 0.2f){
				if (!movedSelectionPrevious){
					managers.guiManager.SelectPrevious();
				}
			}
			else if (GetDirectionVector2().x <= -0.2f){
				if (!movedSelectionPrevious){ // Again, some kind of rate-limiting
					managers.guiManager.SelectLeft(GetDirectionVector2().x);
				}
			}
			else{ // We let go of the joystick!
				movedSelectionPrevious = false;
			}
		}
	}

	public Vector3 GetDirectionVector1(){
		// x is the horizontal stick axis and z the vertical one, matching a ground-plane
		// direction.
		return new Vector3(Input.GetAxis("L_XAxis_1"),0,Input.GetAxis("L_YAxis_1"));
	}

	public Vector3 GetDirectionVector2(){
		return new Vector3(Input.GetAxis("L_XAxis_2"),0,Input.GetAxis("L_YAxis_2"));
	}

}
