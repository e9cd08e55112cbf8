namespace WPFMitsuControls
{
    /// <summary>
    /// 页面设置
    /// </summary>
    public class PageEntity
    {
        /// <summary>
        /// File name, under GRTipts, of the picture every page shows; set before the book is built.
        /// </summary>
        public static string pageImage;
    }
}
