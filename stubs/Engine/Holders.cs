// Stand-in for the Unity engine's rendering, physics, animation and editor drawing: plain holders of values that draw nothing.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public float depth;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Host.Live().Where(g => g.active && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        /// <summary>
        /// The position is ignored and a default ray comes back, while Unity builds a ray from this
        /// camera through that screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }

    public static class Physics
    {
        /// <summary>Hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    /// <summary>Keeps the name that it was asked to play.</summary>
    public class Animation : Behaviour
    {
        private string playing;

        public bool Play(string name)
        {
            playing = name;
            // Any name counts as played here, while Unity returns false when the animation has no
            // clip of that name.
            return true;
        }

        public bool IsPlaying(string name) { return playing == name; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture { }

    public static class GUI
    {
        public static int depth { get; set; }
        public static Color color { get; set; } = Color.white;

        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
