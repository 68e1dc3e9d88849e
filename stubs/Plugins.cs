// Stand-ins for the outside plug-ins the game's scripts use, none of which can be had here:
// NGUI's UIEventListener, UIButton and UILabel (a small working replacement), iTween.FadeTo (really
// fades), the UnityScript.Lang namespace (a small stand-in), and the services that are not rebuilt:
// Google Play Games (sign-in always succeeds, scores are kept per leaderboard in memory), AdMob and
// Google Analytics (they print what they are asked to do).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>NGUI: hands the OnClick and OnDrag messages of a button on to its delegates.</summary>
public sealed class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public VoidDelegate onClick;
    public VectorDelegate onDrag;
    void OnClick() => onClick?.Invoke(gameObject);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}

/// <summary>NGUI: a disabled button has its collider off, so it takes no taps.</summary>
public sealed class UIButton : MonoBehaviour
{
    public bool isEnabled
    {
        get => gameObject.collider && gameObject.collider.enabled;
        set => gameObject.collider.enabled = value;
    }
}

/// <summary>NGUI: a text label.</summary>
public sealed class UILabel : MonoBehaviour
{
    public string text;
    public int fontSize;
}

/// <summary>iTween: FadeTo moves the alpha of the target's renderers to a value over a time.</summary>
public sealed class iTween : MonoBehaviour
{
    float from, to, duration, elapsed;

    public static void FadeTo(GameObject target, float alpha, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.GetComponentInChildren<Renderer>().material.color.a;
        tween.to = alpha;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float part = Math.Min(1, elapsed / duration);
        foreach (var r in gameObject.GetComponentsInChildren<Renderer>()) r.material.color.a = from + (to - from) * part;
        if (part >= 1) Destroy(this);
    }
}

/// <summary>AdMob, an ad service: not rebuilt, it prints what it is asked to do.</summary>
public sealed class AdMobManager
{
    public static readonly AdMobManager instance = new();
    public void show() => Engine.Say("ad: show");
    public void hide() => Engine.Say("ad: hide");
    public void refresh() => Engine.Say("ad: refresh");
}

/// <summary>Google Analytics, an analytics service: not rebuilt, it prints each screen logged.</summary>
public sealed class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;
    void Awake() => instance = this;
    public void LogScreen(string title) => Engine.Say("analytics: screen " + title);
}

namespace GooglePlayGames
{
    /// <summary>Google Play Games, a sign-in service: not rebuilt. Sign-in succeeds; scores are kept per leaderboard.</summary>
    public sealed class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new();
        readonly Dictionary<string, long> best = new();
        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Engine.Say("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) best[board] = Math.Max(score, best.GetValueOrDefault(board));
            Engine.Say($"Play Games: score {score} for {board} " + (authenticated ? "reported" : "refused, not signed in"));
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Engine.Say($"Play Games: leaderboard {board}: " + (best.TryGetValue(board, out var score) ? "best " + score : "no score"));
    }
}

namespace UnityScript.Lang
{
    /// <summary>The converted scripts import this namespace and use nothing from it.</summary>
    static class Namespace { }
}
