using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WPFMitsuControls
{
    public class FormImage
    {
        /// <summary>
        /// Writes the Image's picture to path as JPEG, replacing any file there.
        /// </summary>
        public static void SaveAvatar(Image image, string path)
        {
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)image.Source));
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                encoder.Save(fs);
            }
        }
    }
}
