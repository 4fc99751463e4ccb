using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Represents a platform that may activate a switch or be part of a larger object.  Only activated by specific objects.
/// </summary>
public class Keyhole : MonoBehaviour {
	/// <summary>
	/// This is the type of the keyhole that is part of the overall platform object
	/// </summary>
	public ObjectType keyholeShape;
	/// <summary>
	/// Determines whether or not this Keyhole has been activated by a compatible InteractiveObject
	/// </summary>
	bool unlocked = false;
	/// <summary>
	/// The animations played when this Keyhole is unlocked
	/// </summary>
	public List<Animation> animateObjects;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unlocks this Keyhole, triggering an event if a compatible InteractiveObject has been placed in it
	/// </summary>
	/// <param name="other">The collider entering this Keyhole</param>
	void OnTriggerEnter (Collider other) {
		// Only the parent's objectType is checked, so a held object fits as well. A parented
		// collider with no InteractiveObject is ignored. Once unlocked, the animations do not
		// replay.
		if(other.transform.parent && other.transform.parent.GetComponent<InteractiveObject>() && other.transform.parent.GetComponent<InteractiveObject>().objectType == keyholeShape && !unlocked) {
			Debug.LogWarning("IT FITS");
			unlocked = true;
			foreach(Animation animation in animateObjects) {
				animation.Play();
			}
		}
	}
}
