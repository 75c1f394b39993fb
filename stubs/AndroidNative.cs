// Stand-in for the Android native plugin: billing, AdMob, Google Play Games, share and rating. There
// is no device, store, ad network or sign-in service here. Billing sets up with success and an
// inventory where nothing is bought, and answers every purchase as not paid; only a test's own call
// (the internal bought set) can mark a product bought. The rest prints what it would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
    public class CEvent
    {
        public readonly string name;
        public readonly object data;
        public CEvent(string name, object data) { this.name = name; this.data = data; }
    }

    public class EventDispatcher : MonoBehaviour
    {
        readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

        public void addEventListener(string eventName, Action<CEvent> handler)
        {
            if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<CEvent>>();
            listeners[eventName].Add(handler);
        }

        public void removeEventListener(string eventName, Action<CEvent> handler)
        {
            if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
        }

        public void dispatch(string eventName, object data)
        {
            if (!listeners.ContainsKey(eventName)) return;
            foreach (Action<CEvent> handler in listeners[eventName].ToArray()) handler(new CEvent(eventName, data));
        }
    }
}

// Made once, on its own object that outlives scene loads.
public class SA_Singleton<T> : EventDispatcher where T : Component, new()
{
    protected static T _instance;

    public static T instance
    {
        get
        {
            if ((UnityEngine.Object)_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public readonly bool isSuccess;
    public readonly GooglePurchaseTemplate purchase;
    public BillingResult(bool isSuccess, string sku) { this.isSuccess = isSuccess; purchase = new GooglePurchaseTemplate { SKU = sku }; }
}

public class AndroidInventory
{
    public bool IsProductPurchased(string sku) { return AndroidInAppPurchaseManager.bought.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    // Written only by a test's own call.
    internal static readonly HashSet<string> bought = new HashSet<string>();
    public readonly AndroidInventory inventory = new AndroidInventory();

    public void loadStore() { Debug.Log("billing: store set up"); dispatch("on_billing_setup_finished", new BillingResult(true, null)); }
    public void retrieveProducDetails() { dispatch("on_retrieve_produc_finished", new BillingResult(true, null)); }
    public void consume(string sku) { Debug.Log("billing: nothing to consume for " + sku); }

    public void purchase(string sku)
    {
        Debug.Log("billing: purchase of " + sku + " not paid");
        dispatch("on_product_purchased", new BillingResult(false, sku));
    }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public bool IsInited { get; private set; }
    public string InterstisialUnitId { get; private set; }

    /// <summary>
    /// Init only sets IsInited and logs; unlike the AdMob plugin, no ad request goes out.
    /// </summary>
    public void Init(string bannersUnitId) { IsInited = true; Debug.Log("AdMob: set up with banner unit " + bannersUnitId); }
    public void SetInterstisialsUnitID(string unitId) { InterstisialUnitId = unitId; }
    public void LoadInterstitialAd() { Debug.Log("AdMob: interstitial loaded"); }
    public void ShowInterstitialAd() { Debug.Log("AdMob: interstitial shown"); }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

// Signs in locally.
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    bool signedIn;

    public static GPConnectionState state
    {
        get { return (UnityEngine.Object)_instance != null && _instance.signedIn ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED; }
    }

    public void connect()
    {
        if (signedIn) return;
        signedIn = true;
        Debug.Log("Google Play: signed in");
    }
}

// Keeps the best score of each leaderboard and the achievements reported.
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    readonly SortedDictionary<string, int> scores = new SortedDictionary<string, int>();
    readonly SortedDictionary<string, int> achievements = new SortedDictionary<string, int>();

    public void submitScoreById(string leaderboardId, int score)
    {
        int best;
        if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
        Debug.Log("Google Play: score " + score + " sent to " + leaderboardId);
    }

    public void reportAchievementById(string achievementId) { achievements[achievementId] = 1; }

    public void incrementAchievementById(string achievementId, int numsteps)
    {
        int steps;
        achievements.TryGetValue(achievementId, out steps);
        achievements[achievementId] = steps + numsteps;
    }

    public void ResetAllAchievements() { achievements.Clear(); Debug.Log("Google Play: achievements reset"); }

    public void showLeaderBoardsUI()
    {
        Debug.Log("Google Play leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
    }

    public void showAchievementsUI()
    {
        Debug.Log("Google Play achievements: " + string.Join(", ", achievements.Keys));
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        string image = texture ? " with a " + texture.width + "x" + texture.height + " image" : "";
        // Only logs the caption, message and image size; the plugin would open Android's share
        // chooser.
        Debug.Log("share \"" + caption + "\"" + image + ":\n" + message.Replace("\r", ""));
    }
}

public static class AndroidNativeUtility
{
    /// <summary>
    /// Only logs the address; the plugin would open the store's rating page.
    /// </summary>
    public static void OpenAppRatingPage(string url) { Debug.Log("rating page " + url); }
}
