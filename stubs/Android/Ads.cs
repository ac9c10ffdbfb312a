// Plain stand-in for Google Mobile Ads (Android.Gms.Ads): no ad service is reached. LoadAd marks
// the ad loaded and calls its listener's OnAdLoaded, as the SDK does when an ad arrives; a loaded
// banner and an interstitial's Show print a line naming their ad unit.
using System;
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode) =>
            Console.WriteLine($"ads SDK initialised for {applicationCode}");
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener
    {
        public virtual void OnAdLoaded() { }
    }

    public class AdView : Views.View
    {
        public AdView(Context context) { }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest request) => Console.WriteLine($"banner ad {AdUnitId} loaded");

        public override string ToString() => $"banner ad {AdUnitId}";
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        }

        public void Show() => Console.WriteLine($"interstitial ad {AdUnitId} shown");
    }
}
