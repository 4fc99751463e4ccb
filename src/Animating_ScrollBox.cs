using UnityEngine;

//An animating scrollbox is a draw element that draws an area (with defined child elements) that is scollable via mouse wheel
public class Animating_ScrollBox : Animating_Element
{
    //Current position of the mouse wheel
    public Vector2 scrollPosition;
    //The current y position of the next child element to be added to the scrollbox
    private float currentY;
    //Override
    public Animating_ScrollBox(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, startRect, endRect, fading, moving, scaling, openDelay, closeDelay, animationSpeed, customStyle)
    {
        canBeSelected = false;
        // scrollPosition is public and is changed from outside by keyboard selection of children.
        scrollPosition = Vector2.zero;
        currentY = 0;
    }
    //Override
    public Animating_ScrollBox(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect rect, GUIStyle customStyle) :
        base(managers, parentElement, scaleFill, anchorPoint, text, rect, customStyle)
    {
        canBeSelected = false;
        scrollPosition = Vector2.zero;
        currentY = 0;
    }

    /// <summary>
    /// currentY is only stored here; children are placed by whoever sets and reads it.
    /// </summary>
    public void SetCurrentY(float currentY)
    {
        this.currentY = currentY;
    }

    public float GetCurrentY()
    {
        return currentY;
    }
    /// <summary>
    /// Returns the new value 0, so a layout pass can restart and read the start row in one call.
    /// </summary>
    public float ResetCurrentY()
    {
        currentY = 0;
        return currentY;
    }
}
