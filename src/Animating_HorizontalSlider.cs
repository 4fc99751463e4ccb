using UnityEngine;

//An animating horizontal slider is a draw element that can be interacted with (Uses Unity GUI Horizontal slider)
public class Animating_HorizontalSlider : Animating_Element
{
    //The left-most value for the slider
    private float leftValue;
    //The right-most value for the slider
    private float rightValue;
    //The start value for the slider
    private float startValue;
    //The style for the slider "Thumb" ie. Slider Cursor
    private GUIStyle customStyleThumb;

    //Override
    public Animating_HorizontalSlider(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, float rightValue, float leftValue, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle customStyle, GUIStyle customStyleThumb) :
        base(managers, parentElement, scaleFill, anchorPoint, string.Empty, startRect, endRect, fading, moving, scaling, openDelay, closeDelay, animationSpeed, customStyle)
    {
        this.leftValue = leftValue;
        this.rightValue = rightValue;
        this.customStyleThumb = customStyleThumb;
        canBeSelected = true;
        hasLeftRight = true;
    }
    //Override
    public Animating_HorizontalSlider(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, float rightValue, float leftValue, Rect rect, GUIStyle customStyle, GUIStyle customStyleThumb) :
        base(managers, parentElement, scaleFill, anchorPoint, string.Empty, rect, customStyle)
    {
        this.leftValue = leftValue;
        this.rightValue = rightValue;
        this.customStyleThumb = customStyleThumb;
        canBeSelected = true;
        hasLeftRight = true;
    }
    public float Draw(float sliderValue)
    {
        if (GetIsDrawing())
        {
            float tempAlpha = GUI.color.a;
            GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, overrideColor.a * currentAlpha * tempAlpha);
            //The slider value can be influenced by button demands from the user
            if (leftRightDirection != 0f)
            {
                // Holding left or right moves the value at one unit per second times the
                // direction, clamped to the range.
                sliderValue += leftRightDirection * managers.guiManager.guiDeltaTime;
                // The clamp takes leftValue as the minimum, so leftValue must be below rightValue.
                if (sliderValue < leftValue)
                {
                    sliderValue = leftValue;
                }
                else if (sliderValue > rightValue)
                {
                    sliderValue = rightValue;
                }
                // The direction is cleared after use, so it has to be set again every frame to
                // keep moving.
                leftRightDirection = 0f;
            }

            //Check if overriding the style first
            GUIStyle tempStyle = null;
            GUIStyle tempThumbStyle = null;
            if (customStyle == null)
            {
                tempStyle = managers.resourceManager.generalSkin.horizontalSlider;
                tempThumbStyle = managers.resourceManager.generalSkin.horizontalSliderThumb;
                if (isSelected)
                {
                    tempStyle = managers.resourceManager.selectedSkin.horizontalSlider;
                    tempThumbStyle = managers.resourceManager.selectedSkin.horizontalSliderThumb;
                }
            }
            else
            {
                tempStyle = customStyle;
                tempThumbStyle = customStyleThumb;
                if (isSelected)
                {
                    tempStyle = managers.resourceManager.selectedSkin.FindStyle(customStyle.name);
                    // In the custom style case both styles need selected-skin versions with the
                    // same names.
                    tempThumbStyle = managers.resourceManager.selectedSkin.FindStyle(customStyleThumb.name);
                }
            }


            //If the element is enabled play its normal draw function (it can respond to mouse movement) else draw the style in the disabled state using custom functions
            if (GetIsEnabled())
            {
                float newValue = GUI.HorizontalSlider(rect, sliderValue, leftValue, rightValue, tempStyle, tempThumbStyle);
                // The colour is put back before the early return.
                GUI.color = new Color(1, 1, 1, tempAlpha);
                return newValue;
            }
            else
            {
                // Drawing with GUI.enabled off shows the disabled look and ignores input, and the
                // value is not changed.
                GUI.enabled = false;
                GUI.HorizontalSlider(rect, sliderValue, leftValue, rightValue, tempStyle, tempThumbStyle);
                GUI.enabled = true;
            }
            GUI.color = new Color(1, 1, 1, tempAlpha);
        }
        return sliderValue;
    }
}
