// Stand-in for the Unity engine, which cannot run here: the built-in components the game uses.
// There is no renderer, so renderers, animators and particles only keep their state; the speaker
// is the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>
        /// Always the full screen height. In Unity it follows the camera's viewport rect.
        /// </summary>
        public int pixelHeight => Screen.height;

        // The first active camera tagged MainCamera.
        public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.gameObject.CompareTag("MainCamera"));
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    // A box without rotation: position plus center, size times the lossy scale.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position + Vector3.Scale(transform.lossyScale, center), sa = Vector3.Scale(transform.lossyScale, size);
            Vector3 b = other.transform.position + Vector3.Scale(other.transform.lossyScale, other.center), sb = Vector3.Scale(other.transform.lossyScale, other.size);
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x) &&
                   Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y) &&
                   Math.Abs(a.z - b.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }
        /// <summary>
        /// The count only grows, because emitted particles never expire here. In Unity they die
        /// when their lifetime runs out.
        /// </summary>
        public void Emit(int count) => particleCount += count;
    }

    // Editor drawing: nothing is drawn here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class ContextMenuItemAttribute : Attribute { public ContextMenuItemAttribute(string name, string function) { } }
}
