/*
 * Holds a project's main page and its ordered sub-pages. Clear asks each page to clear its
 * resources, drops the main page and empties the sub-page collection. It then forces a full
 * garbage collection, with finalizers, so the released memory is reclaimed before it returns.
 */
using System;
using System.Collections.ObjectModel;

namespace Entity
{
    /// <summary>
    /// 用于记录一个文件中所有内容的实体类
    /// </summary>
    public class ProjectFile
    {
        #region ①主页面
        /// <summary>
        /// 主页面
        /// </summary>
        public BasePage mainPage;
        #endregion
        #region ②子页面
        /// <summary>
        /// 子页面
        /// </summary>
        public ObservableCollection<BasePage> subPage;
        #endregion
        #region ③初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public ProjectFile()
        {
            // mainPage stays null until a caller assigns it; Clear checks for that.
            subPage = new ObservableCollection<BasePage>();
        }
        /// <summary>
        /// 释放
        /// </summary>
        public void Clear()
        {
            #region (1)主页面
            if (mainPage != null)
            {
                mainPage.Clear();
                mainPage = null;
            }
            #endregion

            #region (2)子页面
            // When subPage is null, the method returns before the forced collection.
            if (subPage == null)
            {
                return ;
            }
            for(int index=0;index<subPage.Count;index++){
                subPage[index].Clear();
            }
            subPage.Clear();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            #endregion
        }
        #endregion
    }
}
