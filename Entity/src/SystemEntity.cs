/*
 * Process-wide static settings: run start and end times, the current project save file and its
 * folder, screen size and count, menu flags and a few environment checks. SavePath and MainPath
 * keep each other in step: setting either one derives the other, and setting either to null or
 * empty clears both.
 */
using System;
using System.Windows.Forms;

namespace Entity
{
    /// <summary>
    /// 整个系统的实体
    /// </summary>
    public static class SystemEntity
    {
        #region ①日志时间
        /// <summary>
        /// 开始时间
        /// </summary>
        public static DateTime StartTime = new DateTime();
        /// <summary>
        /// 结束时间
        /// </summary>
        public static DateTime EndTime = new DateTime();
        #endregion

        #region ②保存第一个文件的地址——大冒险的目录和二代的根目录
        /// <summary>
        /// 保存第一个文件的地址
        /// </summary>
        private static string savePath;
        /// <summary>
        /// 大冒险的目录和二代的根目录
        /// </summary>
        private static string mainPath;
        /// <summary>
        /// 保存第一个文件的地址
        /// </summary>
        public static string SavePath {
            get { return savePath; }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    savePath = null;
                    mainPath = null;
                    return;
                }
                savePath = value;
                // Example: SavePath dir\sub\show.eso gives MainPath dir\sub. A value with no
                // backslash makes LastIndexOf return -1, and Substring then throws
                // ArgumentOutOfRangeException.
                int index = value.LastIndexOf('\\');
                mainPath = value.Substring(0, index);
            }
        }
        /// <summary>
        /// 大冒险的目录和二代的根目录
        /// </summary>
        public static string MainPath
        {
            get { return mainPath; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    savePath = null;
                    mainPath = null;
                    return;
                }
                mainPath = value;
                // Setting MainPath always points SavePath at default.eso in that folder and
                // replaces any earlier file name; for example, dir\sub gives dir\sub\default.eso.
                savePath = value + "\\default.eso";
            }
        }
        #endregion

        #region ③版本号
        static string showerVersion = "4.0.01";
        public static string ShowerVersion
        {
            get { return showerVersion; }
            set { showerVersion = value; }
        }
        #endregion

        #region	④界面高度
        public static double AllHeight { get; set; }
        #endregion

        #region	⑤界面宽度
        public static double AllWidth { get; set; }
        #endregion

        #region	⑥屏幕数
        /// <summary>
        /// A stored value set by callers, separate from the live monitor count that IsDoubleScreen
        /// reads.
        /// </summary>
        public static int AllScreen { get; set; }
        #endregion

        #region ⑦坑边游戏相关参数
        /// <summary>
        /// 是否能旋转
        /// </summary>
        public static bool canRotate = false;
        /// <summary>
        /// 是否在左边
        /// </summary>
        public static bool isLeft = true;
        /// <summary>
        /// 是否有停留时间
        /// </summary>
        public static bool hasCircle = true;
        /// <summary>
        /// 主菜单进入前背景
        /// </summary>
        public static Int32 oldBack = 0;
        #endregion

        #region ⑧启动路径
        /// <summary>
        /// 启动路径
        /// </summary>
        /// <remarks>启动路径</remarks>
        public static string startPath = Application.StartupPath;
        #endregion

        #region ⑨是否为XP系统
        /// <summary>
        /// 是否为windows xp系统
        /// </summary>
        /// <remarks>是否为XP系统</remarks>
        public static bool IsWindowsXp
        {
            get
            {
                // Major 5 with minor at least 1 matches Windows XP (5.1) and also 5.2, and
                // excludes 5.0.
                return (Environment.OSVersion.Platform == PlatformID.Win32NT) && (Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1);
            }
        }
        #endregion
        #region 是否多窗体
        /// <summary>
        /// 是否多窗体
        /// </summary>
        public static bool IsDoubleScreen 
        {
            // True only for exactly two monitors; one monitor, or three or more, gives false.
            get { return Screen.AllScreens.Length == 2; }
        }
        #endregion
    }
}
