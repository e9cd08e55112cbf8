// Stand-in for SurfaceWindow of the Microsoft Surface SDK, which no package registry serves:
// a plain WPF Window, so that Entity's MainWindowBase builds. It adds nothing to Window.
using System.Windows;

namespace Microsoft.Surface.Presentation.Controls
{
    public class SurfaceWindow : Window
    {
    }
}
