/*
 * Stand-in for Standard Assets' CrossPlatformInputManager (not its code): virtual axes and buttons
 * that the on-screen controls set (here the start) and the scripts read. Down and Up hold for the
 * next frame only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => downFrame.TryGetValue(name, out int f) && f == Engine.frame;
        public static bool GetButtonUp(string name) => upFrame.TryGetValue(name, out int f) && f == Engine.frame;

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetButtonDown(string name) { if (held.Add(name)) downFrame[name] = Engine.frame + 1; }
        public static void SetButtonUp(string name) { if (held.Remove(name)) upFrame[name] = Engine.frame + 1; }

        internal static void Reset() { axes.Clear(); held.Clear(); downFrame.Clear(); upFrame.Clear(); }
    }
}
