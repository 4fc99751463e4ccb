using UnityEngine;
using System.Linq;
using System;

//Base class for elements that are drawn on the screen
//Animating_Label.cs, Animating_Box.cs, Animating_HorizontalSlider.cs, Animating_Button.cs, Animating_TextArea.cs and Animating_ScrollBox.cs inherit from this class
public abstract class Animating_Element : AnimatingGUIElement
{
    //Percentage multipler against the parent element that dictates the size of the element
    protected ScaleFillTypes scaleFill;
    //The element that this element is directly connected to (EG. A button is connected to a window, the button could be attached to a scrollbox element, which is attached to the same window)
    //The reason for this is when we have the element calculate its screen position, we can do it in relation to the parent and just draw relative to the parents position which saves a lot of calculations
    //Allowing us to draw some pretty sizeable menus with large elements counts
    protected AnimatingGUIElement parentElement;
    //The anchor point of the element
    protected AnchorPoints anchorPoint;
    //The text of the element if its required
    protected string text;
    //The rect of the element based against the anchor point
    protected Rect originalRect;
    //The start rect of the element against the anchor point
    protected Rect originalStartRect;
    //The open delay
    protected float openDelay;
    //The close delay
    protected float closeDelay;
    //False if this element is purely cosmetic (eg. Boxs, Labels, and the scroll box bar)
    protected bool canBeSelected;
    //If this element is selected for user control
    protected bool isSelected;
    //If this element will be activated at the next draw event (currently only buttons are draw events)
    protected bool activateOnDraw;
    //True if this element can be controlled with left and right buttons (horizontal slider)
    protected bool hasLeftRight;
    //If we require the element to be left or right we set either left(-1) or right(1) and the element adjusts accordingly (mostly used for sliders)
    protected float leftRightDirection;
    //If we have a temporary overridding color
    protected Color overrideColor;

    public Animating_Element(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect startRect, Rect endRect, bool fading, bool moving, bool scaling, float openDelay, float closeDelay, float animationSpeed, GUIStyle _customStyle)
    {
        this.managers = managers;
        this.parentElement = parentElement;
        this.anchorPoint = anchorPoint;
        this.scaleFill = scaleFill;
        this.text = text;
        originalRect = endRect;
        originalStartRect = startRect;
        ResetRect();
        this.fading = fading;
        this.moving = moving;
        this.scaling = scaling;
        this.openDelay = openDelay;
        this.closeDelay = closeDelay;
        this.animationSpeed = animationSpeed;
        customStyle = _customStyle;
        isSelected = false;
        activateOnDraw = false;
        hasLeftRight = false;
        leftRightDirection = 0f;
        overrideColor = Color.white;
    }
    //Override, if no animation states are required
    public Animating_Element(Managers managers, AnimatingGUIElement parentElement, ScaleFillTypes scaleFill, AnchorPoints anchorPoint, string text, Rect rect, GUIStyle _customStyle)
    {
        this.managers = managers;
        this.parentElement = parentElement;
        this.anchorPoint = anchorPoint;
        this.scaleFill = scaleFill;
        this.text = text;
        originalRect = rect;
        ResetRect();
        openDelay = 0;
        closeDelay = 0;
        customStyle = _customStyle;
        isSelected = false;
        activateOnDraw = false;
        hasLeftRight = false;
        leftRightDirection = 0f;
        overrideColor = Color.white;
    }

    //Forces the rect to a new value against the anchor point
    public void ForceSetRect(Rect newRect)
    {
        originalRect = newRect;
        ResetRect();
    }
    public void SetOverrideColor(Color overrideColor)
    {
        this.overrideColor = overrideColor;
    }
    //Activates the element on the next draw event (currently only for buttons)
    public void Activate()
    {
        activateOnDraw = true;
    }
    //Setters and Getters
    public void SetLeftRightDirection(float direction)
    {
        leftRightDirection = direction;
    }
    public bool GetCanBeSelected()
    {
        return canBeSelected;
    }
    public bool GetHasLeftRight()
    {
        return hasLeftRight;
    }
    public bool GetIsSelected()
    {
        return isSelected;
    }

    //Used when the user hovers over the element and it becomes selected
    //EG. Scrolls a scrollview when its selected
    public void SelectElement(bool isSelected, bool isMouseSelection)
    {
        this.isSelected = isSelected;
        if (this.isSelected)
        {
            // Only keyboard selection scrolls the parent; mouse selection already points at a
            // visible element.
            if (GetParentElement() != null && GetParentElement().GetType() == typeof(Animating_ScrollBox) && !isMouseSelection)
            {
                Animating_ScrollBox scrollBox = GetParentElement() as Animating_ScrollBox;
                // A 30 pixel margin is kept: a child at y 100 scrolls the box to 70 if it sits
                // above the view.
                if (rect.y - 30 < scrollBox.scrollPosition.y)
                {
                    scrollBox.scrollPosition.y = rect.y - 30;
                }
                else if (rect.y + rect.height + 30 > scrollBox.GetRect().height + scrollBox.scrollPosition.y)
                {
                    // For a child at y 500, height 40, in a box 300 high, the scroll goes to
                    // 500+40+30-300 = 270.
                    scrollBox.scrollPosition.y = rect.y + rect.height + 30 - scrollBox.GetRect().height;
                }
            }
            if (managers.guiManager.selectedElement != null && managers.guiManager.selectedElement != this)
            {
                // Only one element is selected at a time; the old one is cleared before this one
                // is stored.
                managers.guiManager.selectedElement.SelectElement(false, isMouseSelection);
            }
            managers.guiManager.selectedElement = this;
        }
    }
    public AnimatingGUIElement GetParentElement()
    {
        return parentElement;
    }
    //Sets any animations the element will be using with a more direct constructor
    public void SetAnimating(bool fade, bool move, bool scale)
    {
        fading = fade;
        moving = move;
        scaling = scale;
    }
    //Calculates the offset based on the parent element and its scale/anchor point
    protected void CalculateOffset()
    {
        Rect parentRect;
        if (parentElement != null)
        {
            parentRect = parentElement.GetRect();
        }
        else
        {
            // Elements with no parent are placed against the whole screen.
            parentRect = new Rect(0, 0, Screen.width, Screen.height);
        }

        //Calculate the size of the element first
        switch (scaleFill)
        {
            // Only the end size depends on the fill type; startRect always keeps its own size.
            case ScaleFillTypes.NONE:
                endRect.width = originalRect.width;
                endRect.height = originalRect.height;
                break;
            case ScaleFillTypes.FILL:
                endRect.width = parentRect.width;
                endRect.height = parentRect.height;
                break;
            case ScaleFillTypes.HORIZONTAL:
                endRect.width = parentRect.width;
                endRect.height = originalRect.height;
                break;
            case ScaleFillTypes.VERTICAL:
                endRect.width = originalRect.width;
                endRect.height = parentRect.height;
                break;
        }
        switch (anchorPoint)
        {
            case AnchorPoints.TOP_LEFT:
                endRect = new Rect(originalRect.x, originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(originalStartRect.x, originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.TOP_RIGHT:
                // For right and bottom anchors the offsets are added to the parent size, so they
                // are usually negative: x -120 in a 800 wide parent gives 680.
                endRect = new Rect(parentRect.width + originalRect.x, originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(parentRect.width + originalStartRect.x, originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.CENTRE:
                endRect = new Rect(parentRect.width / 2 + originalRect.x, parentRect.height / 2 + originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(parentRect.width / 2 + originalStartRect.x, parentRect.height / 2 + originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.BOTTOM_LEFT:
                endRect = new Rect(originalRect.x, parentRect.height + originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(originalStartRect.x, parentRect.height + originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.BOTTOM_RIGHT:
                endRect = new Rect(parentRect.width + originalRect.x, parentRect.height + originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(parentRect.width + originalStartRect.x, parentRect.height + originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.CENTRE_LEFT:
                endRect = new Rect(originalRect.x, parentRect.height / 2 + originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(originalStartRect.x, parentRect.height / 2 + originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.CENTRE_RIGHT:
                endRect = new Rect(parentRect.width + originalRect.x, parentRect.height / 2 + originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(parentRect.width + originalStartRect.x, parentRect.height / 2 + originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.CENTRE_TOP:
                endRect = new Rect(parentRect.width / 2 + originalRect.x, originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(parentRect.width / 2 + originalStartRect.x, originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
            case AnchorPoints.CENTRE_BOTTOM:
                endRect = new Rect(parentRect.width / 2 + originalRect.x, parentRect.height + originalRect.y, endRect.width, endRect.height);
                startRect = new Rect(parentRect.width / 2 + originalStartRect.x, parentRect.height + originalStartRect.y, originalStartRect.width, originalStartRect.height);
                break;
        }
    }
    //Update function for the element (mostly calling AnimatingGUIElement.Update())
    public override void Update()
    {
        // Hidden elements do no hover checks or layout work.
        if (GetIsDrawing())
        {
            CheckForMouseHover();
            CalculateOffset();
            base.Update();
        }
    }

    //Calculates the screen position based on parent elements
    private Vector2 GetRectScreenPosition(Vector2 currentRectPosition, Animating_Element currentElement)
    {
        // Positions are summed up the parent chain until a window is reached; an element with no
        // parent is placed against the whole screen.
        if (currentElement.GetParentElement() == null)
        {
            return currentRectPosition;
        }
        if (currentElement.GetParentElement().GetType().IsSubclassOf(typeof(Animating_Window)))
        {
            return new Vector2(currentElement.GetParentElement().GetRect().x + currentRectPosition.x, currentElement.GetParentElement().GetRect().y + currentRectPosition.y);
        }
        else if (currentElement.GetParentElement().GetType().IsSubclassOf(typeof(Animating_Element)))
        {
            if (currentElement.GetParentElement().GetType() == typeof(Animating_ScrollBox))
            {
                Animating_ScrollBox scrollBox = (currentElement.GetParentElement() as Animating_ScrollBox);
                // A scroll box adds its own position and subtracts the scroll, so hover tests use
                // the on-screen place.
                return GetRectScreenPosition(new Vector2(scrollBox.GetRect().x + currentRectPosition.x - scrollBox.scrollPosition.x, scrollBox.GetRect().y + currentRectPosition.y - scrollBox.scrollPosition.y), currentElement.GetParentElement() as Animating_Element);
            }
            else
            {
                return GetRectScreenPosition(new Vector2(currentElement.GetParentElement().GetRect().x + currentRectPosition.x, currentElement.GetParentElement().GetRect().y + currentRectPosition.y), currentElement.GetParentElement() as Animating_Element);
            }
        }
        // A chain that ends in neither a window nor an element is taken as sitting at the screen
        // origin.
        return Vector2.zero;
    }
    //Checks if the mouse has hovered over the element and changed selection as required
    private void CheckForMouseHover()
    {
        // The mouse only changes the selection when it has moved, so it does not fight keyboard
        // navigation.
        if (managers.guiManager.useMenuControls && managers.guiManager.mouseMoved && canBeSelected && isEnabled)
        {
            Vector2 screenPosition = GetRectScreenPosition(new Vector2(rect.x, rect.y), this);
            Rect tempRect = new Rect(screenPosition.x, screenPosition.y, rect.width, rect.height);
            if (tempRect.Contains(managers.guiManager.GUIMousePosition) &&
                canBeSelected && !isSelected && isEnabled)
            {
                SelectElement(true, true);
            }
        }
    }
    //Resets the rect to the original value
    public override void ResetRect()
    {
        CalculateOffset();
        rect = endRect;
    }
    //Opens the element (and resets the rect too)
    //Hides AnimatingGUIElement.Open
    public void Open(bool overrideDelay)
    {
        // A delay of zero or less, or overrideDelay, opens at once.
        if (openDelay > 0 && !overrideDelay)
        {
            OpenWithDelay(openDelay);
        }
        else
        {
            base.Open(overrideDelay);
        }
    }
    //Updates animations
    //Overrides AnimatingGUIElement
    protected override void UpdateAnimations()
    {
        // The layout is worked out again before each step, so the targets follow a parent that
        // moves or resizes.
        CalculateOffset();
        base.UpdateAnimations();
    }
    //Coroutine enumerators called in AnimatingGUIElement
    protected override void StartOpenDelayEnumerator(float delaySeconds)
    {
        managers.coroutineManager.StartCoroutine(managers.coroutineManager.OpenWithDelayEnumerator(this, delaySeconds));
    }
    //Coroutine enumerators called in AnimatingGUIElement
    protected override void StartCloseDelayEnumerator(float delaySeconds)
    {
        managers.coroutineManager.StartCoroutine(managers.coroutineManager.CloseWithDelayEnumerator(this, delaySeconds));
    }
    //Closes the element
    //Hides AnimatingGUIElement.Close
    public void Close(bool overrideDelay)
    {
        if (closeDelay > 0 && !overrideDelay)
        {
            CloseWithDelay(closeDelay);
        }
        else
        {
            // Focus goes to another element before this one closes, so selection is not left on a
            // closing element.
            if (isSelected)
            {
                managers.guiManager.SelectNext();
            }
            base.Close(overrideDelay);
        }
    }
    //Forces an element to close
    public override void ForceClosed()
    {
        if (isSelected)
        {
            SelectElement(false, false);
        }
        base.ForceClosed();
    }
}
