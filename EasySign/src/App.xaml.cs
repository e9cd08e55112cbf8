/*
 * Allows a single running instance: startup claims a named mutex, and exit releases it only when
 * this instance created it.
 */
using System.Windows;

namespace EasySign
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
        private System.Threading.Mutex m_ServerMutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Passing true requests initial ownership; canCreateNew comes back false when a mutex
            // with this name already exists, meaning another instance runs.
            m_ServerMutex = new System.Threading.Mutex(true, "EasySign", out canCreateNew);
            if (!canCreateNew) {
                Application.Current.Shutdown(-1);
            }

        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (m_ServerMutex != null && canCreateNew)
            {
                m_ServerMutex.ReleaseMutex();
            }

            base.OnExit(e);
        }

        private bool canCreateNew;
    }
}
