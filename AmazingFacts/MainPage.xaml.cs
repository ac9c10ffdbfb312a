/*
 * Builds the home screen. The constructor, when a connection is present, reads fact entries from a
 * Firebase Realtime Database node and downloads each entry's image as bytes for the carousel. It
 * then fetches a promotion message and a rating prompt, and reveals their panels only when the
 * filtered lists are non-empty. A spinner shows during loading and is hidden on success or on any
 * exception; on an exception the carousel is also collapsed to zero height. The bottom sheet btm
 * is sized once from the first layout pass and later opened with a category name chosen by which
 * image was tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Firebase.Database;
using Firebase.Database.Query;
using Xamarin.Essentials;
using CarouselView.FormsPlugin.Abstractions;
using Xam.Forms.VideoPlayer;
using System.Net.Http;
using Xamarin.Forms.PancakeView;
using Plugin.Connectivity;
using Xamarin.Forms.Xaml;

namespace AmazingFacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Created in the constructor and set as the bottom sheet's binding context, so btm binds
        /// against it rather than against the page.
        /// </summary>
        MainViewModel vm;
        /// <summary>
        /// Size allocation can run many times, for example on rotation. The IsInitiated guard means
        /// btm is initialised only with the first width and height received, and later size changes
        /// do not re-run Init.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (!btm.IsInitiated)
                btm.Init(height, width);
        }

        /// <summary>
        /// Reads every child under interestingFacts in a single fetch, with no live subscription.
        /// Only imageUrl, title and videoUrl are copied into new objects, and the Firebase keys are
        /// dropped.
        /// </summary>
        public async Task<List<interestingFacts>> GetFactVideos()
        {
            return (await new FirebaseClient("https://facts-db.example/")
                    .Child("interestingFacts").OnceAsync<interestingFacts>()).Select(item => new interestingFacts
                    {
                        imageUrl = item.Object.imageUrl,
                        title = item.Object.title,
                        videoUrl = item.Object.videoUrl



                    }).ToList();
        }

        string link = "";
        /// <summary>
        /// Holds downloadLink from the first server message. It stays empty until that message has
        /// loaded, and Button_Clicked builds its Uri from this value.
        /// </summary>
        string appLink1 = "";
        public MainPage()
        {

            InitializeComponent();
            vm = new MainViewModel();
            btm.BindingContext = vm;
            if (CrossConnectivity.Current.IsConnected)
            {

                // The loading work is posted to the main thread, so code after each await can set
                // UI properties directly. The constructor returns before any data arrives.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        pbar1.IsRunning = true;
                        pbar1.IsVisible = true;
                        List<interestingFacts1> carouselItems = new List<interestingFacts1>();
                        var videos = await GetFactVideos();

                        // Images are downloaded one at a time, each awaited before the next
                        // starts. If a single download throws, control jumps to the catch before
                        // ItemsSource is assigned, so the carousel receives no items at all.
                        foreach (var i in videos)
                        {
                            var httpClient = new HttpClient();
                            var bytes = await httpClient.GetByteArrayAsync(i.imageUrl);
                            carouselItems.Add(new interestingFacts1 { imageUrl = bytes, title = i.title, videoUrl = i.videoUrl });
                        }
                        castList.ItemsSource = carouselItems;
                        // Only messages[0] is used. GetServerMessage has already kept just the
                        // entries whose isvisible equals "facts", so the first matching node in
                        // the returned order drives the panel.
                        var messages = await GetServerMessage();
                        if (messages.Count() > 0)
                        {
                            pan1.IsVisible = true;
                            // The two checks exclude each other. The video shows only when a video
                            // URL is present and the image URL is empty, and the image shows only
                            // in the reverse case. If both or neither are set, neither branch runs
                            // and the XAML defaults for videoPlayer1 and img1 remain, while the
                            // message text is still filled in.
                            if (!string.IsNullOrEmpty(messages[0].videoUrl) && string.IsNullOrEmpty(messages[0].imageUrl))
                            {
                                videoPlayer1.IsVisible = true;
                                img1.IsVisible = false;
                                var videoSource = new UriVideoSource();
                                videoSource.Uri = messages[0].videoUrl;
                                videoPlayer1.Source = videoSource;

                            }
                            if (string.IsNullOrEmpty(messages[0].videoUrl) && !string.IsNullOrEmpty(messages[0].imageUrl))
                            {
                                videoPlayer1.IsVisible = false;
                                img1.IsVisible = true;
                                videoPlayer1.Stop();
                                img1.Source = messages[0].imageUrl;
                            }
                            msg.Text = messages[0].message;
                            name.Text = messages[0].appName;
                            appLink1 = messages[0].downloadLink;

                        }
                        // The rating panel pan2 appears only if at least one rating with appName
                        // "facts" exists, and its text comes from the first such rating.
                        var ratings = await GetRatingMessage();
                        if (ratings.Count() > 0)
                        {
                            txt9.Text = ratings[0].message;
                            pan2.IsVisible = true;
                        }


                        pbar1.IsRunning = false;
                        pbar1.IsVisible = false;
                    }
                    catch (Exception e)
                    {
                        // Any failure collapses the carousel and hides the spinner through a
                        // further main-thread post. The exception itself is not shown to the user.
                        castList.HeightRequest = 0;
                        Device.BeginInvokeOnMainThread(() =>
                        {


                            pbar1.IsRunning = false;
                            pbar1.IsVisible = false;

                        });
                    }
                });
            }
            else
            {
                // Without a connection nothing is fetched: the carousel is collapsed and an alert
                // is raised without awaiting it.
                castList.HeightRequest = 0;
                DisplayAlert("Alert", "No internet connectivity", "Ok");
            }


        }

        /// <summary>
        /// The whole rating node is downloaded and then filtered on the client. Only message and
        /// appName are kept.
        /// </summary>
        public async Task<List<rating>> GetRatingMessage()
        {
            return (await new FirebaseClient(baseUrl: "https://facts-db.example/")
                         .Child("rating").OnceAsync<rating>()).Select(item => new rating
                         {
                             message = item.Object.message,
                             appName = item.Object.appName


                         }).Where(i => i.appName == "facts").ToList();
        }
        /// <summary>
        /// Follows the same pattern as GetRatingMessage, but here the isvisible field is compared
        /// with "facts". appName is used only as display text for name.Text.
        /// </summary>
        public async Task<List<serverMessage2>> GetServerMessage()
        {
            return (await new FirebaseClient(baseUrl: "https://facts-db.example/")
                         .Child("serverMessage2").OnceAsync<serverMessage2>()).Select(item => new serverMessage2
                         {
                             imageUrl = item.Object.imageUrl,
                             message = item.Object.message,
                             appName = item.Object.appName,
                             isvisible = item.Object.isvisible,
                             videoUrl = item.Object.videoUrl,
                             downloadLink = item.Object.downloadLink

                         }).Where(i => i.isvisible == "facts").ToList();
        }
        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            Launcher.OpenAsync(new Uri(appLink1));
        }

        void OnTapGestureRecognizerTapped3(System.Object sender, System.EventArgs e)
        {
            // Closing the message panel also stops the player, so a video does not keep playing
            // while hidden.
            pan1.IsVisible = false;
            videoPlayer1.Stop();
        }

        void OnTapGestureRecognizer1(System.Object sender, System.EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.factsapp"));
        }

        void OnTapGestureRecognizerf(System.Object sender, System.EventArgs e)
        {
            pan2.IsVisible = false;
        }

        void OnTapGestureRecognizerTapped2f(System.Object sender, System.EventArgs e)
        {

        }

        async void OnTapGestureRecognizerTapped1(System.Object sender, System.EventArgs e)
        {
            // The casts assume the sender is an Image whose BindingContext is one of the
            // interestingFacts1 carousel items built in the constructor. That item's videoUrl and
            // title are passed to the modal player page.
            var i = (sender as Image).BindingContext as interestingFacts1;
            await Navigation.PushModalAsync(new videoPlayer(i.videoUrl, i.title));
        }

        void OnTapGestureRecognizerTapped2(System.Object sender, System.EventArgs e)
        {
            // The tapped image is identified by its file name. For example, tapping the image
            // sourced from ft3.png sets btm.Name to "science" and opens the sheet. A source that
            // is not a FileImageSource, or any other file name, matches no case and nothing
            // happens.
            switch (((Image)sender).Source)
            {
                case FileImageSource image when image.File == "ft1.png":

                    btm.Name = "random";
                    btm.IsOpen = true;
                    break;
                case FileImageSource image when image.File == "ft2.png":

                    btm.Name = "pshyco";
                    btm.IsOpen = true;

                    break;
                case FileImageSource image when image.File == "ft3.png":

                    btm.Name = "science";
                    btm.IsOpen = true;

                    break;
                case FileImageSource image when image.File == "ft4.png":

                    btm.Name = "tech";
                    btm.IsOpen = true;

                    break;
                case FileImageSource image when image.File == "ft5.png":

                    btm.Name = "food";
                    btm.IsOpen = true;

                    break;
                case FileImageSource image when image.File == "ft6.png":

                    btm.Name = "places";
                    btm.IsOpen = true;

                    break;
                case FileImageSource image when image.File == "ft7.png":

                    // This is the only category case that checks connectivity before opening the
                    // sheet. Without a connection it shows an alert instead.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        btm.Name = "latest";
                        btm.IsOpen = true;
                    }
                    else
                    {
                        DisplayAlert("Alert", "No internet connectivity", "Ok");
                    }

                    break;


            }
        }

        /// <summary>
        /// This handler and the link handlers below hand fixed URIs to Launcher without awaiting,
        /// so any failure to open is not observed here.
        /// </summary>
        void Button_Clicked4(System.Object sender, System.EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.factsapp"));
        }

        void Button_Clicked5(System.Object sender, System.EventArgs e)
        {
            // Sends a title and message text to the platform's IShare implementation, resolved
            // through DependencyService. The third argument is passed as an empty string.
            DependencyService.Get<IShare>().Show("Life Hacks", "Hi This app is really awesome contains lot of interesting and amazing facts which you are unaware of.I hope you will enjoy https://play.google.com/store/apps/details?id=com.example.factsapp", "");

        }

        void Button_Clicked6(System.Object sender, System.EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/developer?id=Example+Studio"));
        }

        void Button_Clicked7(System.Object sender, System.EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://apps-studio.example/apps/interesting-facts"));
        }
    }

}
