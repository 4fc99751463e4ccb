/*
 * Heads-up display for play: draws a crosshair for each player and up to three hearts for the
 * shared lives count. The constructor positions and registers the five textures. Update animates
 * each one. Draw shows both crosshairs every frame and picks how many hearts to show from
 * managers.livesRemaining.
 */
using UnityEngine;

public class Window_InGame : Animating_Window
{

    Animating_Texture p1Crosshair;
    Animating_Texture p2Crosshair;

    Animating_Texture heart1;
    Animating_Texture heart2;
    Animating_Texture heart3;

    public Window_InGame(Managers managers, GUIState parentState)
    {
        this.managers = managers;
        this.animationSpeed = 5;
        this.parentState = parentState;

        windowType = WindowType.IN_GAME;
        ResetRect();

        //Create Buttons
        p1Crosshair = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, managers.resourceManager.crosshair, new Rect(-16 - Screen.width / 4, -16, 32, 32));
        containedElements.Add(p1Crosshair);

        // Mirror of player one: a quarter screen right of centre, e.g. 1280 wide gives x = -16 +
        // 320 = 304.
        p2Crosshair = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE, managers.resourceManager.crosshair, new Rect(-16 + Screen.width / 4, -16, 32, 32));
        containedElements.Add(p2Crosshair);

        // Hearts are 64 px squares stacked down from the top centre with tops at 10, 74 and 138,
        // each directly below the last.
        heart1 = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE_TOP, managers.resourceManager.heart, new Rect(-32, 10, 64, 64));
        containedElements.Add(heart1);

        heart2 = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE_TOP, managers.resourceManager.heart, new Rect(-32, 74, 64, 64));
        containedElements.Add(heart2);

        heart3 = new Animating_Texture(this.managers, this, ScaleFillTypes.NONE, AnchorPoints.CENTRE_TOP, managers.resourceManager.heart, new Rect(-32, 138, 64, 64));
        containedElements.Add(heart3);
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
        p1Crosshair.Update();
        p2Crosshair.Update();

        heart1.Update();
        heart2.Update();
        heart3.Update();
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
        

        p1Crosshair.Draw();
        p2Crosshair.Draw();

        // Heart n is drawn when livesRemaining > n - 1: two lives shows heart1 and heart2. Zero or
        // fewer shows none, and more than three still shows three.
        if (managers.livesRemaining > 0)
            heart1.Draw();

        if (managers.livesRemaining > 1)
            heart2.Draw();

        if (managers.livesRemaining > 2)
            heart3.Draw();

        GUI.EndGroup();
        GUI.color = new Color(1, 1, 1, 1);
    }
}
