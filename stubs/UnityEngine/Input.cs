// A plain stand-in for the Unity engine: keys, pressed by the host for one frame, and quitting.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Return, KeypadEnter, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Keypad1, Keypad2, Keypad3 }

    public static class Input
    {
        //Unity's names of the key codes, in their order
        static readonly string[] names = { "space", "return", "enter", "escape", "up", "down", "left", "right", "1", "2", "3", "[1]", "[2]", "[3]" };
        static readonly HashSet<string> pressed = new HashSet<string>();

        //the host presses a key by its name; it is down for the next frame only
        public static void Press(string name)
        {
            pressed.Add(name);
        }

        internal static void Release()
        {
            pressed.Clear();
        }

        public static bool GetKey(string name)
        {
            return pressed.Contains(name);
        }

        public static bool GetKeyDown(string name)
        {
            return pressed.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return pressed.Contains(names[(int)key]);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}
