// Stand-in for the CarouselView.FormsPlugin package, which NuGet does not serve here:
// one view per item of ItemsSource, built from ItemTemplate with the item as its BindingContext.
// Indicators, swiping and animation are not drawn.
using System.Collections;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public enum IndicatorsShape { Circle, Square }

    public class CarouselViewControl : StackLayout
    {
        IEnumerable itemsSource;

        public bool ShowIndicators { get; set; }
        public IndicatorsShape IndicatorsShape { get; set; }
        public Color IndicatorsTintColor { get; set; }
        public bool AnimateTransition { get; set; }
        public bool IsSwipeEnabled { get; set; }
        public DataTemplate ItemTemplate { get; set; }

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                Children.Clear();
                foreach (var item in value)
                {
                    var view = (View)ItemTemplate.CreateContent();
                    view.BindingContext = item;
                    Children.Add(view);
                }
            }
        }
    }
}
