/*
 * Base Grid for the main menu's animated backgrounds. Subclasses override the empty virtual hooks
 * to start, stop, pause and position their animations and to add themselves to a host grid. Two
 * static slots hold the current left and right background instances, so other code can reach them
 * without a reference.
 */
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows;

namespace Entity
{
    public class MainMenuBase:Grid
    {
        #region (1)主页面动画背景
        static MainMenuBase mainBack = null;             // 主菜单左边背景
        static MainMenuBase mainBack_R = null;           // 主菜单右边背景

        public static MainMenuBase MainBack
        {
            get { return MainMenuBase.mainBack; }
            set { MainMenuBase.mainBack = value; }
        }

        public static MainMenuBase MainBack_R
        {
            get { return MainMenuBase.mainBack_R; }
            set { MainMenuBase.mainBack_R = value; }
        }
        #endregion
        public virtual void StopStory() { }
        /// <summary>
        /// Empty by default; callers pass the target row and Z-index for a subclass to apply.
        /// </summary>
        public virtual void AddUsInUI(Grid grid, int row, int ZIndex) 
        {
        }
        public virtual void startStory(bool isInMainPage) { }
        public virtual void ClearUs() { }
        public virtual void SetLeft() { }
        public virtual void SetRight() { }
        #region 等待返回,暂停动画
        /// <summary>
        /// 等待返回
        /// </summary>
        public virtual void WaitForBack() { }
        /// <summary>
        /// 停止等待
        /// </summary>
        public virtual void StopForBack() { }
        #endregion
        public virtual void storyToMainPage() { }
      
    }
}
