// Stand-in for the Unity engine's services and small components: only the members that the
// game's scripts call, plus the input, screen width and level builders that the start sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // Set by the start for the next frame, cleared after it.
        public static bool buttonDown, buttonUp;

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
    }

    public static class Screen
    {
        public static int width;
    }

    // Kept for the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return prefs.ContainsKey(key) ? (int)prefs[key] : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return prefs.ContainsKey(key) ? (float)prefs[key] : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
    }

    public static class Application
    {
        // The builders of the levels, registered by the start.
        public static Dictionary<int, Action> levels = new Dictionary<int, Action>();

        public static void LoadLevel(int index)
        {
            foreach (GameObject go in Engine.objects.ToArray()) Engine.Remove(go);
            levels[index]();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public float pitch = 1;
    }

    public class AnimationState
    {
        public string name;
        public float length;
    }

    public class Animation : Component
    {
        public List<AnimationState> clips = new List<AnimationState>();
        public string playing;

        public AnimationState this[string name] { get { return clips.Find(s => s.name == name); } }
        public bool Play(string animation)
        {
            playing = animation;
            return this[animation] != null;
        }
    }

    // A box of the given size around the object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityScript.Lang
{
    public class Array : System.Collections.ArrayList
    {
    }
}

namespace Boo.Lang
{
    // Empty: only so that the scripts' usings compile.
    public class Builtins
    {
    }
}
