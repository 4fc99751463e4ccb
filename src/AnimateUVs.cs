using UnityEngine;

/// <summary>
/// Holds no behaviour yet; both Unity callbacks are empty.
/// </summary>
public class AnimateUVs : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
