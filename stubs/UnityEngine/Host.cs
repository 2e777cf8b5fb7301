// Stand-in for the Unity engine's scene loading, UI and Assertions, and for the Android activity
// that hosts the game (a device host, not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Action next;

        /// <summary>For the host: the next build index, with the code that creates the scene's objects.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string name)
        {
            LoadScene(scenes.FindIndex(s => s.name == name));
        }

        public static void LoadScene(int buildIndex)
        {
            var scene = scenes[buildIndex];
            next = () =>
            {
                Console.WriteLine("[scene " + scene.name + "]");
                scene.build();
            };
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            /// <summary>A click.</summary>
            public void Invoke()
            {
                listeners.ForEach(l => l());
            }
        }
    }

    /// <summary>No UI: setting the text prints it.</summary>
    public class Text : Component
    {
        string value;

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                Console.WriteLine(value);
            }
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

namespace UnityEngine
{
    /// <summary>The Android activity: each call is printed and recorded.</summary>
    public class AndroidJavaObject
    {
        public readonly List<string> calls = new List<string>();

        /// <summary>"Quit" ends the player; "PlayAd" answers once the ad has played, as UnitySendMessage
        /// does, with OnAdPlayed on the object named AndroidInterface.</summary>
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName);
            calls.Add(methodName);
            if (methodName == "Quit")
            {
                Player.quit = true;
            }
            if (methodName == "PlayAd")
            {
                GameObject.Find("AndroidInterface").GetComponent<MonoBehaviour>().Invoke("OnAdPlayed", 0);
            }
        }

        /// <summary>Answers the type's default: false for ContactUsControl.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        internal static AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        /// <summary>"currentActivity" of com.unity3d.player.UnityPlayer.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)currentActivity;
        }
    }
}
