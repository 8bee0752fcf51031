// Plain stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad is fetched or shown.
// A banner prints where it would sit and, on a later frame, reports loaded, or failed when its
// unit id is empty.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("[ads] MobileAds initialized, app id " + appId);
    }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        readonly string name;
        AdSize(string name) { this.name = name; }
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
        public override string ToString() => name;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdSize size;
        AdPosition position;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[ads] banner " + size + " at " + position + ", unit id '" + adUnitId + "'");
            Host.EachFrame(() =>
            {
                if (destroyed) return false;
                if (string.IsNullOrEmpty(adUnitId))
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
                else
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                return false;
            });
        }

        public void SetPosition(AdPosition adPosition)
        {
            position = adPosition;
            Debug.Log("[ads] banner moved to " + position);
        }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("[ads] banner removed");
        }

        public override string ToString() => size + " at " + position;
    }
}
