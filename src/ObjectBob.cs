/*
 * Moves the object back and forth between its starting local position and bobVector, which is used
 * directly as a local position.
 */
using UnityEngine;

public class ObjectBob : MonoBehaviour 
{
	public Vector3 bobVector;
	private Vector3 startVector;
	
	private Vector3 currentTarget;
	
	void Start () 
	{
		startVector = transform.localPosition;
		currentTarget = bobVector;
		
		//Start it somewhere offset to add some variety
		transform.localPosition = Vector3.Lerp(transform.localPosition, currentTarget, Random.Range(0.0f, 0.9f));
	}
	
	void Update () 
	{
		// The speed is half of bobVector's length; for example, (0,1,0) moves at 0.5 units per
		// second.
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, currentTarget, Time.deltaTime * (bobVector.magnitude / 2));
		// Within 0.01 units of the target, the target switches to the other end.
		if(Vector3.Distance(transform.localPosition, currentTarget) < 0.01f)
		{
			if(currentTarget == bobVector)
			{
				currentTarget = startVector;
			}
			else
			{
				currentTarget = bobVector;
			}
		}
	}
}
