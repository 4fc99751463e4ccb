using UnityEngine;

/// <summary>
/// An Animating_Element that can display text in a textfield
/// </summary>
public class Animating_TextField : Animating_Element {

	/// <summary>
	/// Constructor with all parameters given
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
	public Animating_TextField(	Managers managers, 
									AnimatingGUIElement parentElement, 
									ScaleFillTypes scaleFill, 
									AnchorPoints anchorPoint, 
									string text, 
									Rect startRect, 
									Rect endRect, 
									bool fading, 
									bool moving, 
									bool scaling, 
									float openDelay,
									float closeDelay, 
									float animationSpeed, 
									GUIStyle customStyle) : base(managers, 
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
		// Text fields never take part in keyboard or controller selection, so navigation skips
		// over them.
		canBeSelected = false;
	}

	/// <summary>
	/// Constructor with only the rect and custom style passed In.  This element will never animate
	/// </summary>
	/// <param name="managers">The Managers object</param>
	/// <param name="parentElement">The AnimatingGUIElement that this element is contained in, if any</param>
	/// <param name="scaleFill">What percentage of the available screen this element should fill</param>
	/// <param name="anchorPoint">Where in the screen this element should be drawn from</param>
	/// <param name="text">The text to be displayed</param>
	/// <param name="rect">The position and size this element should be when open or opening</param>
	/// <param name="customStyle">The GUIStyle this element should display with</param>
	public Animating_TextField(	Managers managers, 
								AnimatingGUIElement parentElement, 
								ScaleFillTypes scaleFill, 
								AnchorPoints anchorPoint, 
								string text, 
								Rect rect,
								GUIStyle customStyle) : base(managers,
																parentElement, 
																scaleFill, anchorPoint, 
																text, 
																rect,
																customStyle) {
		canBeSelected = false;
	}

	/// <summary>
	/// Draws the TextField
	/// </summary>
	/// <param name="inputString">The text to modify or edit</param>
	/// <returns>The modified or edited text</returns>
	public string Draw(string inputString) {
		// The alpha already in GUI.color is kept so that a fading parent window still dims this
		// field. For example, a parent alpha of 0.5 and a currentAlpha of 0.4 draw the field at
		// 0.2 times the override alpha.
		float oldAlpha = GUI.color.a;
		GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, (overrideColor.a * currentAlpha) * oldAlpha);
		
		// The input is returned unchanged whenever nothing is drawn, so callers can always assign
		// the result back to their string.
		string toReturn = inputString;
		if(GetIsDrawing()) {
			// A disabled field is still drawn, but as a label styled like a text field, so it
			// looks the same and cannot be edited.
			if(GetIsEnabled()) {
				if (customStyle == null) {
					toReturn = GUI.TextField(rect, toReturn);
				} else {
					toReturn = GUI.TextField(rect, toReturn, customStyle);
				}
			} else {
				if(customStyle == null) {
					GUI.Label(rect, toReturn, GUI.skin.textField);
				} else {
					GUI.Label(rect, toReturn, customStyle);
				}
			}
		}
		// The colour is reset to white while the outer alpha is kept, so later GUI calls in the
		// same pass are not tinted by overrideColor.
		GUI.color = new Color(1, 1, 1, oldAlpha);
		return toReturn;
	}
}
