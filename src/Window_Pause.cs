/*
 * In-game pause menu with Resume, Restart, Controls and Main Menu buttons. The constructor places
 * them in a centred column. Update animates them, and Draw acts on presses. Resume and Restart
 * toggle the pause off. Controls opens the controls window inside the current GUI state, and Main
 * Menu switches the GUI state before loading the menu scene.
 */
using UnityEngine;

public class Window_Pause : Animating_Window
{

    Animating_Button resumeButton;
    Animating_Button controlsButton;
    Animating_Button menuButton;

    Animating_Button restartButton;
    
    public Window_Pause(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.PAUSE;
        ResetRect();

        //Create Buttons
        resumeButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Resume", new Rect(-200 * .5f, -50 * 2.3f, 200, 50));
        containedElements.Add(resumeButton);

        restartButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Restart", new Rect(-200 * .5f, -50 * 1.1f, 200, 50));
        containedElements.Add(restartButton);

        controlsButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Controls", new Rect(-200 * .5f, 50 * .1f, 200, 50));
        containedElements.Add(controlsButton);

        menuButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Main Menu", new Rect(-200 * .5f, 50 * 1.3f, 200, 50));
        containedElements.Add(menuButton);
    }

    public override void Scroll(float amount)
    {

    }
    public override void ResetRect()
    {
        endRect = new Rect(
            managers.guiManager.GetScreenRect().x,
            managers.guiManager.GetScreenRect().y,
            managers.guiManager.GetScreenRect().width,
            managers.guiManager.GetScreenRect().height);
        rect = endRect;
    }
	
	public override void Update ()
	{
        resumeButton.Update();
        restartButton.Update();
        controlsButton.Update();
        menuButton.Update();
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
		
		if(resumeButton.Draw())
		{
            // TogglePaused flips the paused state, and this window is up while paused, so the flip
            // resumes play.
            managers.gameplayManager.TogglePaused();
		}

        if (restartButton.Draw())
        {
            // The pause is toggled off before the reload, then the current scene is reloaded by
            // build index instead of by name.
            managers.gameplayManager.TogglePaused();
            Application.LoadLevel(Application.loadedLevel);
        }

		if(controlsButton.Draw())
		{
			// The current state is the in-game one, not MAIN_MENU, so the Controls window's Back
			// button returns to PAUSE.
			managers.guiManager.currentState.OpenWindow(WindowType.CONTROLS, true);
		}
		
		if(menuButton.Draw())
		{
			// The GUI is moved to the main-menu state before the MainMenu scene loads.
			managers.guiManager.SwitchState(GUIState.GUIStateTypes.MAIN_MENU);
			Application.LoadLevel("MainMenu");
		}


        GUI.EndGroup();
        GUI.color = new Color(1, 1, 1, 1);
    }
}
