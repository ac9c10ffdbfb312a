/*
 * Shows the shared AdmobBannerView on Android as a native banner AdView, registered through the
 * assembly-level renderer export.
 */
using Android.Content;
using Android.Gms.Ads;
using AmazingFacts.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AmazingFacts.AdmobBannerView), typeof(AmazingFacts.Droid.AdmobBanner))]
namespace AmazingFacts.Droid
{
    public class AdmobBanner : ViewRenderer<AdmobBannerView, AdView>
    {
      
        protected override void OnElementChanged(ElementChangedEventArgs<AdmobBannerView> e)
        {
            base.OnElementChanged(e);
            
            // Control stays null only until SetNativeControl runs, so the banner is created and
            // its ad requested once per renderer, not on every element change.
            if (Control == null)
            {
                var adView = new AdView(Forms.Context);
                adView.AdSize = AdSize.Banner;
                adView.AdUnitId = "ca-app-pub-0000000000000000/0000000000";
                var adParams = new AdRequest.Builder ();
                adView.LoadAd(adParams.Build ());

                SetNativeControl(adView);
            }
        }
    }
}
