using System;
using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// 资源实体
    /// </summary>
    public class ResourceItem
    {
        /// <summary>
        /// 资源名字
        /// 一般为父级路径去掉前面的标记
        /// </summary>
        public string name;
        /// <summary>
        /// 显示的名字
        /// </summary>
        public string displayName;
        /// <summary>
        /// 有子节点的资源
        /// </summary>
        public List<ResourceItem> children;
        /// <summary>
        /// 获取当前的压缩包路径
        /// </summary>
        public string getLink() { return SystemEntity.MainPath + "\\" + fatherName + "\\.thrumb\\" + link; }
        /// <summary>
        /// 热点路径
        /// </summary>
        public string link;
        /// <summary>
        /// 从属页面名字
        /// </summary>
        public string fatherName;
        /// <summary>
        /// 具体路径 
        /// </summary>
        public string path;
        /// <summary>
        /// 获取具体的文件路径
        /// </summary>
        public string getPath() { return SystemEntity.MainPath + "\\" + path; }
        /// <summary>
        /// 分组
        /// </summary>
        public string group;
        // 额外信息
        public string extra;
        /// <summary>
        /// 时间
        /// </summary>
        public string time;
        /// <summary>
        /// 初始化
        /// </summary>
        public ResourceItem()
        {
            // time is not set here and stays null. getLink joins MainPath, fatherName, .thrumb and
            // link, e.g. C:\show, p1, a.jpg gives C:\show\p1\.thrumb\a.jpg.
            name = displayName = link = fatherName = path= group = extra= "";
            children = new List<ResourceItem>();
        }
        /// <summary>
        /// 释放
        /// </summary>
        public void Clear()
        {
            // Walks the whole subtree depth-first; lists and fields stay as they are.
            if (children != null)
            {
                for (Int32 index = 0; index < children.Count; index++)
                {
                    children[index].Clear();
                }
            }
        }
    }
}
