/*
 * Spins the object about the world X, Y and Z axes at RotationSpeed degrees per second.
 */
using UnityEngine;

public class Effects_Rotation : MonoBehaviour {
	public Vector3 RotationSpeed = new Vector3(0,0,0);

	void Start () {
	
	}
	
	void Update () {
		// Only positive components rotate, so a zero or negative speed leaves that axis still.
		if (RotationSpeed.x > 0){
			transform.Rotate(Vector3.right * Time.deltaTime * RotationSpeed.x, Space.World);
	}
		if (RotationSpeed.y > 0){
			transform.Rotate(Vector3.up * Time.deltaTime * RotationSpeed.y, Space.World);
		}
		if (RotationSpeed.z > 0){
			transform.Rotate(Vector3.forward * Time.deltaTime * RotationSpeed.z, Space.World);
		}
		
	}
}
