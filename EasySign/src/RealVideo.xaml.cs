/*
 * Shows live video from the first capture device in a window owned by the main window, and turns a
 * snapshot of that window into a positioned Image element. The constructor sets canOpen when any
 * device is listed, then openVideo builds the player and adds it to spVideo. captureVideo renders
 * the window, encodes it as JPEG and wraps the bytes in a new Image. The player stays alive until
 * Window_Closed is called.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EasySign
{
    public partial class RealVideo : Window
    {
        /// <summary>
        /// Backs StrCountNumber so it can take part in WPF binding; its default value is null.
        /// </summary>
        public static readonly DependencyProperty StrCountNumberProperty =
            DependencyProperty.Register("StrCountNumber", typeof(string), typeof(RealVideo), new PropertyMetadata(null));

        public CapPlayer player;
        public bool canOpen;

        public string StrCountNumber
        {
            get { return (string)GetValue(StrCountNumberProperty); }
            set { SetValue(StrCountNumberProperty, value); }
        }

        public RealVideo(Window1 mainWindow)
        {
            InitializeComponent();
            this.DataContext = RealVideoWindow;
            Owner = mainWindow;
            // The loop body only sets the flag, so canOpen becomes true exactly when at least one
            // device is listed.
            foreach (FilterInfo device in CapDevice.DeviceMonikes)
            {
                canOpen = true;
            }
            openVideo();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void moveWindow(object sender, MouseEventArgs e)
        {
            DragMove();
        }

        public Image captureVideo()
        {
            try
            {
                BitmapEncoder encoder = new JpegBitmapEncoder();
                RenderTargetBitmap renderTarget = new RenderTargetBitmap(460, 410, 0, 0, PixelFormats.Pbgra32);
                // This renders the whole window, not only the video element, into the fixed 460 by
                // 410 target.
                renderTarget.Render(this);
                encoder.Frames.Add(BitmapFrame.Create(renderTarget));

                MemoryStream stream = new MemoryStream();
                encoder.Save(stream);

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // The image reads from its own copy of the encoded bytes, so closing the first
                // stream later leaves it intact.
                bitmapImage.StreamSource = new MemoryStream(stream.ToArray());
                bitmapImage.EndInit();

                Image image = new Image();
                image.Source = bitmapImage;
                int id = DateTime.Now.Second + image.GetHashCode();
                image.Uid = id.ToString();
                image.Tag = "InsertImage";
                // Shifts the new image 10 right and 5 down from where it is placed.
                Matrix matrix = new Matrix(1, 0, 0, 1, 10, 5);
                image.RenderTransform = new MatrixTransform(matrix);

                encoder.Frames.Clear();
                if (renderTarget != null)
                {
                    renderTarget.Clear();
                }
                if (stream != null)
                {
                    stream.Close();
                }
                return image;
            }
            catch (Exception)
            {
                // Any failure yields null, so callers must check the result.
                return null;
            }
        }

        public void Window_Closed()
        {
            if (player != null)
            {
                player.Dispose();
                // Clearing the field makes a second call do nothing.
                player = null;
                GC.Collect();
            }
        }

        private void openVideo()
        {
            if (canOpen)
            {
                player = new CapPlayer(CapDevice.DeviceMonikes[0].MonikerString);
                player.Width = 325;
                player.Height = 425;
                player.Margin = new Thickness(0, -80, 0, 0);
                spVideo.Children.Add(player);
                // As a LayoutTransform, the rotation swaps the layout size: the 325 by 425 player
                // takes 425 by 325.
                player.LayoutTransform = new RotateTransform(-90);
            }
        }
    }
}
