/*
 * Spins the object about its own position around the world axes, at rotationSpeed degrees per
 * second on each axis.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour 
{
	public Vector3 rotationSpeed;
	public bool startAtRandomRotation;
	
	void Start () 
	{
		// Turns each axis by a random fraction of one second's rotation; for example, y = 90 gives
		// a start turn of up to 90 degrees.
		if(startAtRandomRotation)
		{
			gameObject.transform.RotateAround(transform.position, Vector3.right, rotationSpeed.x * Random.Range(0.0f, 1.0f));
			gameObject.transform.RotateAround(transform.position, Vector3.up, rotationSpeed.y * Random.Range(0.0f, 1.0f));
			gameObject.transform.RotateAround(transform.position, Vector3.forward, rotationSpeed.z * Random.Range(0.0f, 1.0f));
		
		}
	}
	
	void Update () 
	{
		gameObject.transform.RotateAround(transform.position, Vector3.right, rotationSpeed.x * Time.deltaTime); 
		gameObject.transform.RotateAround(transform.position, Vector3.up, rotationSpeed.y * Time.deltaTime); 
		gameObject.transform.RotateAround(transform.position, Vector3.forward, rotationSpeed.z * Time.deltaTime); 
	}
}
