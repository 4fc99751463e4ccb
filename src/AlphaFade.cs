/*
 * Fades this object's material from transparent to opaque white, then removes only this component.
 */
using UnityEngine;

public class AlphaFade : MonoBehaviour
{
    private float alpha;
    public float speed = 1.0f;

    private void Start()
    {
        renderer.material.color = new Color (1,1,1,0);
    }

    private void Update()
    {
        // At speed 1 the fade takes about one second.
        alpha += Time.deltaTime * speed;
        renderer.material.color = new Color (1,1,1,alpha);
        if (alpha >= 1.0f)
            Destroy(this);
    }
}
