using UnityEngine;

/// <summary>
/// An Animating_Element that draws a single texture
/// </summary>
public class Animating_Texture : Animating_Element {

	//The Texture that this element displays
    Texture texture;

	/// <summary>
	/// Constructor with all possible variables given
	/// </summary>
	/// <param name="managers">The Managers object</param>
	/// <param name="parentElement">The AnimatingGUIElement that this element is contained in, if any</param>
	/// <param name="scaleFill">What percentage of the available screen this element should fill</param>
	/// <param name="anchorPoint">Where in the screen this element should be drawn from</param>
	/// <param name="texture">The Texture that should be displayed</param>
	/// <param name="startRect">The position and size this element should be when closed or closing</param>
	/// <param name="endRect">The position and size this element should be when open or opening</param>
	/// <param name="fading">Whether or not the element should fade in and out</param>
	/// <param name="moving">Whether or not the element should move in and out</param>
	/// <param name="scaling">Whether or not the element should scale in and out</param>
	/// <param name="openDelay">How long this element should wait after commanded to open before beginning the animation</param>
	/// <param name="closeDelay">How long this element should wait after commanded to close before beginning the animation</param>
	/// <param name="animationSpeed">How fast the animation should go (lower speeds take longer)</param>
	public Animating_Texture(Managers managers,
								AnimatingGUIElement parentElement, 
								ScaleFillTypes scaleFill,
								AnchorPoints anchorPoint, 
								Texture texture, 
								Rect startRect, 
								Rect endRect,
								bool fading, 
								bool moving, 
								bool scaling, 
								float openDelay,
								float closeDelay, 
								float animationSpeed) : base(managers,
																parentElement,
																scaleFill,
																anchorPoint,
																string.Empty, 
																startRect,
																endRect, 
																fading, 
																moving, 
																scaling, 
																openDelay,
																closeDelay, 
																animationSpeed,
																null) {
		// Textures carry no text or style, so the base class gets an empty string and a null
		// style. The texture is stored here instead.
		this.texture = texture;
		// Plain textures are never selectable.
		canBeSelected = false;
	}

	/// <summary>
	/// Constructor with only the parameters needed for an element that never animates
	/// </summary>
	/// <param name="managers">The Managers object</param>
	/// <param name="parentElement">The AnimatingGUIElement that this element is contained in, if any</param>
	/// <param name="scaleFill">What percentage of the available screen this element should fill</param>
	/// <param name="anchorPoint">Where in the screen this element should be drawn from</param>
	/// <param name="texture">The Texture that should be displayed</param>
	/// <param name="rect">The position and size this element should be when open or opening</param>
	public Animating_Texture(	Managers managers, 
								AnimatingGUIElement parentElement, 
								ScaleFillTypes scaleFill, 
								AnchorPoints anchorPoint, 
								Texture texture, 
								Rect rect) : base(	managers,
													parentElement,
													scaleFill,
													anchorPoint,
													string.Empty,
													rect,
													null) {
		// Same as the animating constructor: the texture is held here because the base class does
		// not keep it.
		this.texture = texture;
		canBeSelected = false;
	}

	/// <summary>
	/// Sets the Texture
	/// </summary>
	/// <param name="texture">The new Texture to use</param>
	public void SetTexture(Texture texture) {
		// Swapping the texture takes effect on the next Draw. Passing null leaves nothing for
		// GUI.DrawTexture to draw.
		this.texture = texture;
	}

	/// <summary>
	/// Gets the current Texture
	/// </summary>
	/// <returns>The current texture</returns>
	public Texture GetTexture() {
		return texture;
	}

	/// <summary>
	/// Draws the Texture
	/// </summary>
	public void Draw() {
		// The outer GUI alpha is multiplied in so the texture fades along with whatever window
		// contains it.
		float oldAlpha = GUI.color.a;
		GUI.color = new Color(overrideColor.r, overrideColor.g, overrideColor.b, (overrideColor.a * currentAlpha) * oldAlpha);

		if(GetIsDrawing()) {
			GUI.DrawTexture(rect, texture);
		}
		// GUI.color is restored even when the element is not drawing, because it was already
		// changed above.
		GUI.color = new Color(1, 1, 1, oldAlpha);
	}
}
