/*
 * At Start, finds the scene's Managers and turns on exactly one of two camera objects based on the
 * Oculus setting.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour 
{
	public Managers managers;
	public GameObject OculusCamera;
	public GameObject RegularCamera;
	
	void Start () 
	{
		managers = FindObjectOfType(typeof(Managers)) as Managers;
		
		// With no Managers, both camera objects keep their scene state.
		if(managers)
		{
			UpdateUsingOculus(managers.settingsManager.useOculusRift);
		}
	}
	
	public void UpdateUsingOculus(bool usingRift)
	{
		if(usingRift)
		{
			OculusCamera.SetActive(true);
			RegularCamera.SetActive(false);
		}
		else
		{
			OculusCamera.SetActive(false);
			RegularCamera.SetActive(true);
		}
	}
}
