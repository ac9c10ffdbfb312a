// Stand-in for the BottomSheetXF package (BottomSheet.Core), which NuGet does not serve here:
// the sheet shows its content while IsOpen is true; it does not slide.
using Xamarin.Forms;

namespace BottomSheet.Core
{
    public enum ContentPosition { Top, Bottom }

    public enum Movement { TopToBottom, BottomToTop }

    public class BaseBottomSheet : ContentView
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool),
            typeof(BaseBottomSheet), false, BindingMode.TwoWay, propertyChanged: (sheet, old, open) => ((View)sheet).IsVisible = (bool)open);

        public BaseBottomSheet()
        {
            IsVisible = false;
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public ContentPosition ContentPosition { get; set; }
        public Movement Movement { get; set; }
        public bool IsInitiated { get; private set; }

        public void Init(double height, double width)
        {
            HeightRequest = height;
            WidthRequest = width;
            IsInitiated = true;
        }
    }
}
