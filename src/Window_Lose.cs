/*
 * Game-over window shown when lives run out. It offers to replay the current scene, go to level
 * select, or return to the main menu. The constructor places a title label and three buttons.
 * Update animates them, and Draw renders them and acts on presses. Both menu options switch the
 * GUI state before loading the MainMenu scene, so the menu scene opens with the intended window.
 */
using UnityEngine;

public class Window_Lose : Animating_Window
{

    Animating_Label youLose;
    Animating_Button replayButton;
    Animating_Button levelSelectButton;
    Animating_Button menuButton;

    public Window_Lose(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.LOSE;
        ResetRect();

        //Create Buttons
        youLose = new Animating_Label(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE_TOP, "Out of Lives!", new Rect(-200 * .5f, 50 * .6f, 200, 50), managers.resourceManager.generalSkin.FindStyle("Title"));
        containedElements.Add(youLose);

        // Buttons are 200 wide and centred by x = -100, with tops at -80, -25 and 30, giving a 55
        // px step and a 5 px gap.
        replayButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Replay", new Rect(-200 * .5f, -50 * 1.6f, 200, 50));
        containedElements.Add(replayButton);

        levelSelectButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Level Select", new Rect(-200 * .5f, -50 * .5f, 200, 50));
        containedElements.Add(levelSelectButton);

        menuButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Main Menu", new Rect(-200 * .5f, 50 * .6f, 200, 50));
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

    public override void Update()
    {
        youLose.Update();
        replayButton.Update();
        levelSelectButton.Update();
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

        youLose.Draw();

        // Replay toggles pause, then reloads the scene by its current name, restarting the same
        // level.
        if (replayButton.Draw())
        {
            managers.gameplayManager.TogglePaused();
            Application.LoadLevel(Application.loadedLevelName);
        }

        if (levelSelectButton.Draw())
        {
            // The extra WindowType argument makes the main-menu state open on level select instead
            // of the main menu window.
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.MAIN_MENU, WindowType.LEVEL_SELECT);
            Application.LoadLevel("MainMenu");
        }

        if (menuButton.Draw())
        {
            // Without a window argument, SwitchState opens the main-menu state on its default
            // window.
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.MAIN_MENU);
            Application.LoadLevel("MainMenu");
        }

        GUI.EndGroup();
        GUI.color = new Color(1, 1, 1, 1);
    }
}
