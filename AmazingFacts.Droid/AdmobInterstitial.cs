/*
 * Fulfils the shared IAdmobInterstitial service on Android, registered with the Xamarin.Forms
 * DependencyService. Show creates a fresh ad for the given unit, attaches a listener holding that
 * ad, then requests it; the listener shows the ad once loading finishes.
 */
using Android.App;
using Android.Gms.Ads;
using AmazingFacts.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(AmazingFacts.Droid.AdmobInterstitial))]
namespace AmazingFacts.Droid
{
    public class AdmobInterstitial : AmazingFacts.IAdmobInterstitial
    {
        private InterstitialAd _ad;

        public void Show(string adUnit)
        {
            Android.Content.Context context = Application.Context;

            _ad = new InterstitialAd(context);
            _ad.AdUnitId = adUnit;
            var adListener = new InterstitialAdListener(_ad);
            adListener.OnAdLoaded();
            _ad.AdListener = adListener;
            var adParams = new AdRequest.Builder();
            
            _ad.LoadAd(adParams.Build());
        }
    }

    public class InterstitialAdListener : AdListener
    {
        private readonly InterstitialAd _ad;

        public InterstitialAdListener(InterstitialAd ad)
        {
            _ad = ad;
        }
        
        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            // The ad is shown only when it reports itself loaded; otherwise nothing happens.
            if (_ad.IsLoaded)
            {
                _ad.Show();
            }
        }
    }
}
