/*
 * Component whose Awake and Update hooks are both empty.
 */
using UnityEngine;

public class Billboard : MonoBehaviour 
{
	void Awake () 
	{
		
	}
	
	void Update () 
	{
		
	}
}
