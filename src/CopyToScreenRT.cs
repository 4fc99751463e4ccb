/*
 * Copies a camera's image into a screen render texture when deferred lighting is used. OnPreRender
 * stores whichever render texture is active just before rendering, and OnRenderImage copies into
 * it when the formats match.
 */
using UnityEngine;

//Small script for copying camera outputs to a RenderTexture on screen
[ExecuteInEditMode]
public class CopyToScreenRT : MonoBehaviour 
{
	private RenderTexture activeRT;
	
	void OnPreRender()
	{
		if(camera.actualRenderingPath == RenderingPath.DeferredLighting)
			activeRT = RenderTexture.active;
		else
			activeRT = null;
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
	    if(camera.actualRenderingPath == RenderingPath.DeferredLighting && activeRT) 
		{
			if(src.format == activeRT.format)
				Graphics.Blit(src, activeRT);
			else
				Debug.LogWarning("Cant resolve texture, because of different formats!");
	    }
	
	    // The image always reaches dest, whether or not the copy above ran.
	    Graphics.Blit(src, dest);
	}
}
