/*
 * Sets the control's background from an image file, if that file exists, once the control has
 * loaded.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media.Animation;



namespace EasySign
{
    /// <summary>
    /// UCTitlePage.xaml 的互動邏輯
    /// </summary>
    public partial class UCTitlePage : UserControl
    {
        public UCTitlePage()
        {
            InitializeComponent();
        }



        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            // The path joins the executable's folder, the GRTipts subfolder and the second entry
            // of the first window's imagePath, so the first open window must be a Window1.
            string bkground = System.Windows.Forms.Application.StartupPath + "\\GRTipts\\" + ((Window1)Application.Current.Windows[0]).imagePath[1];
            if (File.Exists(bkground))
            {
                BitmapImage myBitmapImage = new BitmapImage(new Uri(bkground));
                ImageBrush brush = new ImageBrush();
                brush.ImageSource = myBitmapImage;
                this.Background = brush;
            }
        }
    }
}
