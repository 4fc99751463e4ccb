/*
 * Destroys its GameObject once cooldownLength seconds have passed since Awake.
 */
using UnityEngine;

public class TimedDestruction : MonoBehaviour
{
	public float spawnTime;
	public float cooldownLength = 0.5f;

    public void Awake()
    {
		spawnTime = Time.time;
		useGUILayout = false;
    }

    public void Update()
    {
		// A zero or negative cooldownLength keeps the object forever.
		if (cooldownLength > 0 && Time.time > spawnTime + cooldownLength)
		{
        	Destroy(gameObject);
		}
    }
}
