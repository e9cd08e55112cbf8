/*
 * Holds one page of a project: a display name, background image path, zero-based position,
 * template name, resource list and group names. The constructor leaves every string empty and both
 * lists allocated, so callers can add to them without null checks. Clear asks each resource item
 * to clear its own children but keeps the list itself.
 */
using System;
using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// 基本页面实体
    /// </summary>
    public class BasePage
    {
        /// <summary>
        /// 名字
        /// </summary>
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// 背景图片路径
        /// </summary>
        public string backGroundPath;
        /// <summary>
        /// 索引
        /// 从0开始
        /// </summary>
        public int index;
        /// <summary>
        /// 使用题材
        /// </summary>
        public string template;
        /// <summary>
        /// 资源列表
        /// </summary>
        public List<ResourceItem> listResource;
        /// <summary>
        /// 分类列表
        /// </summary>
        public List<string> group;
        /// <summary>
        /// 基本初始化
        /// </summary>
        public BasePage()
        {
            name = backGroundPath = template = "";
            index = 0;
            listResource=new List<ResourceItem>();
            group = new List<string>();
        }
        /// <summary>
        /// 释放
        /// </summary>
        public void Clear()
        {
            // The null check covers a list that a caller set to null after construction; the
            // loop's local index hides the index field.
            if (listResource != null)
            {
                for (Int32 index = 0; index < listResource.Count; index++)
                {
                    listResource[index].Clear();
                }
            }
        }
        
    }
}
