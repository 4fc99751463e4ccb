/*
 * Holds a damage type string; its trigger-enter handler is empty.
 */
using UnityEngine;

public class DeathBlock : MonoBehaviour 
{
	public string damageType = string.Empty;

	void OnTriggerEnter(Collider collider)
	{

	}
}
