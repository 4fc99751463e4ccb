using UnityEngine;

public class InteractiveObject : MonoBehaviour {
	
	/// <summary>
	/// The object type of this object
	/// </summary>
	public ObjectType objectType;

	/// <summary>
	/// The player who has this object, if any
	/// </summary>
	public Player player;

	/// <summary>
	/// Determines whether or not the object is currently snapping to the player's object snap point
	/// </summary>
	private bool pickingUp = false;

	//The managers object
	public Managers managers;

	//Finds and stores a reference to the managers
	private void Start () {
		managers = FindObjectOfType(typeof(Managers)) as Managers;
	}

	/// <summary>
	/// Updates the position of the object in the player's hand, if held
	/// </summary>
	private void Update () {
		if(pickingUp) {
			// Lerp with a factor of deltaTime times 10 closes about 16% of the gap per frame at 60
			// fps. Snapping ends once the object is 0.1 units or less from the snap point, and it
			// stays at that offset.
			if(Vector3.Distance(transform.localPosition, Vector3.zero) > 0.1f) {
				transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * 10);
			} else {
				pickingUp = false;
			}
		}
	}

	/// <summary>
	/// Picks up the object, disowing it if previously held, setting the parent, configuring physics and colliders
	/// </summary>
	/// <param name="player">The player picking up this object</param>
	public virtual void PickUp(Player player) {
		managers.audioManager.PlayAudio(AudioManager.Audio.PickUp, transform);
		if(this.player){
			// An earlier holder lets go of it; the new holder's possessedObject is set by the caller.
			this.player.possessedObject = null;
		}
		this.player = player;
		// Parenting to the snap point first makes the lerp in Update work in the snap point's
		// local space.
		transform.parent = player.objectSnapPoint.transform;
		pickingUp = true;
		// The object becomes kinematic with no gravity, so physics cannot pull it out of the hand
		// while it is parented.
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		SetColliderRecursively(gameObject, false, player);
	}

	/// <summary>
	/// Drops this object, disowning the player, removing from the players hand, setting the parent, configuring physics and colliders
	/// </summary>
	/// <param name="player">The player dropping this object</param>
	public virtual void Drop(Player player) {
		// Disown runs before the player is set to null, because it reads that field.
		Disown();
		this.player = null;
		pickingUp = false;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		SetColliderRecursively(gameObject, true, player);
		// The object is unparented last, so the collider and physics changes apply while it is
		// still at the hand position.
		transform.parent = null;
	}

	/// <summary>
	/// Disowns this object from the player holding it
	/// </summary>
	public void Disown() {
		if(player) {
			player.possessedObject = null;
		}
	}

	/// <summary>
	/// Throws this object, disowning it, setting the parent, configuring physics and colliders, and applying a velocity in the direction the camera is facing
	/// </summary>
	/// <param name="player">The player to Throw from</param>
	public virtual void Throw(Player player) {
		// this.player must still be set here. Throwing an object nobody holds throws a
		// NullReferenceException.
		this.player.possessedObject = null;
		this.player = null;
		pickingUp = false;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		SetColliderRecursively(gameObject, true, player);
		transform.parent = null;
		// Speed is 5 units per second along the thrower's camera forward. It is set after
		// unparenting and turning off kinematic, because a kinematic body ignores velocity.
		rigidbody.velocity = player.playerCamera.transform.forward * 5;
	}

	/// <summary>
	/// Recursively 'enables' the object, meaning if the object is indeed enabled, the object may modify its collider depending on player settings
	/// </summary>
	/// <param name="obj">The object whose colliders are set</param>
	/// <param name="enabled">Whether the colliders should be enabled</param>
	/// <param name="player">The player deciding the form of the object when enabled</param>
	public void SetColliderRecursively(GameObject obj, bool enabled, Player player) {
		// Disabling walks the whole hierarchy, turning off every collider it finds.
		if(!enabled) {
			if(obj.collider) {
				obj.collider.enabled = enabled;
			}
			foreach(Transform childTransform in obj.transform) {
				SetColliderRecursively(childTransform.gameObject, enabled, player);
			}
		} else { //Drop
			// Enabling does not turn colliders back on directly. Only the root's CubeSphere is
			// told to switch, and it turns on the collider for the player's form. Objects without
			// a CubeSphere keep their colliders disabled.
			if(obj.GetComponent<CubeSphere>()) {
				obj.GetComponent<CubeSphere>().SwitchType(player);
			}
		}
	}

}
