// Stand-in for the Xamarin.Forms.PancakeView package, which NuGet does not serve here:
// a ContentView that holds its content; corners are not drawn.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public CornerRadius CornerRadius { get; set; }
    }
}
