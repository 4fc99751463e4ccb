/*
 * Latches once the camera has pointed within minAngleDifference degrees of this object for
 * lookHoldTime seconds without a break. Looking away resets the timer.
 */
using UnityEngine;

public class PlayerFocusTrigger : MonoBehaviour 
{
	public Camera playerCamera;
	public float lookHoldTime;
	public float minAngleDifference = 10.0f;
	
	private bool playerLooked;
	private float currentLookTimer;
	
	private bool playerIsLooking;
	
	void Update () 
	{
		// After the latch, Update stops, so playerIsLooking keeps its last value.
		if(playerLooked)
			return;
		
		if(Vector3.Angle(playerCamera.transform.forward, transform.position - playerCamera.transform.position) < minAngleDifference)
		{
			currentLookTimer += Time.deltaTime;
			playerIsLooking = true;
		}
		else
		{
			currentLookTimer = 0;
			playerIsLooking = false;
		}
		
		// For example, with lookHoldTime 2 and 0.5-second frames, the latch needs four looking
		// frames in a row.
		if(currentLookTimer >= lookHoldTime)
		{
			playerLooked = true;
		}
	}
	
	public bool GetPlayerLooked()
	{
		return playerLooked;
	}
	
	public bool GetIsPlayerLooking()
	{
		return playerIsLooking;
	}
}
