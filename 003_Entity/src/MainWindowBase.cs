using Microsoft.Surface.Presentation.Controls;
using System.Security.Cryptography;
using System.Windows.Media.Animation;
using Microsoft.Surface;
using Microsoft.Surface.Presentation;
using Microsoft.Surface.Presentation.Input;

namespace Entity
{
    /// <summary>
    /// Common base for the application's Surface windows; adds nothing to SurfaceWindow.
    /// </summary>
    public class MainWindowBase : SurfaceWindow
    {
        public MainWindowBase() { }
    }
}
