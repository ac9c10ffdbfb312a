/*
 * Android's IShare, found by DependencyService through the assembly attribute, sends the message
 * as plain text through a chooser headed by title.
 */
using Android.App;
using Android.Content;

[assembly: Xamarin.Forms.Dependency(typeof(AmazingFacts.Droid.Share))]
namespace AmazingFacts.Droid
{
    public class Share : IShare
    {
        public void Show(string title, string message, string filePath)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, message);
            // The chooser lets the user pick the receiving app each time.
            var chooser = Intent.CreateChooser(intent, title);
            // Started from the application context, outside any activity's task.
            chooser.SetFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(chooser);
        }
    }
}
