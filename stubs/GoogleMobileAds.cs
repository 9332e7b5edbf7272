/*
 * Stand-in for the mobile ads SDK (GoogleMobileAds.Api), with no network: a loaded interstitial
 * only logs that it was shown, and counts it.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string appId { get; private set; }

        public static void Initialize(string appId)
        {
            MobileAds.appId = appId;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        /// <summary>How many interstitials were shown in this run.</summary>
        public static int shownCount { get; private set; }

        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = request != null;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            shownCount++;
            Debug.Log("Interstitial ad " + adUnitId + " shown");
        }
    }
}
