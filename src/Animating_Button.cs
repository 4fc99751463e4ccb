using UnityEngine;

//An animating button is a draw element that can be interacted with (Pressing will call assigned function)
public class Animating_Button : Animating_Element
{
    //Override
    public Animating_Button(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, startRect, endRect, fading, moving, scaling, openDelay, closeDelay, animationSpeed, customStyle)
    {
        canBeSelected = true;
    }
    //Override
    public Animating_Button(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect rect, GUIStyle customStyle = null) :
        base(managers, parentElement, scaleFill, anchorPoint, text, rect, customStyle)
    {
        canBeSelected = true;
    }
    public bool Draw()
    {
        if (GetIsDrawing())
        {
            float tempAlpha = GUI.color.a;
            GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, overrideColor.a * currentAlpha * tempAlpha);

            //If we override the skin with a custom style use it
            GUIStyle tempStyle = null;
            if (customStyle == null)
            {
                tempStyle = managers.resourceManager.generalSkin.button;
                if (isSelected)
                {
                    tempStyle = managers.resourceManager.selectedSkin.button;
                }
            }
            else
            {
                tempStyle = customStyle;
                if (isSelected)
                {
                    // The selected skin must hold a style with the same name as the custom style,
                    // or FindStyle gives nothing.
                    tempStyle = managers.resourceManager.selectedSkin.FindStyle(customStyle.name);
                }
            }

            //If the element is enabled play its normal draw function (it can respond to mouse events) else draw the style in the disabled state
            if (GetIsEnabled())
            {
                // activateOnDraw acts as a click from keyboard or code without any mouse input.
                if (GUI.Button(rect, text, tempStyle) || activateOnDraw)
                {
                    // The flag is cleared first so one Activate call gives only one press.
                    activateOnDraw = false;
                    // The colour is put back before the early return, since the reset at the end
                    // is skipped.
                    GUI.color = new Color(1, 1, 1, tempAlpha);
                    managers.audioManager.PlayAudio(AudioManager.Audio.MenuButtonClick, managers.gameObject.transform);
                    return true;
                }
            }
            else
            {
                // A disabled button is drawn as a label in the button style, so it looks alike but
                // takes no clicks.
                GUI.Label(rect, text, tempStyle);
            }
            GUI.color = new Color(1, 1, 1, tempAlpha);
        }
        return false;
    }
}
