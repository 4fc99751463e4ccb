/*
 * Plays repeatingSound at this transform through the audio manager, with a random wait between
 * plays.
 */
using UnityEngine;

public class PlaySoundAtRandomIntervals : MonoBehaviour 
{
	private Managers managers;
	
	public AudioManager.Audio repeatingSound;
	public float startDelay;
	private float timeWaited;
	private float waitTime;
		
	public float minWaitTime = 1.5f;
	public float maxWaitTime = 2.5f;
	
	void Start () 
	{
		managers = FindObjectOfType(typeof(Managers)) as Managers;

		// The first wait is startDelay when it is positive; otherwise it is random, like every
		// later wait.
		if(startDelay <= 0)
		{
			waitTime = Random.Range(minWaitTime, maxWaitTime);
		}
		else
		{
			waitTime = startDelay;
		}
	}
	
	void Update () 
	{
		timeWaited += Time.deltaTime;
		
		if(timeWaited >= waitTime)
		{
			// Resetting the timer to zero drops any overshoot past waitTime.
			timeWaited = 0;
			managers.audioManager.PlayAudio(repeatingSound, transform);
			waitTime = Random.Range(minWaitTime, maxWaitTime);
		}
	}
}
