/*
 * Plain data classes hold fact text, carousel items, server messages, rating prompts and
 * video-fact entries, and a binding converter turns raw image bytes into an image source. The
 * converter works one way only: it gives null for any value that is not a byte array, and
 * converting back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using System.IO;

namespace AmazingFacts
{
    public class facts
    {
        public int index { get; set; }
        public string fullText { get; set; }
        public string halfText { get; set; }
    }
    public class carou
    {
        public string imageUrl { get; set; }
        public string halfText { get; set; }
        public string fullText { get; set; }
    }
    public class ArrayToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            byte[] bmp = value as byte[];
            if (bmp == null)
            {
                return null;
            }

            // Each time the lambda runs it wraps the same array in a fresh MemoryStream, so a
            // stream that has already been read is never reused.
            return ImageSource.FromStream(() => new MemoryStream(bmp));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    public class serverMessage2
    {
        public string imageUrl { get; set; }
        public string videoUrl { get; set; }
        public string message { get; set; }
        public string appName { get; set; }
        public string downloadLink { get; set; }
        public string isvisible { get; set; }
    }
    public class rating
    {
        public string message { get; set; }
        public string appName { get; set; }

    }
    public class interestingFacts
    {
        public string videoUrl { get; set; }
        public string imageUrl { get; set; }
        public string title { get; set; }
    }
    public class interestingFacts1
    {
        public string videoUrl { get; set; }
        /// <summary>
        /// Holds raw image bytes, not a URL as the name suggests, which is the input
        /// ArrayToImageConverter accepts.
        /// </summary>
        public byte[] imageUrl { get; set; }
        public string title { get; set; }
    }
}
