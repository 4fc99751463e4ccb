using UnityEngine;

public class Untunneler : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		Rigidbody objectsRigidBody = FindRigidbodyRecursively(other.gameObject);
		// The lift is 0.2 units along world up, whichever way the body is turned.
		if(objectsRigidBody)
			objectsRigidBody.transform.position += Vector3.up * 0.2f;
	}

	Rigidbody FindRigidbodyRecursively(GameObject go)
	{
		if(go.rigidbody)
			return go.rigidbody;
		else if(go.transform.parent)
		{
			return FindRigidbodyRecursively(go.transform.parent.gameObject);
		}
		return null;
	}
}
