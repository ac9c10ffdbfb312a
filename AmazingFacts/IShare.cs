using Xamarin.Forms;

namespace AmazingFacts
{
    // Each platform shares text through its own share sheet; registered with [assembly: Dependency].
    public interface IShare
    {
        void Show(string title, string message, string filePath);
    }

    // Each platform loads and shows a full-screen ad; registered with [assembly: Dependency].
    public interface IAdmobInterstitial
    {
        void Show(string adUnit);
    }

    // A banner ad, drawn by each platform's renderer.
    public class AdmobBannerView : View
    {
    }
}
