/*
 * Turns an image stream into an ImageBrush that stretches to fill its target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Entity
{
    public class ImageBuild
    {
        public static ImageBrush GetImage(Stream iconStream)
        {
            // The data is copied into memory and the caller's stream is closed, so the brush does
            // not depend on that stream. The copy must be rewound to 0 before decoding.
            MemoryStream ms = new MemoryStream();
            iconStream.CopyTo(ms);
            ms.Position = 0;
            iconStream.Close();
            BitmapImage bit = new BitmapImage();
            bit.BeginInit();
            bit.StreamSource = ms;
            bit.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
            bit.EndInit();
            ImageBrush br = new ImageBrush(bit);
            br.Stretch = Stretch.Fill;
            return br;
        }
    }
}
