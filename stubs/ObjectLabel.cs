// Replacement for the community script ObjectLabel, written for this stand-in: each frame it puts
// its transform at the viewport point where cameraToUse sees the target. Not the original script.
using UnityEngine;

public class ObjectLabel : MonoBehaviour {
	public Transform target;
	public Camera cameraToUse;

	void Update () {
		if (target && cameraToUse){
			transform.position = cameraToUse.WorldToViewportPoint(target.position);
		}
	}
}
