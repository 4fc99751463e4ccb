/*
 * Moves this platform toward endPosition once Activate is called. Resting objects are made
 * kinematic with no gravity and held at their recorded local positions. When the platform arrives,
 * their physics is restored. Looping platforms then swap their target between the start and the
 * original end and activate again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingPlatform : MonoBehaviour {

	public Managers managers;
	private Vector3 startPosition;
	public Vector3 endPosition;
	private Vector3 originalEndPosition;
	private bool activated;
	public List<GameObject> restingObjects;
	public List<Vector3> restingObjectPositions;
	public bool loop;
	private bool reset;

	void Start(){
		managers = (Managers)FindObjectOfType(typeof(Managers));
		startPosition = transform.localPosition;
		for (int x=0; x<restingObjects.Count; ++x){
			restingObjectPositions.Add (restingObjects[x].transform.localPosition);
			if (restingObjects[x].rigidbody){
				restingObjects[x].rigidbody.useGravity = false;
				restingObjects[x].rigidbody.isKinematic = true;
			}
		}
	}

	public void Activate(){
		activated = true;
	}

	void Update(){
		if (activated){
			if (Vector3.Distance(transform.localPosition,endPosition) > 0.1f){
				if (!managers.audioManager.isPlayingAudio(AudioManager.Audio.StonePlatform,transform)){
					managers.audioManager.PlayAudio(AudioManager.Audio.StonePlatform,transform);
				}
				float lerpSpeed = 5;
				if (loop)
					lerpSpeed = 0.5f; // Looping platforms move slower
				// Each frame covers a deltaTime*lerpSpeed share of the remaining distance, so the
				// platform slows near the target; e.g. speed 5 at 60 fps covers about 8% per
				// frame, until it is within 0.1.
				transform.localPosition = Vector3.Lerp (transform.localPosition,endPosition,Time.deltaTime*lerpSpeed);
				for (int x=0; x<restingObjects.Count; ++x){
					// The positions recorded in Start are written back every frame while moving.
					restingObjects[x].transform.localPosition = restingObjectPositions[x];
				}
			}
			else{
				activated = false;
				managers.audioManager.StopSound(AudioManager.Audio.StonePlatform);
				for (int x=0; x<restingObjects.Count; ++x){
					if (restingObjects[x].rigidbody){
						restingObjects[x].rigidbody.useGravity = true;
						restingObjects[x].rigidbody.isKinematic = false;
					}
				}
				if (loop){
					// The reset flag alternates legs: the first arrival sends the platform back to
					// startPosition, and the next restores the saved end.
					if (!reset){
						reset = true;
						originalEndPosition = endPosition;
						endPosition = startPosition;
					}
					else{
						reset = false;
						endPosition = originalEndPosition;
					}
					Activate();
				}
			}
		}
	}

	public void Reset(){
	}
}
