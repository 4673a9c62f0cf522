// Plain stand-in for Unity's Input: state the host sets (axes, key taps), written from the game's calls
// (not the vendor's code). Host-only API: SetAxis, PressKey; FrameLoop calls EndFrame at the end of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        JoystickButton0 = 330,
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static void SetAxis(string name, float value) { axes[name] = value; }

        // A tap: the key goes down and up within the next frame.
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        internal static void EndFrame() { pressed.Clear(); }

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyUp(KeyCode key) => pressed.Contains(key);
    }
}
