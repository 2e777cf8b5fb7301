/*
 * Bridges the game to the Android activity: Awake fetches the current activity through the
 * UnityPlayer class and keeps this object alive across scene loads. Methods then call Java methods
 * on that activity by name. GameStart and the contact flag query run at startup, and PlayAd stores
 * a callback that OnAdPlayed runs later.
 */
using System;
using UnityEngine;

public class AndroidInterface : SingletonMonoBehaviour<AndroidInterface>
{
    AndroidJavaClass  jc;
    AndroidJavaObject jo;
    Action            onAdPlayed;
    public static bool contactUsControl = false;

    protected override void Awake ()
    {
        base.Awake();
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        DontDestroyOnLoad(gameObject);

        GameStart();
        ContactUsControl();
    }

    void Update ()
    {
        // Unity reports the Android back button as Escape, so pressing back calls Quit.
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }
    }

    public void GameStart ()
    {
        jo.Call("GameStart");
    }

    public void GameFinish ()
    {
        jo.Call("GameFinish");
    }

    public void Quit ()
    {
        jo.Call("Quit");
    }

    public void PlayAd (Action onAdPlayed)
    {
        this.onAdPlayed = onAdPlayed;
        jo.Call("PlayAd");
    }

    /// <summary>
    /// Runs the callback stored by the most recent PlayAd.
    /// </summary>
    public void OnAdPlayed ()
    {
        onAdPlayed.Invoke();
    }

    public void ContactUsControl ()
    {
        contactUsControl = jo.Call<bool>("ContactUsControl");
    }
}
