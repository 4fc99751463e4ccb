using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A platform, when pressed, can activate a moving platform or some other animation
/// </summary>
public class PressurePlate : MonoBehaviour {

	public Managers managers;
	public ObjectType buttonType;
	bool unlocked = false;
	public List<Animation> animateObjects;
	public List<MovingPlatform> movingPlatforms;
	public List<GameObject> staticPlatforms;
	bool active = false;

	private void Start () {
		managers = (Managers)FindObjectOfType(typeof(Managers));
	}

	private void Update () {
	}

	/// <summary>
	/// Watches the collider to trigger an animation if a compatible InteractiveObject has been placed in
	/// </summary>
	/// <param name="collision">The collision with the object that has entered the platform</param>
	void OnCollisionEnter (Collision collision) {
		// The hit collider's parent must be an InteractiveObject of the matching type with no
		// parent of its own. Any held object is parented to a snap point, so only dropped or
		// thrown objects count. A parented collider that lacks an InteractiveObject is ignored.
		if(collision.collider.transform.parent && collision.collider.transform.parent.GetComponent<InteractiveObject>() && collision.collider.transform.parent.GetComponent<InteractiveObject>().objectType == buttonType && !collision.collider.transform.parent.parent && !active) {
			managers.audioManager.PlayAudio(AudioManager.Audio.Button, transform);
			GetComponent<Animation>().Play("Down");
			// active latches, so the plate fires only once and never resets.
			active = true;
			foreach(Animation animation in animateObjects) {
				animation.Play();
			}

			foreach(MovingPlatform platform in movingPlatforms) {
				platform.Activate();
			}
			foreach(GameObject platform in staticPlatforms) {
				platform.SetActive(true);
			}
		}
	}
}
