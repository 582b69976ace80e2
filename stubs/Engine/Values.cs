// Stand-in for the Unity engine's value types: vectors, rotation, colour, rectangle, ray and maths.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector2
    {
        public float x, y;
    }

    /// <summary>Holds Euler angles; no rotation maths is needed here.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }

        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
    }

    /// <summary>
    /// This ray has no origin or direction, unlike Unity's Ray.
    /// </summary>
    public struct Ray { }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is kept, while Unity's hit also gives a point, normal and distance.
        /// </summary>
        public Collider collider;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
    }
}
