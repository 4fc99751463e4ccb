using UnityEngine;

public class Player : MonoBehaviour 
{
	public Managers managers;
	
	private CharacterMotor motor;
	public Camera playerCamera;
	/// <summary>
	/// Gamepad number used as the suffix of every input axis and button name ("_1" or "_2"). Start
	/// sets it to 2 for Player_Two.
	/// </summary>
	private int playerInt = 1;
	public enum PlayerNumbers {Player_One, Player_Two};
	public PlayerNumbers playerNumber;
	
	public float lookSensitivity = 1.0f;
	
	//Interaction Shenanigans
	public InteractiveObject focusObject;
	public InteractiveObject possessedObject;
	public ObjectLabel positionIndicatorPrefab; //The chirp circle thing
	private ObjectLabel positionIndicator;
	public ParticleSystem chirpBurstPrefab;
	public GameObject focusIndicatorPrefab;
	private GameObject focusIndicator;
	
	public GameObject objectSnapPoint;

	private float happyTimer = 0.0f;
	private bool controlsEnabled = true;
	
	void Start()
	{
		managers = (Managers) FindObjectOfType(typeof(Managers));
		motor = gameObject.GetComponent<CharacterMotor>();
		
		if(playerNumber == PlayerNumbers.Player_Two)
		{
			playerInt = 2;
			managers.audioManager.PlayAudio(AudioManager.Audio.Idle2, transform);
		}
		else
		{
			managers.audioManager.PlayAudio(AudioManager.Audio.Idle1, transform);
		}
	}

	/// <summary>
	/// Only changes which gamepad drives this player. playerNumber stays the same, so layer checks
	/// and chirp sounds still follow the original player.
	/// </summary>
	public void SwapControls()
	{
		if(playerInt == 1)
			playerInt = 2;
		else
			playerInt = 1;
	}
	
	/// <summary>
	/// Update returns before it writes inputMoveDirection, so the motor's direction is zeroed here
	/// to keep the last movement from persisting.
	/// </summary>
	public void EnableControls(bool controlsEnabled)
	{
		this.controlsEnabled = controlsEnabled;
		
		if(!controlsEnabled)
			motor.inputMoveDirection = Vector3.zero;
	}
	
	void Update () 
	{		
		// This runs before the controls check, so the expression still updates while controls are
		// disabled.
		if(GetComponentInChildren<Player_AnimationControl>())
		{
			//Update the emotional timer
			if(GetComponentInChildren<Player_AnimationControl>().IsHappy() && happyTimer > 0)
			{
				happyTimer -= Time.deltaTime;
				
				if( happyTimer <= 0)
				{
					happyTimer = 0;
					GetComponentInChildren<Player_AnimationControl>().BeNeutral();
				}
			}
			
			//Check the goundedness
			int layerToUse;
			RaycastHit hitStuff;
			if(playerNumber == PlayerNumbers.Player_One)
				layerToUse = 1 << 11;
			else
				layerToUse = 1 << 10;

			// The inverted mask lets the ray hit every layer except 11 for Player One, or 10 for
			// Player Two.
			layerToUse = ~layerToUse;

			bool grounded = Physics.Raycast(new Ray(transform.position, -Vector3.up), out hitStuff, 100, layerToUse);	
			
			if(grounded)
			{
				// The player turns scared when the ground is more than 5 units down, when it
				// stands on layer 9 (Player One) or layer 8 (Player Two), or when nothing lies
				// within 100 units below.
				if(hitStuff.distance > 5 && !GetComponentInChildren<Player_AnimationControl>().IsScared())
				{
					GetComponentInChildren<Player_AnimationControl>().BeScared();
				}				
				else if (playerNumber == PlayerNumbers.Player_One && hitStuff.collider.gameObject.layer == 9
							&& !GetComponentInChildren<Player_AnimationControl>().IsScared())
				{
					GetComponentInChildren<Player_AnimationControl>().BeScared();
				}
				else if (playerNumber == PlayerNumbers.Player_Two && hitStuff.collider.gameObject.layer == 8 
							&& !GetComponentInChildren<Player_AnimationControl>().IsScared())
				{
					GetComponentInChildren<Player_AnimationControl>().BeScared();		
				}
				
				// The player returns to neutral only on ground within 5 units that is not on its
				// scaring layer.
				if(hitStuff.distance <= 5)
				{
					if((playerNumber == PlayerNumbers.Player_One && hitStuff.collider.gameObject.layer != 9)
						|| (playerNumber == PlayerNumbers.Player_Two && hitStuff.collider.gameObject.layer != 8))
					{
						if(GetComponentInChildren<Player_AnimationControl>().IsScared())
						{
							GetComponentInChildren<Player_AnimationControl>().BeNeutral();
						}
					}
				}
			}
			else if(!GetComponentInChildren<Player_AnimationControl>().IsScared())
			{
				GetComponentInChildren<Player_AnimationControl>().BeScared();
			}			
		}
		
		if(!controlsEnabled)
			return;
		
		//Movement
		Vector3 movementVector = new Vector3(Input.GetAxis("L_XAxis_" + playerInt.ToString()), 0, Input.GetAxis("L_YAxis_" + playerInt.ToString()));
		
		// Get the input vector from kayboard or analog stick
		if (movementVector != Vector3.zero) 
		{
			
			// Only the length is curved. The stick is clamped to 1 and then squared, so a half
			// tilt of 0.5 gives 0.25 speed.
			float directionLength = movementVector.magnitude;
			movementVector = movementVector / directionLength;
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			movementVector = movementVector * directionLength;
		}
		
		// Transform the input vector from local space to world space
		Vector3 moveDirection = transform.rotation * movementVector;
		
		// Set the move direction
		motor.inputMoveDirection = moveDirection;

		// Pitch shifts only above 0.01 magnitude, so stick drift does not trigger it.
		if (moveDirection.magnitude > 0.01)
		{
			managers.audioManager.ChangePitchOverTime(0.5f, 2f, transform);
		}
		else
		{
			managers.audioManager.RevertPitchOverTime (2f, transform);
		}
		
		//Camera look
		Vector3 lookVector = new Vector3(Input.GetAxis("R_YAxis_" + playerInt.ToString()), Input.GetAxis("R_XAxis_" + playerInt.ToString()), 0);
		
		// Get the input vector from kayboard or analog stick
		if (lookVector != Vector3.zero) 
		{
			
			// This uses the same curve as movement. x holds the vertical stick (pitch) and y holds
			// the horizontal stick (yaw).
			float directionLength = lookVector.magnitude;
			lookVector = lookVector / directionLength;
			directionLength = Mathf.Min(1, directionLength);
			
			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength = directionLength * directionLength;
			
			// Multiply the normalized direction vector by the modified length
			lookVector = lookVector * directionLength;
		}

		// Pitch stops within 30 degrees of straight down or straight up, but turning back away
		// from the limit is still allowed.
		bool maxUpView = false;
		if(Vector3.Angle(playerCamera.transform.forward, -transform.up) < 30 && lookVector.x > 0)
		{
			maxUpView = true;
		}
		else if(Vector3.Angle(playerCamera.transform.forward, transform.up) < 30 && lookVector.x < 0)
		{
			maxUpView = true;
		}
		
		if(!maxUpView)
			playerCamera.transform.Rotate(new Vector3(lookVector.x, 0, 0) * (Time.deltaTime * 130.0f));
		transform.Rotate(new Vector3(0, lookVector.y, 0) * (Time.deltaTime * 130.0f));
		
		//Handle Buttons Stuff
		if(Input.GetButtonDown("X_" + playerInt.ToString()))
		{
			Interact();
		}
		
		//Player Chirp
		if(Input.GetButtonDown("Y_" + playerInt.ToString()))
		{
			Chirp();
		}
		
		//Throwing
		if(Input.GetAxis("Triggers_" + playerInt.ToString()) < 0)
		{
			Throw ();
		}
		
		//Jumping
		motor.inputJump = Input.GetButton("A_" + playerInt.ToString());

		// Focus refreshes after Interact, so a press acts on the object focused in the previous
		// frame.
		GetObject();
	}

	//Checks to see what the player is looking at, and if it is something it can interact with (and something its not holding)
	//focusses on it
	public void GetObject()
	{
		Ray sightRay = new Ray(playerCamera.transform.position, playerCamera.transform.forward);
		
		// Focus is cleared on each call, so it drops once nothing is within 3 units.
		focusObject = null;

		
		RaycastHit rayTouch;
		// The ray skips layers 12 and 13. The InteractiveObject must be on the parent of the
		// collider that was hit.
		int layerToUse = (1 << 13 | 1<<12);
		layerToUse = ~layerToUse;

		if(Physics.Raycast(sightRay, out rayTouch, 3f, layerToUse))
		{
			if(rayTouch.collider.gameObject.transform.parent &&
				rayTouch.collider.gameObject.transform.parent.GetComponent<InteractiveObject>())
			{
				focusObject = rayTouch.collider.gameObject.transform.parent.GetComponent<InteractiveObject>();
			}
		}
		
		//Animating the focus thing
		if(focusObject && !focusIndicator)
		{
			focusIndicator = Instantiate(focusIndicatorPrefab, focusObject.transform.position, Quaternion.identity) as GameObject;
		}
		else if (!focusObject && focusIndicator)
		{
			Destroy(focusIndicator);
		}
		else if (focusObject && focusIndicator)
		{
			// Sits 0.3 above the renderer's half height over the pivot, or 0.5 above the pivot if
			// there is no renderer.
			Renderer theRenderer = CheckChildrenForRenderer(focusObject.gameObject);
			if(theRenderer)
			{
				focusIndicator.transform.position = focusObject.transform.position + new Vector3(0, theRenderer.bounds.extents.y + 0.3f, 0);
			}
			else
			{
				focusIndicator.transform.position = focusObject.transform.position + new Vector3(0, 0.5f, 0);
			}
		}
	}
	
	//Checks this gameobject and its children to see if there is a renderer
	private Renderer CheckChildrenForRenderer(GameObject checkObject)
	{
		// A disabled renderer on the object itself is skipped in favour of a child's renderer.
		if(checkObject.renderer != null && checkObject.renderer.enabled)
			return checkObject.renderer;
		else
		{
			if(checkObject.transform.childCount > 0)
				return checkObject.GetComponentInChildren<Renderer>();
		}
		
		return null;
	}

	public void Interact()
	{
		// Pressing with nothing held picks up the focus. Pressing while holding something drops
		// it, even if another object is focused.
		if(focusObject != null && possessedObject == null)
		{
			focusObject.Disown();
			focusObject.PickUp(this);
			possessedObject = focusObject;
		}
		else if (possessedObject != null)
		{
			possessedObject.Drop(this);
			possessedObject = null;
		}

	}

	public void Chirp()
	{
		if(playerNumber == PlayerNumbers.Player_One)
		{
			managers.audioManager.PlayAudio(AudioManager.Audio.Signal1, managers.transform);
		}
		else
		{
			managers.audioManager.PlayAudio(AudioManager.Audio.Signal2, managers.transform);
		}
		
		// Every other player spawns an indicator pointing at this one, shown through its own
		// camera.
		Player[] Players = FindObjectsOfType(typeof(Player)) as Player[];
		
		foreach(Player p in Players)
		{
			if(p != this)
			{
				p.RecieveChirp(this);
			}
		}
	
		if(GetComponentInChildren<Player_AnimationControl>())
		{
			GetComponentInChildren<Player_AnimationControl>().BeHappy();
			// The happy face lasts one second and Update counts it down.
			happyTimer = 1;
		}
		
		chirpBurstPrefab.Play();
	}

	public void RecieveChirp(Player player)
	{
		positionIndicator = Instantiate(positionIndicatorPrefab) as ObjectLabel;
		positionIndicator.target = player.transform;
		positionIndicator.cameraToUse = playerCamera;
	}

	public void Throw()
	{
		if (possessedObject != null)
		{
			managers.audioManager.PlayAudio(AudioManager.Audio.Toss, transform);
			possessedObject.Throw(this);
			possessedObject = null;
		}
	}
}
