/*
 * Displays the executing assembly's version in the window's version text; its button closes the
 * window.
 */
using System.Reflection;
using System.Windows;

namespace EasySign
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
