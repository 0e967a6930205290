// Stand-in for the Unity engine (not rebuilt): only the members that the game's scripts, the example and the tests call.
// GameObject runs its components' lifecycle methods by reflection as the engine does; Frame plays the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public static void print(object message) => Debug.Log(message);

        internal bool Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }
    }

    public class GameObject
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here even on an inactive object. Unity calls Awake only once the object
            // is active.
            component.Call("Awake");
            if (activeSelf) component.Call("OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : class => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Unity logs nothing on SetActive. This line exists only in the stub.
            Debug.Log(name + (value ? " shown" : " hidden"));
            foreach (MonoBehaviour component in components) component.Call(value ? "OnEnable" : "OnDisable");
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour component in components.ToArray()) received |= component.Call(methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    // The engine's player loop: Step runs Start on the components not yet started, then what was queued before it began.
    public static class Frame
    {
        static List<Action> queued = new List<Action>();

        public static void Next(Action action) => queued.Add(action);

        public static void Step()
        {
            List<Action> due = queued;
            queued = new List<Action>();
            foreach (MonoBehaviour component in GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).Where(c => !c.started).ToList())
            {
                component.started = true;
                component.Call("Start");
            }
            foreach (Action action in due) action();
        }

        // The app quits: its objects are disabled and dropped, and the SDKs' in-memory state goes with them.
        public static void Reset()
        {
            foreach (GameObject o in GameObject.scene) o.SetActive(false);
            GameObject.scene.Clear();
            queued.Clear();
            Facebook.Unity.FB.IsInitialized = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory, so values survive Frame.Reset but not the end of the process. Unity
        /// saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Social
    {
        /// <summary>
        /// This stays null until PlayGamesPlatform.Activate, so Social calls before then throw
        /// NullReferenceException. Unity starts with a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
