// Stand-in for UnityScript's runtime library: its Array and parseInt.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly ArrayList items;

        private Array(System.Array source) { items = new ArrayList(source); }

        public static explicit operator Array(System.Array source) { return new Array(source); }

        public void Sort() { items.Sort(); }

        public int length { get { return items.Count; } }
        public int Count { get { return items.Count; } }
        /// <summary>
        /// This is read-only here, while UnityScript's Array also lets an element be set.
        /// </summary>
        public object this[int index] { get { return items[index]; } }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) { return int.Parse(value); }
    }
}
