/*
 * Title screen: it shows the title image, a row of Play, Controls and Quit buttons, a note when
 * fewer than two controllers are detected, and the credits. The constructor lays out and registers
 * the elements. Update animates them. Draw renders them, opens the level-select or controls window
 * in the current GUI state, or quits the application.
 */
using UnityEngine;

public class Window_MainMenu : Animating_Window
{

    Animating_Button playButton;
    Animating_Button controlsButton;
    Animating_Button quitButton;

    Animating_Texture titleImage;

    Animating_Label controllerWarning;
    Animating_Label credits;
    
    public Window_MainMenu(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.MAIN_MENU;
        ResetRect();

        //Create Buttons
        titleImage = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, managers.resourceManager.titleImage, new Rect(-600 * .5f, -300, 600, 300));
        containedElements.Add(titleImage);

        // The three 200-wide buttons at x = -300, -100 and 100 form one 600 px row directly under
        // the image, with tops 40 px below centre.
        playButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Play", new Rect(-300, 40, 200, 50));
        containedElements.Add(playButton);

        controlsButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Controls", new Rect(-100, 40, 200, 50));
        containedElements.Add(controlsButton);

        quitButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Quit", new Rect(100, 40, 200, 50));
        containedElements.Add(quitButton);
		
		
        // The note is 536 wide, centred by x = -268, and sits 100 px below centre, under the
        // button row.
        controllerWarning = new Animating_Label(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "*Please Note: This game reqires two controllers (1st & 2nd) to play.*", new Rect(-536 * .5f, 100, 536, 20), managers.resourceManager.generalSkin.FindStyle("CenterText"));
        containedElements.Add(controllerWarning);
		
        // Anchored to the bottom centre, the 100-tall block with y = -110 ends 10 px above the
        // anchor.
        credits = new Animating_Label(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE_BOTTOM, "Developed By:\nAlex Marlow - Jordan Pike - Casey Winter - Robin Hale\n\nSound By:\nSam Oakley", new Rect(-550 * .5f, -110, 550, 100), managers.resourceManager.generalSkin.FindStyle("CenterText"));
        containedElements.Add(credits);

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
        titleImage.Update();
        playButton.Update();
        controlsButton.Update();
        quitButton.Update();
        controllerWarning.Update();
        credits.Update();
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

        titleImage.Draw();

        if (playButton.Draw())
        {
            managers.guiManager.currentState.OpenWindow(WindowType.LEVEL_SELECT, true);
        }

        if (quitButton.Draw())
        {
            // Application.Quit closes a built player; it has no effect when running inside the
            // editor.
            Application.Quit();
        }

        if (controlsButton.Draw())
        {
            // Opens Controls in the main-menu state, which is how that window's Back button knows
            // to return here.
            managers.guiManager.currentState.OpenWindow(WindowType.CONTROLS, true);
        }

        // Input.GetJoystickNames lists one entry per detected controller, so the note shows with
        // zero or one pad, e.g. Length 1 draws it and Length 2 hides it.
        if (Input.GetJoystickNames().Length < 2)
            controllerWarning.Draw();

        credits.Draw();

        GUI.EndGroup();
        GUI.color = new Color(1, 1, 1, 1);
    }
}
