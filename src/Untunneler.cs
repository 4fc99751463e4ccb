using UnityEngine;

public class Untunneler : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		Rigidbody objectsRigidBody = FindRigidbodyRecursively(other.gameObject);
		// Translate defaults to local space, so the lift is 0.2 units along the body's own up
		// axis.
		objectsRigidBody.transform.Translate(0,0.2f,0);
	}

	Rigidbody FindRigidbodyRecursively(GameObject go)
	{
		if(go.rigidbody)
			return go.rigidbody;
		else
		{
			return FindRigidbodyRecursively(go.transform.parent.gameObject);
		}
	}
}
