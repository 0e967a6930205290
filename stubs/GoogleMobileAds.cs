// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): a load ends on the next frame, loaded, or failed
// when the ad unit id is empty; showing a loaded ad raises its events and uses it up. A destroyed ad raises nothing more.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class FullScreenAd
    {
        bool loaded;
        protected bool destroyed;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Only an empty id fails here. The real SDK can also fail a load for network errors or no
        /// fill.
        /// </summary>
        protected void Load(string adUnitId) => Frame.Next(() =>
        {
            if (destroyed) return;
            if (string.IsNullOrEmpty(adUnitId))
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid request: no ad unit id" });
                return;
            }
            loaded = true;
            Debug.Log(GetType().Name + " loaded: " + adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log(GetType().Name + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Played();
        }

        protected virtual void Played() { }
    }

    public class InterstitialAd : FullScreenAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(adUnitId);

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("InterstitialAd destroyed");
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted, OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        /// <summary>
        /// In the real SDK these events follow the user watching and closing the video. Here all
        /// three fire at once inside Show, and the reward is always given.
        /// </summary>
        protected override void Played()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
