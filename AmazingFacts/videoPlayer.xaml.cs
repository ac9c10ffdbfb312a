/*
 * A page that titles and plays one video by URL; building it also asks the platform's
 * IAdmobInterstitial to show a full-screen ad.
 */
using Xam.Forms.VideoPlayer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AmazingFacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class videoPlayer : ContentPage
    {
        public videoPlayer(string url, string title)
        {
            InitializeComponent();
            titleLabel.Text = title;
            player.Source = new UriVideoSource { Uri = url };
            DependencyService.Get<IAdmobInterstitial>().Show("ca-app-pub-0000000000000000/0000000001");
        }
    }
}
