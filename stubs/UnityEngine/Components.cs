// Stand-in for the Unity engine (UnityEngine): assets and the engine's data components (renderer, physics, camera, audio).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        // Distance along the (normalised) ray to the first hit, or -1.
        internal virtual float Intersect(Ray ray) => -1f;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        /// <summary>
        /// Tests the ray against a sphere of the set radius with no scaling, while Unity scales a
        /// sphere collider's radius by the object's scale.
        /// </summary>
        internal override float Intersect(Ray ray)
        {
            Vector3 c = transform.position + transform.rotation * center;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = Vector3.Dot(oc, oc) - radius * radius;
            float disc = b * b - q;
            if (disc < 0) return -1f;
            float s = (float)Math.Sqrt(disc);
            float t = -b - s;
            if (t < 0) t = -b + s;
            return t >= 0 ? t : -1f;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => Host.SceneObjects().Where(g => g.tag == "MainCamera")
            .SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);

        float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's position, whereas Unity starts it on the near
            // clipping plane.
            float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = transform.rotation.Inverse() * (position - transform.position);
            float z = l.z;
            float nx = l.x / (z * TanHalf * Aspect), ny = l.y / (z * TanHalf);
            return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, z);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        float playTime;

        public bool isPlaying => playing;

        /// <summary>
        /// Plays nothing: it only adds the clip name and volume to Host.Sounds and tracks play time
        /// through Advance.
        /// </summary>
        public void Play()
        {
            playing = false; playTime = 0;
            if (clip == null) return;
            Host.Sounds.Add(FormattableString.Invariant($"{clip.name} at volume {volume}"));
            playing = clip.length > 0;
        }
        public void Pause() => playing = false;

        internal void Advance(float dt)
        {
            if (playing)
            {
                playTime += dt;
                if (clip == null || playTime >= clip.length)
                {
                    if (loop && clip != null && clip.length > 0) playTime %= clip.length;
                    else { playing = false; playTime = 0; }
                }
            }
        }
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
