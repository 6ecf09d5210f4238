// Stand-in for Unity (UnityEngine): Input, answered from the keys Engine.Step is told are held.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private const int Size = 512;
        private static bool[] now = new bool[Size];
        private static bool[] before = new bool[Size];
        private static bool anyDown;

        public static bool GetKey(KeyCode key)
        {
            int k = (int)key;
            return k > 0 && k < Size && now[k];
        }

        // Held this frame and not in the previous one.
        public static bool GetKeyDown(KeyCode key)
        {
            int k = (int)key;
            return k > 0 && k < Size && now[k] && !before[k];
        }

        // Held in the previous frame and not in this one.
        public static bool GetKeyUp(KeyCode key)
        {
            int k = (int)key;
            return k > 0 && k < Size && !now[k] && before[k];
        }

        public static bool anyKeyDown
        {
            get { return anyDown; }
        }

        /// <summary>
        /// Unity reads the devices itself; here each call is one frame: the previous frame's keys
        /// become before, and only keys listed in held, codes 1 to 511, count as held.
        /// </summary>
        internal static void SetHeld(IEnumerable<KeyCode> held)
        {
            bool[] swap = before;
            before = now;
            now = swap;
            System.Array.Clear(now, 0, Size);
            if (held != null)
            {
                foreach (KeyCode key in held)
                {
                    int k = (int)key;
                    if (k > 0 && k < Size)
                    {
                        now[k] = true;
                    }
                }
            }
            anyDown = false;
            for (int k = 1; k < Size; k++)
            {
                if (now[k] && !before[k])
                {
                    anyDown = true;
                    break;
                }
            }
        }

        internal static void Clear()
        {
            System.Array.Clear(now, 0, Size);
            System.Array.Clear(before, 0, Size);
            anyDown = false;
        }
    }
}
