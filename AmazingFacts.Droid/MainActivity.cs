/*
 * Launches the app as a portrait-only activity: it sets the tab and toolbar layouts, initialises
 * the Mobile Ads SDK with the app ID, starts Xamarin.Forms, loads the shared App and then
 * initialises the carousel renderer.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using AmazingFacts.Droid;
using Android.Gms.Ads;
using CarouselView.FormsPlugin.Android;

namespace AmazingFacts.Droid
{
    [Activity(Label = "Interesting Facts", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, 
        ConfigurationChanges = ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

         
            base.OnCreate(savedInstanceState);
            MobileAds.Initialize(ApplicationContext,"ca-app-pub-0000000000000000~0000000000");
            // Forms must be initialised before LoadApplication constructs the shared App.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
            CarouselViewRenderer.Init();
        }
    }
}
