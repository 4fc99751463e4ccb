/*
 * Draws non-selectable text at the animated rect, faded by the animation alpha; one Draw uses the
 * stored text and override color, the other replaces the stored text first and tints only with
 * white.
 */
using UnityEngine;

//An animating label is a draw element that displays text
public class Animating_Label : Animating_Element
{
    //Override
    public Animating_Label(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle _customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, startRect, endRect, fading, moving, scaling, openDelay, closeDelay, animationSpeed, _customStyle)
    {
        // With selection off, mouse hover never selects a label.
        canBeSelected = false;
    }
    //Override
    public Animating_Label(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect rect, GUIStyle _customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, rect, _customStyle)
    {
        canBeSelected = false;
    }
    public void Draw()
    {
        float tempAlpha = GUI.color.a;
        // Same multiplied alpha as the other elements: with override alpha 1 and a GUI alpha of
        // 1.0, a closing fade at currentAlpha 0.2 draws at 0.2.
        GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, overrideColor.a * currentAlpha * tempAlpha);
        if (GetIsDrawing())
        {
            if (customStyle == null)
            {
                GUI.Label(rect, text);
            }
            else
            {
                GUI.Label(rect, text, customStyle);
            }
        }
        GUI.color = new Color(1, 1, 1, tempAlpha);
    }

    public GUIStyle GetCustomStyle()
    {
        return customStyle;
    }
    public void SetText(string text)
    {
        this.text = text;
    }
    public string GetText()
    {
        return text;
    }
    /// <summary>
    /// The new text is kept after the call, so a later Draw() with no argument shows it too; this
    /// path ignores overrideColor.
    /// </summary>
    public void Draw(string overrideText)
    {
        SetText(overrideText);
        float tempAlpha = GUI.color.a;
        GUI.color = new Color(1, 1, 1, currentAlpha * tempAlpha);
        if (GetIsDrawing())
        {
            if (customStyle == null)
            {
                GUI.Label(rect, text);
            }
            else
            {
                GUI.Label(rect, text, customStyle);
            }
        }
        // Restores white with the saved alpha.
        GUI.color = new Color(1, 1, 1, tempAlpha);
    }
}
