// Stand-in for Unity's engine (UnityEngine): audio, physics and rendering pieces. Nothing is heard,
// simulated or drawn; each call stores or records its value so a caller can read it back. Not
// Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        float vol = 1f;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp01(value); }
        }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    // A box of `size` around its transform's position, axis aligned.
    public class Collider : Component
    {
        public bool enabled = true;
        // (host)
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // The nearest enabled collider box along the ray on a layer in the mask; a box that holds
        // the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d;
                if (Hit(ray, c, out d) && d <= distance && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, distance = d };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Hit(Ray ray, Collider c, out float enter)
        {
            Vector3 min = c.transform.position - c.size * 0.5f, max = c.transform.position + c.size * 0.5f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float near = float.MinValue, far = float.MaxValue;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                if (o[i] < lo[i] || o[i] > hi[i]) inside = false;
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { enter = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            enter = near;
            return !inside && near <= far && near >= 0;
        }
    }

    public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        // (host) The path the camera renders with.
        public RenderingPath actualRenderingPath = RenderingPath.Forward;

        // Perspective through the camera's transform: (0,0) bottom left, (1,1) top right, z the
        // distance in front.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / (half * aspect) * 0.5f, 0.5f + local.y / half * 0.5f, local.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        // (host) The size of the bounds, centred on the transform.
        public Vector3 size = Vector3.one;
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Default }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTextureFormat format;
        // (host) Stands for the image the texture holds.
        public object contents;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest)
        {
            if (dest != null) dest.contents = source.contents;
        }
    }

    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0], normalArray = new Vector3[0];
        Vector4[] tangentArray = new Vector4[0];
        Vector2[] uvArray = new Vector2[0];
        int[] triangleArray = new int[0];
        Color[] colorArray = new Color[0];

        // Like Unity, the getters hand out copies.
        public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])normalArray.Clone(); } set { normalArray = (Vector3[])value.Clone(); } }
        public Vector4[] tangents { get { return (Vector4[])tangentArray.Clone(); } set { tangentArray = (Vector4[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])triangleArray.Clone(); } set { triangleArray = (int[])value.Clone(); } }
        public Color[] colors { get { return (Color[])colorArray.Clone(); } set { colorArray = (Color[])value.Clone(); } }
    }

    public class ParticleSystem : Component
    {
        // (host) How many times Play was called.
        public int playCount;
        public void Play() { playCount++; }
    }

    public class Animation : Behaviour
    {
        // (host) The clips played, in order; Play() records "default".
        public List<string> played = new List<string>();
        public bool Play() { played.Add("default"); return true; }
        public bool Play(string animation) { played.Add(animation); return true; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
