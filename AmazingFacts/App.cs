/*
 * Sets the root page to two tabs: MainPage first, then the rate page titled Rate.
 */
using Xamarin.Forms;

namespace AmazingFacts
{
    public class App : Application
    {
        public App()
        {
            var tabs = new TabbedPage();
            tabs.Children.Add(new MainPage());
            tabs.Children.Add(new rate { Title = "Rate" });
            MainPage = tabs;
        }
    }
}
