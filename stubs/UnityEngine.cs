// Plain stand-in for the Unity engine: only what TownLife calls.
using System.Collections.Generic;
using System.Linq;
using static System.Math;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        /// <summary>
        /// A zero vector divides by zero here and gives NaN components, unlike Unity, which returns
        /// the zero vector.
        /// </summary>
        public Vector3 normalized => this * (1 / Distance(this, default));
        public static float Distance(Vector3 a, Vector3 b) => (float)Sqrt(Pow(a.x - b.x, 2) + Pow(a.y - b.y, 2) + Pow(a.z - b.z, 2));
        public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";
    }

    public struct Vector2 { public float x, y; public static Vector2 operator *(Vector2 a, float f) => new() { x = a.x * f, y = a.y * f }; }

    public class Object
    {
        static readonly List<Object> Live = new(); protected Object() => Live.Add(this);
        public static T[] FindObjectsByType<T>() where T : Object => Live.OfType<T>().ToArray();
        /// <summary>
        /// Removal happens at once here, unlike Unity, which destroys the object after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(Object o) => Live.Remove(o);
    }

    public class Transform { public Vector3 position; }

    public class GameObject : Object { public Transform transform = new(); public T AddComponent<T>() where T : Component, new() => new T { gameObject = this }; }

    public class Component : Object
    {
        public GameObject gameObject; public Transform transform => gameObject.transform;
        public bool TryGetComponent<T>(out T component) where T : Component => (component = FindObjectsByType<T>().FirstOrDefault(c => c.gameObject == gameObject)) != null;
    }

    public class MonoBehaviour : Component { }

    /// <summary>
    /// Writable here, unlike Unity's read-only Time.time, so callers can advance the clock by hand.
    /// </summary>
    public static class Time { public static float time; }

    public static class Random
    {
        static readonly System.Random R = new();
        public static float Range(float min, float max) => min + (float)R.NextDouble() * (max - min);
        public static Vector2 insideUnitCircle { get { double r = Sqrt(R.NextDouble()), a = R.NextDouble() * 2 * PI; return new() { x = (float)(r * Cos(a)), y = (float)(r * Sin(a)) }; } }
    }
}
