using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

namespace WPFMitsuControls
{
    /// <summary>
    /// One page of the book: an InkCanvas over the page picture, with the page's number at its foot.
    /// </summary>
    public partial class UCXaml : UserControl
    {
        public UCXaml()
        {
            InitializeComponent();
            // Without the picture the page stays plain white.
            string picture = Forms.Application.StartupPath + "\\GRTipts\\" + PageEntity.pageImage;
            if (File.Exists(picture))
            {
                inkCanvas.Background = new ImageBrush(new BitmapImage(new Uri(picture)));
            }
        }

        public Visibility PageNumVisibility
        {
            get { return pageNum.Visibility; }
            set { pageNum.Visibility = value; }
        }
    }
}
