/*
 * Draws a non-selectable box at the animated rect, tinted by the override color and faded by the
 * animation alpha multiplied into whatever alpha GUI.color already held.
 */
using UnityEngine;

//An animating box draw element
public class Animating_Box : Animating_Element
{
    //Override
    public Animating_Box(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, startRect, endRect, fading, moving, scaling, openDelay, closeDelay, animationSpeed, customStyle)
    {
        // With selection off, mouse hover never selects a box.
        canBeSelected = false;
    }
    //Override
    public Animating_Box(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect rect, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, rect, customStyle)
    {
        canBeSelected = false;
    }
    public void Draw()
    {
        float tempAlpha = GUI.color.a;
        // The alphas multiply, so override alpha 1, currentAlpha 0.5 and an incoming alpha 0.8
        // give 0.4.
        GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, overrideColor.a * currentAlpha * tempAlpha);
        if (GetIsDrawing())
        {
            if(customStyle == null)
            {
                GUI.Box(rect, text);
            }
            else
            {
                GUI.Box(rect, text, customStyle);
            }
        }
        // Resets the tint to white while keeping the saved alpha, so later controls don't inherit
        // the override color.
        GUI.color = new Color(1, 1, 1, tempAlpha);
    }
}
