using System.Windows;
using System.Windows.Input;

namespace Editor
{
    /// <summary>
    /// WindowPreview.xaml 的交互逻辑
    /// </summary>
    public partial class WindowPreview : Window
    {
        public WindowPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The preview is shown with ShowDialog, so a click anywhere closes it and returns to the
        /// editor.
        /// </summary>
        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
