/*
 * Each frame, once a Managers object and player one exist, moves this listener to the midpoint
 * between player one's and player two's cameras, so both halves of the split screen are heard
 * evenly.
 */
using UnityEngine;

public class SSAudioListener : MonoBehaviour
{
    public Managers managers;

    void Awake()
    {
        managers = FindObjectOfType(typeof(Managers)) as Managers;
    }

    // Update is called once per frame
    void Update()
    {
        if (managers && managers.playerManager.player1)
            transform.position = Vector3.Lerp(managers.playerManager.player1.playerCamera.transform.position, managers.playerManager.player2.playerCamera.transform.position, 0.5f);
    }
}
