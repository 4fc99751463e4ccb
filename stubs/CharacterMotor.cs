// Replacement for Unity Standard Assets' CharacterMotor, written for this stand-in: it moves its
// transform by inputMoveDirection at a fixed speed each frame, and inputJump turning true lifts it
// and lets it fall back to where the jump began. No collisions. Not the original script.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump;

	const float speed = 6f;
	const float jumpSpeed = 5f;
	const float gravity = 20f;
	bool jumping;
	bool jumpHeld;
	float jumpBase;
	float verticalSpeed;

	void Update () {
		transform.position += inputMoveDirection * speed * Time.deltaTime;
		if (inputJump && !jumpHeld && !jumping){
			jumping = true;
			jumpBase = transform.position.y;
			verticalSpeed = jumpSpeed;
		}
		if (jumping){
			Vector3 p = transform.position;
			p.y += verticalSpeed * Time.deltaTime;
			verticalSpeed -= gravity * Time.deltaTime;
			if (p.y <= jumpBase){
				p.y = jumpBase;
				jumping = false;
			}
			transform.position = p;
		}
		jumpHeld = inputJump;
	}
}
