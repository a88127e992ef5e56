// Stand-in for the game engine's input (namespace UnityEngine): the host sets held keys, mouse
// button 0, the mouse position and touches before a frame; Down and Up come from the last frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Space, Escape, Z }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        /// <summary>Keys held now, by name ("space", "z").</summary>
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static bool mouseButton;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        static readonly HashSet<string> lastKeys = new HashSet<string>();
        static bool lastMouseButton;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>
        /// An unknown key name simply reads as not pressed in this stub, while Unity throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) => keys.Contains(name) && !lastKeys.Contains(name);
        public static bool GetKeyUp(string name) => !keys.Contains(name) && lastKeys.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString().ToLowerInvariant());

        /// <summary>
        /// Only mouse button 0 exists in this stub; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !lastMouseButton;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseButton && lastMouseButton;

        internal static void EndFrame()
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            lastMouseButton = mouseButton;
        }

        internal static void Reset()
        {
            keys.Clear();
            mouseButton = false;
            mousePosition = Vector3.zero;
            touches = new Touch[0];
            EndFrame();
        }
    }
}
