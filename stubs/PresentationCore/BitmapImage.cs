// Run-time stand-in for WPF's System.Windows.Media.Imaging.BitmapImage (PresentationCore), which Mono lacks:
// the image is not decoded (no renderer here); EndInit takes a copy of the stream it was given.
namespace System.Windows.Media.Imaging
{
    using System.IO;

    public class BitmapImage
    {
        private bool initializing;

        public Stream StreamSource { get; set; }

        public byte[] Bytes { get; private set; }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            if (!initializing)
            {
                throw new InvalidOperationException("BeginInit must be called before EndInit.");
            }

            initializing = false;
            using (var copy = new MemoryStream())
            {
                StreamSource?.CopyTo(copy);
                Bytes = copy.ToArray();
            }
        }
    }
}
