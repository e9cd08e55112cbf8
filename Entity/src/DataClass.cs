/*
 * Plain data holder for one display item: an optional bitmap plus image path, video path, caption
 * text and an arbitrary tag. DataCollection is an observable list of these items for WPF binding.
 * The properties raise no change notifications, so bindings see new values only when an item is
 * added or replaced in the collection.
 */
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Entity
{
    /// <summary>
    /// The DataClass-class holds the data associated with one
    /// item in the DataCollection.
    /// </summary>
    public class DataClass
    {
        private BitmapImage _Image;
        private string _ImagePath;
        private string _VideoPath;
        private object _Tag;
        private string _Text;

        public DataClass()
        {
            _Image = null;
        }

        /// <summary>
        /// Only the image is set; the string fields and the tag stay null.
        /// </summary>
        public DataClass(BitmapImage Image)
        {
            _Image = null;
            _Image = Image;
        }

        public BitmapImage Image
        {
            get { return _Image; }
            set { _Image = value; }
        }
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }
        public string VideoPath
        {
            get { return _VideoPath; }
            set { _VideoPath = value; }
        }
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }

    /// <summary>
    /// The DataCollection-class encapsulates a collection of
    /// DataClass objects.
    /// </summary>
    public class DataCollection : ObservableCollection<DataClass>
    {
        public DataCollection()
        {
        }
    }  
}
