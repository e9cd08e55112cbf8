/*
 * Empty SurfaceWindow subclass that serves as a shared base type for windows.
 */
using Microsoft.Surface.Presentation.Controls;
using System.Security.Cryptography;
using System.Windows.Media.Animation;

namespace Entity
{
    public class MainWindowBase : SurfaceWindow
    {
        public MainWindowBase() { }
    }
}
