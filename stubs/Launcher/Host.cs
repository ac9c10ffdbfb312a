// The launcher: the part that Android plays on a phone. It starts the activity marked
// MainLauncher in the app's assembly, runs the main thread's queue until the app's async work
// has settled, and prints the screen as text, numbering what can be tapped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.OS;
using BottomSheet.Core;
using CarouselView.FormsPlugin.Abstractions;
using Xam.Forms.VideoPlayer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    public class Host
    {
        readonly List<Action> taps = new List<Action>();
        FormsAppCompatActivity activity;

        public bool Closed => activity.IsFinishing;

        public void Start()
        {
            var type = Assembly.Load("AmazingFacts.Droid").GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            activity = (FormsAppCompatActivity)Activator.CreateInstance(type);
            var onCreate = typeof(Activity).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic);
            Run(() => onCreate.CreateDelegate<Action<Bundle>>(activity)(null));
        }

        public void Tap(int number)
        {
            if (number < 1 || number > taps.Count)
                Console.WriteLine($"nothing to tap at {number}");
            else
                Run(taps[number - 1]);
        }

        public void Back() => Run(activity.OnBackPressed);

        void Run(Action action)
        {
            Looper.MainLooper.Post(action);
            Looper.MainLooper.RunUntilIdle();
            Looper.MainLooper.Post(activity.Render);
            Looper.MainLooper.RunUntilIdle();
        }

        public string Screen()
        {
            taps.Clear();
            var text = new StringBuilder();
            var page = activity.CurrentPage;
            if (page is TabbedPage tabs)
            {
                foreach (var tab in tabs.Children)
                    Line(text, 0, $"tab {tab.Title}{(tab == tabs.CurrentPage ? " (open)" : "")}", () => tabs.CurrentPage = tab);
                page = tabs.CurrentPage;
            }
            Print(text, page, 0);
            return text.ToString();
        }

        void Print(StringBuilder text, Element element, int indent)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.HeightRequest == 0))
                return;
            // Only a view's first tap recognizer is fired, once per tap and whatever its
            // NumberOfTapsRequired, where Android fires each recognizer whose tap count is
            // reached.
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            Action tapped = tap == null ? null : () => tap.SendTapped((View)element);
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    Line(text, indent, $"label {label.Text}", tapped);
                    break;
                case Button button:
                    // Only Clicked is raised, where a touch on Android also raises Pressed and
                    // Released around it.
                    Line(text, indent, $"button {button.Text}", ((IButtonController)button).SendClicked);
                    break;
                case Image image:
                    Line(text, indent, $"image {Describe(image.Source)}", tapped);
                    break;
                case VideoPlayer player:
                    Line(text, indent, $"video {(player.Source as UriVideoSource)?.Uri}", null);
                    break;
                case ActivityIndicator spinner when spinner.IsRunning:
                    Line(text, indent, "spinner", null);
                    break;
                case CarouselViewControl carousel:
                    Line(text, indent, $"carousel of {carousel.Children.Count}", null);
                    indent += 2;
                    break;
                case BaseBottomSheet _:
                    Line(text, indent, "sheet", null);
                    indent += 2;
                    break;
                case View view when activity.GetRenderer(view)?.View is object control:
                    Line(text, indent, control.ToString(), null);
                    break;
            }
            foreach (var child in element.LogicalChildren)
                Print(text, child, indent);
        }

        static string Describe(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri.ToString();
                case StreamImageSource stream:
                    using (var bytes = stream.Stream(CancellationToken.None).Result)
                        return $"of {bytes.Length} bytes";
                default:
                    return "(none)";
            }
        }

        void Line(StringBuilder text, int indent, string line, Action tapped)
        {
            if (tapped != null)
            {
                taps.Add(tapped);
                line = $"[{taps.Count}] {line}";
            }
            text.Append(' ', indent).AppendLine(line);
        }
    }
}
