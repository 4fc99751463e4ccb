/*
 * On trigger entry, walks up from the collider's object to find the first RespawningObject and
 * respawns it.
 */
using UnityEngine;

public class Respawner : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		//Check the parents for a respawning object
		RespawningObject respawnThis = CheckParentsForRespawner(other.gameObject);
		if(respawnThis != null)
		{
			respawnThis.Respwn();
		}
	}
	
	/// <summary>
	/// Checks the object itself first, then each parent in turn, returning null at the root.
	/// </summary>
	private RespawningObject CheckParentsForRespawner(GameObject checkObject)
	{
		RespawningObject theObject = checkObject.GetComponent<RespawningObject>();
		if(theObject != null)
		{
			return theObject;
		}
		
		if(checkObject.transform.parent)
		{
			return CheckParentsForRespawner(checkObject.transform.parent.gameObject);
		}
		return null;
	}
}
