// Stand-in for the Xam.Forms.VideoPlayer package, which NuGet does not serve here: the player
// holds its source and reports its status. No media renderer is rebuilt, so nothing is decoded
// and the status stays NotReady.
using Xamarin.Forms;

namespace Xam.Forms.VideoPlayer
{
    public enum VideoStatus { NotReady, Playing, Paused }

    public abstract class VideoSource { }

    public class UriVideoSource : VideoSource
    {
        public string Uri { get; set; }
    }

    public class VideoPlayer : View
    {
        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(VideoStatus), typeof(VideoPlayer), VideoStatus.NotReady);

        public VideoStatus Status => (VideoStatus)GetValue(StatusProperty);

        public VideoSource Source { get; set; }

        // Nothing plays without a media renderer, so there is nothing to stop.
        public void Stop() { }
    }
}
