using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

namespace WPFMitsuControls
{
    /// <summary>
    /// The guest book: its items are the pages, the cover first (item 0), then page N as item N.
    /// Sheet s shows page 2s-1 on the left and page 2s on the right; sheet 0 shows the cover alone
    /// on the right. Strokes, photos and exports live in Strokes, Avatar and Export under the
    /// program's folder, each page in a file named by its number.
    /// </summary>
    public class Book : ItemsControl
    {
        private const string PhotoTag = "InsertImage";
        private int currentSheetIndex;

        public event Action PageRightTurned;
        public event Action PageLeftTurned;
        /// <summary>
        /// Raised by ReadStrokes before it loads each stroke file, so the owner can add the page.
        /// </summary>
        public event Action ReadAdd;

        public Book()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(SheetPanel)));
        }

        /// <summary>
        /// Setting it shows that sheet; a sheet past the pages shows nothing until they are added.
        /// </summary>
        public int CurrentSheetIndex
        {
            get { return currentSheetIndex; }
            set
            {
                currentSheetIndex = value;
                ShowSheet();
            }
        }

        public int GetItemsCount()
        {
            return Items.Count;
        }

        /// <summary>
        /// The item at index (0 the cover, N page N), or null past either end.
        /// </summary>
        public object GetPage(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index] : null;
        }

        public void addX(UCXaml page)
        {
            Items.Add(page);
        }

        public void MoveToNextPage()
        {
            if (currentSheetIndex < Items.Count / 2)
            {
                SaveLast();
                CurrentSheetIndex++;
                PageRightTurned?.Invoke();
            }
        }

        public void MoveToPreviousPage()
        {
            if (currentSheetIndex > 0)
            {
                SaveLast();
                CurrentSheetIndex--;
                PageLeftTurned?.Invoke();
            }
        }

        /// <summary>
        /// The page-curl animation is not drawn: the sheet simply changes.
        /// </summary>
        public void AnimateToNextPage(bool fromTop, int duration)
        {
            MoveToNextPage();
        }

        public void AnimateToPreviousPage(bool fromTop, int duration)
        {
            MoveToPreviousPage();
        }

        /// <summary>
        /// Numbers the pages of the given sheet; the cover and pages that don't exist are left alone.
        /// </summary>
        public void PageNum(int sheet)
        {
            foreach (int number in SheetPageNumbers(sheet))
            {
                ((UCXaml)Items[number]).pageNum.Content = number;
            }
        }

        public void changeEditModeInk()
        {
            foreach (UCXaml page in Items.OfType<UCXaml>())
            {
                page.inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
            }
        }

        public void changeEditMode()
        {
            foreach (UCXaml page in Items.OfType<UCXaml>())
            {
                page.inkCanvas.EditingMode = InkCanvasEditingMode.EraseByStroke;
            }
        }

        /// <summary>
        /// Writes the strokes of the current sheet's pages to Strokes\N.isf.
        /// </summary>
        public void SaveLast()
        {
            foreach (int number in SheetPageNumbers(currentSheetIndex))
            {
                using (FileStream fs = new FileStream(Folder("Strokes") + "\\" + number + ".isf", FileMode.Create))
                {
                    ((UCXaml)Items[number]).inkCanvas.Strokes.Save(fs);
                }
            }
        }

        /// <summary>
        /// Loads Strokes\N.isf into page N in number order, raising ReadAdd before each file.
        /// </summary>
        public void ReadStrokes()
        {
            foreach (KeyValuePair<int, string> file in NumberedFiles("Strokes", "*.isf"))
            {
                ReadAdd?.Invoke();
                UCXaml page = GetPage(file.Key) as UCXaml;
                if (page != null)
                {
                    using (FileStream fs = new FileStream(file.Value, FileMode.Open, FileAccess.Read))
                    {
                        page.inkCanvas.Strokes = new StrokeCollection(fs);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the photo on the left page of the current sheet, in place of one already there;
        /// the cover takes none.
        /// </summary>
        public void addImage(Image image)
        {
            UCXaml page = GetPage(2 * currentSheetIndex - 1) as UCXaml;
            if (page != null)
            {
                RemovePhotos(page);
                page.inkCanvas.Children.Add(image);
            }
        }

        /// <summary>
        /// Puts each Avatar\N.jpg back on page N, as it looked when it was taken.
        /// </summary>
        public void ReadAvatar()
        {
            foreach (KeyValuePair<int, string> file in NumberedFiles("Avatar", "*.jpg"))
            {
                UCXaml page = GetPage(file.Key) as UCXaml;
                if (page == null)
                {
                    continue;
                }
                BitmapImage picture = new BitmapImage();
                picture.BeginInit();
                // Loaded at once, so the file is not held open and deleteImage can delete it.
                picture.CacheOption = BitmapCacheOption.OnLoad;
                picture.UriSource = new Uri(file.Value);
                picture.EndInit();
                Image image = new Image();
                image.Source = picture;
                image.Width = 460;
                image.Height = 410;
                DropShadowEffect shadow = new DropShadowEffect();
                shadow.BlurRadius = 12;
                shadow.Color = (Color)ColorConverter.ConvertFromString("#FFB6B0B0");
                shadow.Direction = 265;
                shadow.ShadowDepth = 4;
                image.Effect = shadow;
                image.Margin = new Thickness(30, 200, 0, 0);
                image.RenderTransform = new RotateTransform(-15);
                image.Tag = PhotoTag;
                page.inkCanvas.Children.Add(image);
            }
        }

        /// <summary>
        /// Takes the photo off the current sheet and deletes its Avatar file.
        /// </summary>
        public void deleteImage()
        {
            foreach (int number in SheetPageNumbers(currentSheetIndex))
            {
                RemovePhotos((UCXaml)Items[number]);
                File.Delete(Folder("Avatar") + "\\" + number + ".jpg");
            }
        }

        /// <summary>
        /// Exports each page N that has a Strokes\N.isf as Export\N.png.
        /// </summary>
        public void Save()
        {
            foreach (KeyValuePair<int, byte[]> page in RenderSignedPages())
            {
                File.WriteAllBytes(Folder("Export") + "\\" + page.Key + ".png", page.Value);
            }
        }

        /// <summary>
        /// Exports the same pages as Save into one file, Export\EasySign.pdf, a PDF page each.
        /// </summary>
        public void SaveToPdf()
        {
            List<KeyValuePair<int, byte[]>> pages = RenderSignedPages();
            iTextSharp.text.Rectangle size = new iTextSharp.text.Rectangle((float)(ActualWidth / 2), (float)ActualHeight);
            iTextSharp.text.Document document = new iTextSharp.text.Document(size, 0, 0, 0, 0);
            using (FileStream fs = new FileStream(Folder("Export") + "\\EasySign.pdf", FileMode.Create))
            {
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, fs);
                document.Open();
                foreach (KeyValuePair<int, byte[]> page in pages)
                {
                    iTextSharp.text.Image picture = iTextSharp.text.Image.GetInstance(page.Value);
                    picture.ScaleToFit(size.Width, size.Height);
                    picture.SetAbsolutePosition(0, 0);
                    document.NewPage();
                    document.Add(picture);
                }
                document.Close();
            }
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ShowSheet();
            // A page's number is its index, so every page carries it once the pages change,
            // however its sheet is later reached (a turn, a jump, an export).
            for (int sheet = 1; sheet <= Items.Count / 2; sheet++)
            {
                PageNum(sheet);
            }
        }

        private void ShowSheet()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                bool shown = i == 2 * currentSheetIndex - 1 || i == 2 * currentSheetIndex;
                ((UIElement)Items[i]).Visibility = shown ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The numbers of the sheet's pages that exist (the cover is not one).
        /// </summary>
        private IEnumerable<int> SheetPageNumbers(int sheet)
        {
            return new[] { 2 * sheet - 1, 2 * sheet }.Where(n => GetPage(n) is UCXaml);
        }

        private static void RemovePhotos(UCXaml page)
        {
            foreach (UIElement photo in page.inkCanvas.Children.OfType<FrameworkElement>().Where(c => PhotoTag.Equals(c.Tag)).ToList())
            {
                page.inkCanvas.Children.Remove(photo);
            }
        }

        /// <summary>
        /// The folder under the program's folder, created when missing.
        /// </summary>
        private static string Folder(string name)
        {
            string path = Forms.Application.StartupPath + "\\" + name;
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The files in the folder whose names are page numbers, in number order.
        /// </summary>
        private static SortedDictionary<int, string> NumberedFiles(string folder, string pattern)
        {
            SortedDictionary<int, string> files = new SortedDictionary<int, string>();
            foreach (string file in Directory.GetFiles(Folder(folder), pattern))
            {
                int number;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out number))
                {
                    files[number] = file;
                }
            }
            return files;
        }

        /// <summary>
        /// Each page that has a stroke file, rendered as it shows (picture, ink, photo, number) to PNG.
        /// </summary>
        private List<KeyValuePair<int, byte[]>> RenderSignedPages()
        {
            List<KeyValuePair<int, byte[]>> pages = new List<KeyValuePair<int, byte[]>>();
            Size size = new Size(ActualWidth / 2, ActualHeight);
            foreach (int number in NumberedFiles("Strokes", "*.isf").Keys)
            {
                UCXaml page = GetPage(number) as UCXaml;
                if (page == null)
                {
                    continue;
                }
                // A page off the current sheet is collapsed: it is laid out on its own to be drawn.
                page.Visibility = Visibility.Visible;
                page.Measure(size);
                page.Arrange(new Rect(size));
                RenderTargetBitmap bitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(page);
                // The panel puts the page back in its place at the next layout pass.
                ((UIElement)VisualTreeHelper.GetParent(page)).InvalidateArrange();
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using (MemoryStream ms = new MemoryStream())
                {
                    encoder.Save(ms);
                    pages.Add(new KeyValuePair<int, byte[]>(number, ms.ToArray()));
                }
            }
            ShowSheet();
            return pages;
        }
    }

    /// <summary>
    /// Lays the pages out as a sheet: odd pages on the left half, the cover and even pages on the
    /// right. The book collapses the pages off the current sheet.
    /// </summary>
    internal class SheetPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement page in InternalChildren)
            {
                page.Measure(new Size(availableSize.Width / 2, availableSize.Height));
            }
            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width, double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double half = finalSize.Width / 2;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                InternalChildren[i].Arrange(new Rect(i % 2 == 1 ? 0 : half, 0, half, finalSize.Height));
            }
            return finalSize;
        }
    }
}
