/*
 * Full-screen window that shows the controls image with a Back button under it. The constructor
 * builds both elements and registers them in containedElements. Update advances their animation
 * each frame, and Draw renders them inside the window's group. A Back press sends the player to
 * whichever menu owns the current GUI state.
 */
using UnityEngine;

public class Window_Controls : Animating_Window
{

    Animating_Texture controlsList;

    Animating_Button backButton;
    
    public Window_Controls(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.CONTROLS;
        ResetRect();

        //Create Buttons
        controlsList = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, managers.resourceManager.controls, new Rect(-600 * .5f, -300, 600, 300));
        containedElements.Add(controlsList);

        // The button's top sits at 50 * 1.5 = 75, leaving a 75 px gap below the image's bottom
        // edge at 0.
        backButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Back", new Rect(-200 * .5f, 50 * 1.5f, 200, 50));
        containedElements.Add(backButton);
    }

    public override void Scroll(float amount)
    {

    }
    public override void ResetRect()
    {
        // Sets both endRect and rect to the full screen rect, so the window starts at its final
        // place and does not slide in.
        endRect = new Rect(
            managers.guiManager.GetScreenRect().x,
            managers.guiManager.GetScreenRect().y,
            managers.guiManager.GetScreenRect().width,
            managers.guiManager.GetScreenRect().height);
        rect = endRect;
    }
	
	public override void Update ()
	{
        controlsList.Update();
		backButton.Update();
	}

    public override bool ReturnToPreviousScreen()
    {
        return false;
    }

    public override void Draw()
    {
        //----------------- Title Window ---------------- //
        GUI.color = new Color(1, 1, 1, currentAlpha);
        GUI.BeginGroup(rect);

        controlsList.Draw();

		if(backButton.Draw()){
			// Controls is opened from both the main menu and the pause window, so Back checks the
			// state type to return to the right parent window.
			if(managers.guiManager.currentState.GetStateType() == GUIState.GUIStateTypes.MAIN_MENU){
				managers.guiManager.currentState.OpenWindow(WindowType.MAIN_MENU, true);
			}
			else{
				managers.guiManager.currentState.OpenWindow(WindowType.PAUSE, true);
			}
		}

        GUI.EndGroup();
        // Restores opaque white so GUI drawn after this window is not faded by currentAlpha.
        GUI.color = new Color(1, 1, 1, 1);
    }
}
