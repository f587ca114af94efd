// Stand-in for the Unity engine: camera, 2D physics, sound and sprites, written from what the game calls.
using System;
using System.Linq;

namespace UnityEngine
{
    // One screen unit is one world unit, offset by the camera's position.
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(camera => camera.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        const int IgnoreRaycastLayer = 2;

        /// <summary>
        /// Both overloads ignore direction and distance. Unity casts along the direction, so the
        /// two agree only for a zero direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, ~(1 << IgnoreRaycastLayer));

        // A point cast: the box that holds the point, nearest the camera, of equals the last made.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => new RaycastHit2D
        {
            collider = Engine.Live<BoxCollider2D>().Reverse()
                .Where(box => (layerMask & 1 << box.gameObject.layer) != 0
                    && Math.Abs(origin.x - box.transform.position.x) <= box.size.x / 2
                    && Math.Abs(origin.y - box.transform.position.y) <= box.size.y / 2)
                .OrderBy(box => box.transform.position.z).FirstOrDefault()
        };
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    // Prints a line for each sound, in place of the speakers.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"Sound: {clip.name} (pitch {pitch:F2})");
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine($"Sound: {clip.name} (volume {volumeScale:F2})");
    }

    // No animation controller is loaded, so the parameters drive nothing.
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }
}
