// Stand-in for the Unity engine, not Unity itself: the components the game's scripts use. A
// transform has no rotation or scale of its own in world space: its position is its parent's
// position plus its local position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => EngineLoop.Step(this, routine);
        public void Invoke(string methodName, float time) => EngineLoop.Schedule(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.Schedule(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => EngineLoop.Cancel(this, methodName);
        public static void print(object message) => Console.WriteLine(message);

        // Messages such as Update or OnTriggerEnter2D are found by name, private ones included.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Unity's SetParent keeps the world position and accepts null to unparent. This stub keeps
        /// the local position, so the world position moves, and a null parent throws.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public Vector3 TransformPoint(Vector3 point) => position + point;
    }

    public class RectTransform : Transform { }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { public Camera worldCamera; }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size; }
    public class Rigidbody2D : Component { public float gravityScale = 1; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private float end = -1;

        public bool isPlaying => Time.time < end;

        /// <summary>
        /// This stub also prints the clip's name to standard output, which Unity does not do.
        /// </summary>
        public void Play()
        {
            end = Time.time + clip.length;
            Console.WriteLine("sound " + clip.name);
        }

        public void Stop() => end = -1;
    }
}
