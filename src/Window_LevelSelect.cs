/*
 * Level-select menu with eight level buttons and a Back button in one centred column. The
 * constructor lays the buttons out and registers them in containedElements. Update animates them.
 * In Draw, a level button switches the GUI to the in-game state, unpauses play and loads that
 * level's scene by name, while Back reopens the main menu window in the same GUI state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Window_LevelSelect : Animating_Window
{

    Animating_Button level1Button;
    Animating_Button level2Button;
    Animating_Button level3Button;
    Animating_Button level4Button;
    Animating_Button level5Button;
    Animating_Button level6Button;
    Animating_Button level7Button;
    Animating_Button level8Button;

    Animating_Button backButton;
    
    public Window_LevelSelect(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.LEVEL_SELECT;
        ResetRect();

        //Create Buttons
        level1Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Winding Road", new Rect(-300 * .5f, -50 * 5.3f, 300, 50));
        containedElements.Add(level1Button);

        level2Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Stack Overflow", new Rect(-300 * .5f, -50 * 4.1f, 300, 50));
        containedElements.Add(level2Button);

        level3Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Holding Hands", new Rect(-300 * .5f, -50 * 2.9f, 300, 50));
        containedElements.Add(level3Button);

        level4Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Blind Luck", new Rect(-300 * .5f, -50 * 1.7f, 300, 50));
        containedElements.Add(level4Button);

        level5Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Killer Pillars", new Rect(-300 * .5f, -50 * .5f, 300, 50));
        containedElements.Add(level5Button);

        level6Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Bridge To Nowhere", new Rect(-300 * .5f, 50 * .7f, 300, 50));
        containedElements.Add(level6Button);

        level7Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Hand-Off", new Rect(-300 * .5f, 50 * 1.9f, 300, 50));
        containedElements.Add(level7Button);

        level8Button = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Dropping The Ball", new Rect(-300 * .5f, 50 * 3.1f, 300, 50));
        containedElements.Add(level8Button);


        // Back continues the same 60 px step, 215 = 50 * 4.3, so it sits at the bottom of the
        // column.
        backButton = new Animating_Button(managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, "Back", new Rect(-300 * .5f, 50 * 4.3f, 300, 50));
        containedElements.Add(backButton);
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

    /// <summary>
    /// Only animates the elements; clicks are handled in Draw, because the buttons report presses
    /// from their Draw call.
    /// </summary>
    public override void Update()
    {
        level1Button.Update();
        level2Button.Update();
        level3Button.Update();
        level4Button.Update();
        level5Button.Update();
        level6Button.Update();
        level7Button.Update();
        level8Button.Update();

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



        // Each level branch follows the same order: switch the GUI to IN_GAME first, then unpause
        // with TogglePaused(false), which passes an explicit value, then load the scene named
        // "Level" plus its number.
        if (level1Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level1");
        }

        // Scene names are literal strings, so each must match a scene included in the build.
        if (level2Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level2");
        }

        if (level3Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level3");
        }

        if (level4Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level4");
        }

        if (level5Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level5");
        }

        if (level6Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level6");
        }

        if (level7Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level7");
        }

        if (level8Button.Draw())
        {
            managers.guiManager.SwitchState(GUIState.GUIStateTypes.IN_GAME);
            managers.gameplayManager.TogglePaused(false);
            Application.LoadLevel("Level8");
        }
		
		// Back stays in the current GUI state and only swaps the open window to MAIN_MENU; the
		// true argument is the same override flag the other menus pass to OpenWindow.
		if(backButton.Draw())
		{
			managers.guiManager.currentState.OpenWindow (WindowType.MAIN_MENU, true);
		}
		
        GUI.EndGroup();
        // Restores opaque white so GUI drawn after this window is not faded by currentAlpha.
        GUI.color = new Color(1, 1, 1, 1);
    }
}
