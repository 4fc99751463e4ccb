using UnityEngine;
using System;

//An animating text area is a draw element that allows the user to change the string (used primarily for entering a multiplayer name
public class Animating_TextArea : Animating_Element
{
    //Override
    public Animating_TextArea(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, startRect, endRect, fading, moving, scaling, openDelay, closeDelay, animationSpeed, customStyle)
    {
        canBeSelected = false;
    }
    //Override
    public Animating_TextArea(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect rect, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, rect, customStyle)
    {
        canBeSelected = false;
    }
    //The draw function requires the input string as a parameter and returns the new input string
    public string Draw(String inputString)
    {
        float tempAlpha = GUI.color.a;
        GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, overrideColor.a * currentAlpha * tempAlpha);
        // When the element is hidden or disabled the input string comes back unchanged.
        string tempString = inputString;
        if (GetIsDrawing())
        {
            //If the element is enabled play its normal draw function (it can respond to mouse events) else draw the style in the disabled state
            if (GetIsEnabled())
            {
                if (customStyle == null)
                {
                    // GUI.TextArea gives back the edited string, so the caller must store the
                    // return value to keep the typing.
                    tempString = GUI.TextArea(rect, tempString);
                }
                else
                {
                    tempString = GUI.TextArea(rect, tempString, customStyle);
                }
            }
            else
            {
                if (customStyle == null)
                {
                    // The disabled state is drawn with the skin's textField style as a label, so
                    // it looks the same but cannot be edited.
                    GUI.Label(rect, tempString, GUI.skin.textField);
                }
                else
                {
                    GUI.Label(rect, tempString, customStyle);
                }
            }
        }
        GUI.color = new Color(1, 1, 1, tempAlpha);
        return tempString;
    }
}
