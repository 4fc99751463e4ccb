/*
 * Eases objectToMove between the start and end transforms after StartAnimating is called, then
 * stops near the target.
 */
using UnityEngine;

public class WaypointAnimation : MonoBehaviour 
{
	public float animationSpeed;
	
	public Transform startTransform;
	public Transform endTransform;
	public Transform objectToMove;
	
	private int animationDirection = 0;

	void Start () 
	{
		objectToMove.transform.position = startTransform.position;
		objectToMove.transform.rotation = startTransform.rotation;
	}
	
	/// <summary>
	/// 1 moves toward the end, any other nonzero value moves toward the start, and 0 stops.
	/// </summary>
	public void StartAnimating(int direction)
	{
		animationDirection = direction;
	}
	
	void Update () 
	{
		if(animationDirection != 0)
		{
			if(animationDirection == 1)
			{
				// Each frame closes a deltaTime * animationSpeed fraction of the remaining gap.
				// For example, with speed 2 and 0.02-second frames, about 4 percent of the gap per
				// frame.
				objectToMove.transform.position = Vector3.Lerp(objectToMove.transform.position, endTransform.position, Time.deltaTime * animationSpeed);
				objectToMove.transform.rotation = Quaternion.Slerp(objectToMove.transform.rotation, endTransform.rotation, Time.deltaTime * animationSpeed);
				
				// Stops only when the rotation is within 0.1 degrees and the position within 0.1
				// units of the end.
				if(Quaternion.Angle(objectToMove.transform.rotation, endTransform.rotation) < 0.1f &&
					Vector3.Distance(objectToMove.transform.position, endTransform.position) < 0.1f)
				{
					animationDirection = 0;
				}
			}
			else
			{
				// The return trip uses the same easing toward the start transform.
				objectToMove.transform.position = Vector3.Lerp(objectToMove.transform.position, startTransform.position, Time.deltaTime * animationSpeed);
				objectToMove.transform.rotation = Quaternion.Slerp(objectToMove.transform.rotation, startTransform.rotation, Time.deltaTime * animationSpeed);
				
				if(Quaternion.Angle(objectToMove.transform.rotation, startTransform.rotation) < 0.1f &&
					Vector3.Distance(objectToMove.transform.position, startTransform.position) < 0.1f)
				{
					animationDirection = 0;
				}
			}
		}
	}
}
