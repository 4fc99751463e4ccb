using UnityEngine;

/// <summary>
/// An Animating_Element that is a button with two states, toggled and not toggled
/// </summary>
public class Animating_Toggle : Animating_Element {

	/// <summary>
	/// Constructor with all possible variables given
	/// </summary>
	/// <param name="managers">The Managers object</param>
	/// <param name="parentElement">The AnimatingGUIElement that this element is contained in, if any</param>
	/// <param name="scaleFill">What percentage of the available screen this element should fill</param>
	/// <param name="anchorPoint">Where in the screen this element should be drawn from</param>
	/// <param name="text">The text to be displayed</param>
	/// <param name="startRect">The position and size this element should be when closed or closing</param>
	/// <param name="endRect">The position and size this element should be when open or opening</param>
	/// <param name="fading">Whether or not the element should fade in and out</param>
	/// <param name="moving">Whether or not the element should move in and out</param>
	/// <param name="scaling">Whether or not the element should scale in and out</param>
	/// <param name="openDelay">How long this element should wait after commanded to open before beginning the animation</param>
	/// <param name="closeDelay">How long this element should wait after commanded to close before beginning the animation</param>
	/// <param name="animationSpeed">How fast the animation should go (lower speeds take longer)</param>
	/// <param name="customStyle">The GUIStyle this element should display with</param>
	public Animating_Toggle(Managers managers, 
								AnimatingGUIElement parentElement, 
								ScaleFillTypes scaleFill, AnchorPoints anchorPoint, 
								string text, 
								Rect startRect, 
								Rect endRect, 
								bool fading,
								bool moving, 
								bool scaling, 
								float openDelay,
								float closeDelay, 
								float animationSpeed, 
								GUIStyle customStyle) : base(	managers, 
																parentElement, 
																scaleFill, 
																anchorPoint, 
																text,  
																startRect, 
																endRect, 
																fading, 
																moving, 
																scaling, 
																openDelay,
																closeDelay, 
																animationSpeed, 
																customStyle) {
		// Toggles can be selected, so the GUI manager's navigation can land on them.
		canBeSelected = true;
	}

	/// <summary>
	/// Constructor with only the parameters needed for an element that never animates
	/// </summary>
	/// <param name="managers">The Managers object</param>
	/// <param name="parentElement">The AnimatingGUIElement that this element is contained in, if any</param>
	/// <param name="scaleFill">What percentage of the available screen this element should fill</param>
	/// <param name="anchorPoint">Where in the screen this element should be drawn from</param>
	/// <param name="text">The text to be displayed</param>
	/// <param name="rect">The position and size this element should be when open or opening</param>
	/// <param name="customStyle">The GUIStyle this element should display with</param>
	public Animating_Toggle(	Managers managers, 
							AnimatingGUIElement parentElement, 
							ScaleFillTypes scaleFill, 
							AnchorPoints anchorPoint, 
							string text,
							Rect rect, 
							GUIStyle customStyle) : base(managers, 
															parentElement, 
															scaleFill, 
															anchorPoint, 
															text, 
															rect,
															customStyle){
		canBeSelected = true;
	}

	/// <summary>
	/// Draws the toggle and returns the new toggle state
	/// </summary>
	/// <param name="currentToggle">The current state of the toggle</param>
	/// <returns>The new state of the toggle</returns>
	public bool Draw(bool currentToggle) {
		// Unlike the text field, colour changes and styling happen only while drawing. When the
		// toggle is hidden, the current value comes back untouched.
		if(GetIsDrawing()) {

			float oldAlpha = GUI.color.a;
			GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, (overrideColor.a * currentAlpha) * oldAlpha);

			GUIStyle currentStyle = null;
			// With no custom style, the general and selected skins' default toggle styles are
			// used. With a custom style, the selected skin must contain a style with the same
			// name, or FindStyle returns null.
			if(customStyle == null) {
				currentStyle = managers.resourceManager.generalSkin.toggle;
				if(isSelected) {
					currentStyle = managers.resourceManager.selectedSkin.toggle;
				}
			} else {
				currentStyle = customStyle;
				if(isSelected) {
					currentStyle = managers.resourceManager.selectedSkin.FindStyle(customStyle.name);
				}
			}

			if(GetIsEnabled()) {
				bool oldToggle = currentToggle;
				currentToggle = GUI.Toggle(rect, currentToggle, text, currentStyle);

				// activateOnDraw lets non-mouse input flip the toggle. It only fires when
				// GUI.Toggle itself left the value unchanged, so one frame never flips it twice.
				// The flag clears after one use.
				if((oldToggle == currentToggle) && (activateOnDraw)) {
					activateOnDraw = false;
					currentToggle = !currentToggle;
				}

				// The click sound plays for either source of change, mouse or activateOnDraw, but
				// not when the value stayed the same.
				if(oldToggle != currentToggle) {
					managers.audioManager.PlayAudio(AudioManager.Audio.MenuButtonClick, managers.transform);
				}
			} else {
				// A disabled toggle shows only its text in the toggle style and cannot change the
				// value.
				GUI.Label(rect, text, currentStyle);
			}

			GUI.color = new Color(1, 1, 1, oldAlpha);
		}
		return currentToggle;
	}
}
