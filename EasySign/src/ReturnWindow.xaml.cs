using System.Windows;

namespace EasySign
{
    /// <summary>
    /// Stays on top of the desktop while the book is hidden; its button brings the book back.
    /// </summary>
    public partial class ReturnWindow : Window
    {
        public ReturnWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Show();
            this.Close();
        }
    }
}
