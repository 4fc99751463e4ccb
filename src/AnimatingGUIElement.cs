using UnityEngine;

/*
AnimatingGUIElement
Base class for GUI elements, handles the Animation states and checking if the element is to be drawn
*/
public abstract class AnimatingGUIElement
{
    //The manager set from the Animatingmanager when the element is created
    public Managers managers;
    //True when the element is active being drawn (if its magically turned on, it wont be true)
    private bool isDrawing;
    //True when the user can interact with the element
    protected bool isEnabled;
    //The current position of the element
    protected Rect rect;
    //The animation start position
    protected Rect startRect;
    //The animation end position
    protected Rect endRect;

    /// <summary>
    /// When null, the draw methods use the default skin.
    /// </summary>
    protected GUIStyle customStyle;

    //True when the animation state uses fading
    protected bool fading;
    //True when the animation state uses movement
    protected bool moving;
    //True when the animation state uses scaling
    protected bool scaling;
    //The direction of the animation (either towards the end rect or towards the start rect)
    protected int animationDirection;
    //Speed of the animation
    protected float animationSpeed = 1;
    /*   0 - Not doing any animation
         1 - Towards end Rect
        -1 - Towards start Rect
    */
    //Tells us if a element is waiting on a delay to do an animation.
    /*      0 - Not waiting
            1 - Waiting on open delay
            -1 - Waiting on close delay
    */
    private int waitingOnDelay;
    //Tells us if the animation has finished the fade
    private bool fadeComplete = true;
    //Tells us if the animation has finished the move
    private bool moveComplete = true;
    //Tells us if the animation has finished the scale
    private bool scaleComplete = true;
    //The current alpha (For fading)
    protected float currentAlpha = 1;

    public enum AnimationStages
    {
        OFF,
        OPENING,
        ON,
        CLOSING
    }

    private AnimationStages animationStage = AnimationStages.OFF;

    //Tells us if the element has entirely closed and is no longer drawing
    protected virtual void FinishClosing()
    {
        isDrawing = false;
        animationStage = AnimationStages.OFF;
    }

    //Closes the element instantly (with no animation)
    public virtual void ForceClosed()
    {
        // Alpha 0 makes sure a later non-fading Open starts from Open's own alpha reset, not a
        // leftover value.
        currentAlpha = 0;
        animationDirection = 0;
        fadeComplete = true;
        moveComplete = true;
        scaleComplete = true;
        waitingOnDelay = 0;
        FinishClosing();
    }

    //Sets the element to the start rect of the animation
    protected void SetAnimationsToStart()
    {
        // Elements with no fade, move or scale keep their stage as it is and show at full position
        // and size at once.
        if (IsAnimatingElement())
        {
            animationStage = AnimationStages.OPENING;
            if (fading)
            {
                currentAlpha = 0;
                fadeComplete = false;
            }
            if (moving)
            {
                // Only the position is reset here, so a scaling element still starts from
                // startRect size below.
                rect = new Rect(startRect.x, startRect.y, rect.width, rect.height);
                moveComplete = false;
            }
            if (scaling)
            {
                rect = new Rect(rect.x, rect.y, startRect.width, startRect.height);
                scaleComplete = false;
            }
        }
    }
    //Sets the element to the end rect of the animation
    protected void SetAnimationsToEnd()
    {
        if (IsAnimatingElement())
        {
            // The start rect is not applied; closing runs from the current rect back toward
            // startRect.
            animationStage = AnimationStages.CLOSING;
            if (fading)
            {
                fadeComplete = false;
            }
            if (moving)
            {
                moveComplete = false;
            }
            if (scaling)
            {
                scaleComplete = false;
            }
        }
        // Input is blocked from the moment closing starts, before any animation has run.
        isEnabled = false;
    }

    //Returns true if one of the animation states is being used
    public bool IsAnimatingElement()
    {
        return fading || moving || scaling;
    }

    //What animation stage we are currently on (Opening, On, Closing, Off)
    public AnimationStages GetAnimationStage()
    {
        return animationStage;
    }

    //Is the current element waiting on an animation delay
    public int IsWaitingOnDelay()
    {
        return waitingOnDelay;
    }

    //The update function, calls animation updates
    public virtual void Update()
    {
        UpdateAnimations();
    }

    //Updates the animation progress (moving towards the target)
    protected virtual void UpdateAnimations()
    {
        if (IsAnimatingElement() && animationDirection != 0)
        {
            if (fading && !fadeComplete)
            {
                if (animationDirection == 1)
                {
                    // Each frame moves the alpha a fixed fraction of the remaining gap, so it
                    // eases out and never reaches 1 by itself; the 0.01 snap below ends it. With
                    // guiDeltaTime 0.02 and speed 5 the step is 10% of what is left.
                    currentAlpha = Mathf.Lerp(currentAlpha, 1, managers.guiManager.guiDeltaTime * animationSpeed);
                }
                else if (animationDirection == -1)
                {
                    currentAlpha = Mathf.Lerp(currentAlpha, 0, managers.guiManager.guiDeltaTime * animationSpeed);
                }

                // The snap is what ends the fade; remove it and fadeComplete stays false, so the
                // element never reaches ON or OFF.
                if (Mathf.Abs(currentAlpha - 1) <= 0.01f && animationDirection == 1)
                {
                    fadeComplete = true;
                    currentAlpha = 1;
                }
                else if (Mathf.Abs(currentAlpha) <= 0.01f && animationDirection == -1)
                {
                    fadeComplete = true;
                    currentAlpha = 0;
                }
            }
            if (moving && !moveComplete)
            {
                Vector2 moveVector = new Vector2(rect.x, rect.y);
                if (animationDirection == 1)
                {
                    // Only x and y are lerped here; width and height are kept so moving and
                    // scaling can run at the same time without undoing each other.
                    moveVector = Vector2.Lerp(moveVector, new Vector2(endRect.x, endRect.y), managers.guiManager.guiDeltaTime * animationSpeed);
                }
                else if (animationDirection == -1)
                {
                    moveVector = Vector2.Lerp(moveVector, new Vector2(startRect.x, startRect.y), managers.guiManager.guiDeltaTime * animationSpeed);
                }
                rect = new Rect(moveVector.x, moveVector.y, rect.width, rect.height);

                // A one pixel tolerance ends the move, then the position is snapped exactly onto
                // the target rect.
                if (animationDirection == 1 && Vector2.Distance(moveVector, new Vector2(endRect.x, endRect.y)) <= 1)
                {
                    moveComplete = true;
                    rect = new Rect(endRect.x, endRect.y, rect.width, rect.height);
                }
                else if (animationDirection == -1 && Vector2.Distance(moveVector, new Vector2(startRect.x, startRect.y)) <= 1)
                {
                    moveComplete = true;
                    rect = new Rect(startRect.x, startRect.y, rect.width, rect.height);
                }
            }
            if (scaling && !scaleComplete)
            {
                Vector2 scaleVector = new Vector2(rect.width, rect.height);
                if (animationDirection == 1)
                {
                    scaleVector = Vector2.Lerp(scaleVector, new Vector2(endRect.width, endRect.height), managers.guiManager.guiDeltaTime * animationSpeed);
                }
                else if (animationDirection == -1)
                {
                    scaleVector = Vector2.Lerp(scaleVector, new Vector2(startRect.width, startRect.height), managers.guiManager.guiDeltaTime * animationSpeed);
                }
                // Scaling keeps the current x and y, so the element grows from its top-left
                // corner.
                rect = new Rect(rect.x, rect.y, scaleVector.x, scaleVector.y);

                if (animationDirection == 1 && Vector2.Distance(scaleVector, new Vector2(endRect.width, endRect.height)) <= 1)
                {
                    scaleComplete = true;
                    rect = new Rect(rect.x, rect.y, endRect.width, endRect.height);
                }
                else if (animationDirection == -1 && Vector2.Distance(scaleVector, new Vector2(startRect.width, startRect.height)) <= 1)
                {
                    scaleComplete = true;
                    rect = new Rect(rect.x, rect.y, startRect.width, startRect.height);
                }
            }

            // A stage only changes once every enabled animation has finished; a flag that is never
            // turned on is already true.
            if (fadeComplete && moveComplete && scaleComplete)
            {
                if (animationDirection == -1)
                {
                    FinishClosing();
                }
                else
                {
                    isEnabled = true;
                    animationStage = AnimationStages.ON;
                }
                // Setting the direction to zero stops further updates until Open or Close sets it
                // again.
                animationDirection = 0;
            }
        }
        else
        {
            // With no animation running, the rect follows the layout each frame through ResetRect.
            ResetRect();
        }
    }
    
    //Starts a series of coroutines that finishes the opening routine after the delay is over
    public void OpenWithDelay(float delaySeconds)
    {
        // Same set-up as Open, except the direction stays 0 and isDrawing is not set, so nothing
        // draws or moves until the delay coroutine goes on.
        ResetRect();
        currentAlpha = 1;
        SetAnimationsToStart();
        waitingOnDelay = 1;
        StartOpenDelayEnumerator(delaySeconds);
    }
    //Starts a series of coroutines that finishes the closing routine after the delay is over
    public void CloseWithDelay(float delaySeconds)
    {
        // Input is blocked at once, while drawing continues through the close delay.
        SetAnimationsToEnd();
        waitingOnDelay = -1;
        StartCloseDelayEnumerator(delaySeconds);
    }

    protected abstract void StartOpenDelayEnumerator(float delaySeconds);
    protected abstract void StartCloseDelayEnumerator(float delaySeconds);

    //Opens the element without delays
    //Has a seperate override function for Animating_Element.cs s
    public virtual void Open(bool overrideDelay)
    {
        // ResetRect puts rect at the end layout first; SetAnimationsToStart then moves it back to
        // startRect for each animation that is on.
        ResetRect();
        // Alpha is set to 1 first so a non-fading element is fully visible; fading sets it back to
        // 0.
        currentAlpha = 1;
        SetAnimationsToStart();

        if (IsAnimatingElement())
        {
            animationDirection = 1;
        }

        isEnabled = true;
        isDrawing = true;
        waitingOnDelay = 0;
    }
    //Closes the element without delays
    //Has a seperate override function for Animating_Element.cs s
    public virtual void Close(bool overrideDelay)
    {
        // The rect jumps to the end layout before closing, so a close in mid-open starts from the
        // open position.
        ResetRect();
        SetAnimationsToEnd();

        if (IsAnimatingElement())
        {
            animationDirection = -1;
        }
        else
        {
            // An element with no animation stops drawing right away and skips FinishClosing, so
            // its stage is not set to OFF here.
            isDrawing = false;
        }
        waitingOnDelay = 0;
    }

    public abstract void ResetRect();

    //Getters and setters
    public Rect GetRect()
    {
        return rect;
    }
    public bool GetIsDrawing()
    {
        return isDrawing;
    }
    public bool GetIsEnabled()
    {
        return isEnabled;
    }
    public void SetIsEnabled(bool isEnabled)
    {
        this.isEnabled = isEnabled;
    }
    //Getters and setters end
}
