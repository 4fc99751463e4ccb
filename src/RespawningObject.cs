/*
 * Records the object's starting placement and restores it on respawn, first releasing held objects
 * and, for players, using up a life.
 */
using UnityEngine;

public class RespawningObject : MonoBehaviour 
{
	private Vector3 startingPosition;
	private Quaternion startingRotation;
	private Transform startingParent;
	
	private Managers managers;

	void Start () 
	{
		// A parented object stores its local position, so respawn places it relative to that
		// parent; an unparented object stores its world position.
		if(transform.parent)
		{
			startingParent = transform.parent;
			startingPosition = transform.localPosition;
		}
		else
		{
			startingPosition = transform.position;
		}
		
		startingRotation = transform.rotation;
		
		managers = FindObjectOfType(typeof(Managers)) as Managers;
	}
	
	void Update () 
	{
		// Looks up Managers again on every frame until one is found.
		if(!managers)
		{
			managers = FindObjectOfType(typeof(Managers)) as Managers;
		}
	}
	
	public void Respwn()
	{
		// A held interactive object is dropped by its holder. A player that is holding something
		// respawns that object first, which needs the held object to carry its own
		// RespawningObject.
		if(GetComponent<InteractiveObject>() && GetComponent<InteractiveObject>().player)
		{
			GetComponent<InteractiveObject>().Drop(GetComponent<InteractiveObject>().player);
		}
		else if (GetComponent<Player>() && GetComponent<Player>().possessedObject)
		{
			GetComponent<Player>().possessedObject.GetComponent<RespawningObject>().Respwn();
		}
		
		if(startingParent)
		{
			transform.parent = startingParent;
			transform.localPosition = startingPosition;
		}
		else
		{
			transform.position = startingPosition;
		}
		transform.rotation = startingRotation;
		
		// Velocities are cleared only on non-kinematic bodies.
		if(rigidbody && !rigidbody.isKinematic)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		
		if(GetComponent<Player>())
		{
			managers.livesRemaining -= 1;
			
			// Lives go down by one per respawn. Going from 0 to -1 pauses the game and opens the
			// LOSE window; otherwise the player chirps.
			if(managers.livesRemaining < 0)
			{
				managers.gameplayManager.TogglePaused();
				managers.guiManager.currentState.OpenWindow(Animating_Window.WindowType.LOSE, true);
			}
			else
				GetComponent<Player>().Chirp();
		}
	}
}
