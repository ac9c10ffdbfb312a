/*
 * Page code-behind whose tap handlers either pass a share message to the platform's IShare service
 * or hand one of three fixed addresses to the system to open.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AmazingFacts
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class rate : ContentPage
	{
		public rate()
		{
			InitializeComponent();
		}

		void OnTapGestureRecognizerTapped1(object sender, EventArgs e)
		{
			// The share text embeds the same store address that the next handler opens.
			DependencyService.Get<IShare>().Show("Interesting Facts", "Hi This app is really awesome contains lot of amazing facts which you are unaware of.I hope you will enjoy https://play.google.com/store/apps/details?id=com.sampledev.factsapp", "");

		}
		void OnTapGestureRecognizerTapped(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.sampledev.factsapp"));

		}

		void OnTapGestureRecognizerTapped2(object sender, EventArgs e)
		{
			// Opens a web page rather than a store listing.
			Device.OpenUri(new Uri("https://apps.sampledev.example/interesting-facts"));

		}

		void OnTapGestureRecognizerTapped3(object sender, EventArgs e)
		{
			// Opens the developer's listing rather than this app's.
			Device.OpenUri(new Uri("https://play.google.com/store/apps/developer?id=Sample+Dev+Studio"));

		}
	}
}
