/*
 * Keeps one running instance of the program and loads a resource dictionary matching the current
 * culture. OnStartup takes a named mutex first. If another process already created it, OnStartup
 * finds that instance's window by its title, sends it a system restore command and shuts this
 * process down with exit code -1. Otherwise the language dictionary is merged into the application
 * resources. OnExit releases the mutex only when this process created it.
 */
using System;
using System.Windows;

using System.Windows.Controls;
using System.Threading;
using System.Runtime.InteropServices;
using System.Resources;
using System.Windows.Resources;
using System.Globalization;
namespace Editor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>  
        /// 菜单、工具栏请求退出程序之一的消息   
        /// </summary>   
        private const int WM_SYSCOMMAND = 274;
       
        /// <summary>
        /// 最小化窗口,SC_MINIMIZE; 
        /// 还原窗口,SC_RESTORE;
        /// </summary>
        private const int SC_RESTORE = 61728;
        
        /// <summary>  
        /// 已经存在窗口句柄  
        /// </summary>  
        int EXISTINGWINGDOW_HANDLER;

        /// <summary>  
        /// 互斥对象  
        /// </summary>  
        private Mutex m_ServerMutex = null;

        /// <summary>  
        /// 是否新建了互斥对象  
        /// </summary>  
        private bool canCreateNew;

        /// <summary>  
        /// 发送消息  
        /// </summary>  
        /// <param name="hWnd">目的窗口句柄</param>  
        /// <param name="Msg">消息</param>  
        /// <param name="wParam">消息参数</param>  
        /// <param name="lParam">消息参数</param>    
        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        /// <summary>  
        /// 通过发布的应用程序名称来查找窗口句柄  
        /// </summary>  
        /// <param name="lpClassName">类名 null</param>  
        /// <param name="lpWindowName">窗口名</param>  
        /// <returns>窗口句柄</returns>  
        [DllImport("User32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// The mutex and window title strings must match, since the window title is how the earlier
        /// instance is located.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // 初始化互斥
            m_ServerMutex = new Mutex(true, "EasySignEditer", out canCreateNew);

            // With initiallyOwned true, ownership is granted only when the mutex was newly
            // created, so canCreateNew also records whether this process owns it.
            if (!canCreateNew)
            {
                // 查找已窗口句柄  
                EXISTINGWINGDOW_HANDLER = FindWindow(null, "EasySignEditer");

                // 从窗口模式变为标准模式并设置为活动窗口  
                SendMessage(EXISTINGWINGDOW_HANDLER, WM_SYSCOMMAND, SC_RESTORE, 0);

                // 关闭程序  
                Application.Current.Shutdown(-1);
            }
            LoadLanguage();
        }
        protected override void OnExit(ExitEventArgs e)
        {
            // Releasing a mutex the thread does not own throws, so the canCreateNew guard keeps a
            // second instance from calling ReleaseMutex on exit.
            if (m_ServerMutex != null && canCreateNew)
            {
                m_ServerMutex.ReleaseMutex();
            }
            base.OnExit(e);
        }


        /// <summary>  
        /// 加载语言
        /// </summary>  
        private void LoadLanguage()
        {
            //当前区域
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            ResourceDictionary rd = null;
            // For a culture named "en-US" this loads Resources\Lang\en-US.xaml. A missing or
            // unparsable file is swallowed here, leaving rd null and the existing resources
            // unchanged.
            try
            {
                //尝试加载文件
                rd = Application.LoadComponent(new Uri(@"Resources\Lang\" + ci.Name + ".xaml", UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {
            }
            if (null != rd)
            {
                //如果加载成功，则把当前语言文件加载到资源中
                if (Resources.MergedDictionaries.Count > 0)
                {
                    // Clearing first leaves the loaded language dictionary as the only merged
                    // dictionary.
                    Resources.MergedDictionaries.Clear();
                }
                Resources.MergedDictionaries.Add(rd);
            }
        }
        
    }
}
