/*
 * Victory window shown after finishing a level. It offers Next Level, Replay, Level Select and
 * Main Menu. The constructor places a title and four buttons. Open disables Next Level on the last
 * scene in the build. Draw hides that button under the same condition and loads the chosen scene,
 * switching the GUI to the main-menu state first for the two menu options.
 */
using UnityEngine;

public class Window_Win : Animating_Window
{
    Animating_Label youWin;
    Animating_Button replayButton;
    Animating_Button nextLevelButton;
    Animating_Button levelSelectButton;
    Animating_Button menuButton;
    
    public Window_Win(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.WIN;
        ResetRect();

        //Create Buttons
        youWin = new Animating_Label(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE_TOP, "You Win!", new Rect(-200 *.5f, 50 * .6f, 200, 50), managers.resourceManager.generalSkin.FindStyle("Title"));
        containedElements.Add(youWin);

        // Buttons are 200 wide, centred by x = -100, with tops at -90, -30, 30 and 90, a 60 px
        // step.
        nextLevelButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Next Level", new Rect(-200 *.5f, -50 * 1.8f, 200, 50));
        containedElements.Add(nextLevelButton);

        replayButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Replay", new Rect(-200 * .5f, -50 * .6f, 200, 50));
        containedElements.Add(replayButton);

        levelSelectButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Level Select", new Rect(-200 * .5f, 50 * .6f, 200, 50));
        containedElements.Add(levelSelectButton);

        menuButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Main Menu", new Rect(-200 * .5f, 50 * 1.8f, 200, 50));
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
        youWin.Update();
        nextLevelButton.Update();
        replayButton.Update();
        levelSelectButton.Update();
        menuButton.Update();
	}

    public override bool ReturnToPreviousScreen()
    {
        return false;
    }

    // Next Level is not drawn on the last level, so there it must not take the selection (a
    // press of it would fire on the next win).
    public override void Open(bool overrideDelay)
    {
        base.Open(overrideDelay);
        // The last build index is levelCount - 1. With 9 scenes, index 8 is last, so Next Level is
        // disabled there.
        if (Application.loadedLevel >= Application.levelCount - 1)
        {
            nextLevelButton.SetIsEnabled(false);
            managers.guiManager.SelectInitialElement();
        }
    }

    public override void Draw()
    {
        //----------------- Title Window ---------------- //
        GUI.color = new Color(1, 1, 1, currentAlpha);
        GUI.BeginGroup(rect);

        youWin.Draw();

        Debug.Log(Application.loadedLevel + "    " + Application.levelCount);
        // The && short-circuits, so on the last scene nextLevelButton.Draw is never called and the
        // button is neither shown nor clickable.
        if (Application.loadedLevel < Application.levelCount - 1 && nextLevelButton.Draw())
        {
            managers.gameplayManager.TogglePaused();
            managers.gameplayManager.TogglePaused();
            // The next scene name is built from the current build index plus one. This relies on
            // scene LevelN sitting at build index N, e.g. index 3 (Level3) loads Level4.
            Application.LoadLevel("Level" + (Application.loadedLevel + 1));
        }

        if (replayButton.Draw())
        {
            managers.gameplayManager.TogglePaused();
            managers.gameplayManager.TogglePaused();
            // Replay reloads the current scene by name, restarting the level just won.
            Application.LoadLevel(Application.loadedLevelName);
        }

        if (levelSelectButton.Draw())
        {
            // Passing LEVEL_SELECT makes the main-menu state open on level select instead of the
            // main menu window.
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.MAIN_MENU, WindowType.LEVEL_SELECT);
            Application.LoadLevel("MainMenu");
        }

        if (menuButton.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.MAIN_MENU);
            Application.LoadLevel("MainMenu");
        }

        GUI.EndGroup();
        // Restores opaque white so GUI drawn after this window is not faded by currentAlpha.
        GUI.color = new Color(1, 1, 1, 1);
    }
}
