// Stand-in for the Google Mobile Ads plugin (with AppLovin mediation). Plain, headless: ads "load" at once
// and "play" at once; every event is raised synchronously on the caller's thread. An interstitial is used once: a
// shown one loads no other ad. ADS_NO_FILL, when set, names a part of the ad unit ids that get no ad (their
// loads fail), as a network with nothing to serve them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }
    public enum AdPosition { Top }

    public class AdRequest
    {
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class Reward : EventArgs { public string Type; public double Amount; }

    // The stand-in's own base: what the three ad kinds share (load, open, fail, close).
    public abstract class Ad
    {
        public static string NoFill = Environment.GetEnvironmentVariable("ADS_NO_FILL");
        protected string adUnitId;
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load(AdRequest request, string refusal = null)
        {
            refusal ??= !string.IsNullOrEmpty(NoFill) && adUnitId.Contains(NoFill) ? "No fill" : null;
            if (refusal != null)
            {
                Debug.Log($"[Ads] {GetType().Name} {adUnitId} failed to load: {refusal}");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = refusal });
                return;
            }
            loaded = true;
            Debug.Log($"[Ads] {GetType().Name} {adUnitId} loaded ({string.Join(",", request.Extras)})");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        // Consumes the loaded ad and raises OnAdOpening; with none loaded raises OnAdFailedToLoad instead.
        protected bool Open()
        {
            if (!loaded)
            {
                Debug.Log($"[Ads] {GetType().Name} {adUnitId}: no ad loaded");
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad loaded" });
                return false;
            }
            loaded = false;
            Debug.Log($"[Ads] {GetType().Name} {adUnitId} shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close() { Debug.Log($"[Ads] {GetType().Name} {adUnitId} closed"); OnAdClosed?.Invoke(this, EventArgs.Empty); }

        public void Destroy() { loaded = false; Debug.Log($"[Ads] {GetType().Name} {adUnitId} destroyed"); }

        protected void ClearBase() { OnAdLoaded = OnAdOpening = OnAdClosed = OnAdLeavingApplication = null; OnAdFailedToLoad = null; }
    }

    public class BannerView : Ad
    {
        readonly AdSize size;
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.size = size; this.position = position; }
        public void LoadAd(AdRequest request) { Load(request); Debug.Log($"[Ads] banner {size} showing at {position}"); }
        public void Hide() => Debug.Log($"[Ads] banner {adUnitId} hidden");
    }

    public class InterstitialAd : Ad
    {
        bool shown;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load(request, shown ? "This interstitial was shown already: a new one loads the next ad" : null);
        public void Show() { if (Open()) { shown = true; Close(); } }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { this.adUnitId = adUnitId; Load(request); }

        public void Show()
        {
            if (!Open()) return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            Debug.Log($"[Ads] video {adUnitId} watched to the end: rewarded");
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }

        // Not in the plugin: the stand-in's own way to drop every handler added so far (AdsManager.InitReward and
        // View call it before adding their handlers for the next load or show).
        public void Clear() { ClearBase(); OnAdStarted = null; OnAdRewarded = null; }
    }
}

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static void SetHasUserConsent(bool consent) => Debug.Log("[Ads] AppLovin user consent: " + consent);
        public static void SetIsAgeRestrictedUser(bool restricted) => Debug.Log("[Ads] AppLovin age restricted: " + restricted);
    }
}
