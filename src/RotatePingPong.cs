/*
 * Swings the local rotation back and forth between its start and the start plus eulerAngleOffset.
 */
using UnityEngine;

public class RotatePingPong : MonoBehaviour 
{
	public float speed;
	public Vector3 eulerAngleOffset;

	private Quaternion pingPongRotation;
	private Quaternion startRotation;
	
	private Quaternion currentRotationTarget;
	
	void Start () 
	{
		pingPongRotation = transform.localRotation;
		pingPongRotation.eulerAngles += eulerAngleOffset;
		
		startRotation = transform.localRotation;
		
		// Begins aimed at the offset rotation, starting up to 90 percent of the way there.
		currentRotationTarget = pingPongRotation;
		
		//Start it somewhere offset to add some variety
		transform.localRotation = Quaternion.Slerp(transform.localRotation, currentRotationTarget, Random.Range(0.0f, 0.9f));
	}
	
	void Update () 
	{
		// Each frame covers a deltaTime * speed fraction of the remaining angle. With speed 2 at
		// 50 fps that is 4 percent per frame, so the motion slows near each end.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, currentRotationTarget, Time.deltaTime * speed);
		// The target switches once the rotation is within 0.01 degrees of it.
		if(Quaternion.Angle(transform.localRotation, currentRotationTarget) < 0.01f)
		{
			if(currentRotationTarget == pingPongRotation)
			{
				currentRotationTarget = startRotation;
			}
			else
			{
				currentRotationTarget = pingPongRotation;
			}
		}
	}
}
