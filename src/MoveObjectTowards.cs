using UnityEngine;

public class MoveObjectTowards : MonoBehaviour
{
    public Vector3 targetVector;
    public float speed = 1.0f;

    private void Start()
    {
        // Holds still until a new target is set.
        targetVector = transform.position;
    }

    private void Update()
    {
        if (targetVector != transform.position)
        {
            // Lerp closes only part of the gap each frame, so within 0.01 it snaps.
            if (Vector3.Distance(transform.position, targetVector) > 0.01f)
            {
                transform.position = Vector3.Lerp(transform.position, targetVector, Time.deltaTime * speed);
            }
            else
            {
                transform.position = targetVector;
            }
        }
    }
}
