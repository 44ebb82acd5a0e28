// Stand-in for the Unity engine: time, settings, devices and services. Devices print one line when used.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Returns the raw deltaTime, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale = 1;
        /// <summary>Frames per second of the player loop; 0 means the default 60.</summary>
        public static int captureFramerate;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>Set by the host before the first scene loads.</summary>
        public static string persistentDataPath = ".";
        public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
    }

    /// <summary>Kept in a file in persistentDataPath, written on every change, so values last between starts.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out string value) ? value : ""; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class QualitySettings
    {
        private static int s_Level = 3;

        public static void IncreaseLevel(bool applyExpensiveChanges = false) { SetLevel(Math.Min(s_Level + 1, 5)); }
        public static void DecreaseLevel(bool applyExpensiveChanges = false) { SetLevel(Math.Max(s_Level - 1, 0)); }

        private static void SetLevel(int level)
        {
            s_Level = level;
            Console.WriteLine("quality level " + level);
        }
    }

    public static class Input
    {
        /// <summary>Set by the host; a device lying flat, face up, reads (0, 0, -1).</summary>
        public static Vector3 acceleration = new Vector3(0, 0, -1);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480, whereas Unity reports the size of the real display or window.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1
    }

    public class RenderTexture : Object
    {
        /// <summary>
        /// Width, height and depth are dropped. Unity keeps them as the texture's size and
        /// depth-buffer bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }

        /// <summary>Frees the texture's GPU memory; nothing is drawn here, so there is none.</summary>
        public void Release() { }
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
        public RenderTexture targetTexture;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }
    }

    /// <summary>Blank placeholder art: only a name.</summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Pause, since no clip ever ends here. In Unity it turns false
        /// when the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; Console.WriteLine("audio " + name + ": play " + clip?.name); }
        public void Pause() { isPlaying = false; Console.WriteLine("audio " + name + ": pause"); }
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("audio " + name + ": " + clip?.name); }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Console.WriteLine("animator " + this.name + ": " + name); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
    }

    public class Collision
    {
        public Collider collider;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        public bool allowSceneActivation = true;
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; an unknown name prints an error and changes nothing.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.HasScene(sceneName))
            {
                Engine.s_PendingScene = sceneName;
            }
        }

        /// <summary>Loads at the end of the first frame in which allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { m_Scene = sceneName };
            if (Engine.HasScene(sceneName))
            {
                Engine.s_AsyncLoads.Add(operation);
            }
            return operation;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
