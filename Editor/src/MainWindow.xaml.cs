/*
 * Builds a packaged signing display from user choices: the user picks an underlay, a cover and a
 * page image, enters a title and sets its font and color, and can preview the result. On OK the
 * choices go into an XML config through ReadConfig. The three images are copied under fixed names
 * into a GRTipts folder, and the config is encrypted into adencrp.oss. The package files, together
 * with the images, are then copied into an EasySign folder that the user chooses. The fields font,
 * selectColor and Cvtouch are set by the dialog and checkbox handlers and read by OK_MouseUp. Most
 * picker handlers exist as a MouseUp and Click pair with the same body.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Timers;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Xml.Xsl;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Globalization;
using Register;
using IIPSDK;

namespace Editor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public bool IsSeletFont = false;
        /// <summary>
        /// Defaults to "en", but the constructor overwrites it with the current culture name. The
        /// value picks the language resource file and is saved under the "Language" key.
        /// </summary>
        public static readonly DependencyProperty EditerLanguageProperty = DependencyProperty.Register("EditerLanguage", typeof(string), typeof(MainWindow), new PropertyMetadata("en"));
        public string EditerLanguage
        {
            set
            {
                this.SetValue(EditerLanguageProperty, value);
            }
            get
            {
                return (string)this.GetValue(EditerLanguageProperty);
            }

        }
        /// <summary>
        /// Kept as a System.Drawing color so that OK_MouseUp can save its A, R, G and B bytes
        /// separately.
        /// </summary>
        public System.Drawing.Color selectColor = System.Drawing.Color.Black;
        /// <summary>
        /// Flipped by the cb_Frame handlers and saved under the "License" key.
        /// </summary>
        public string Cvtouch = "121";
        /// <summary>
        /// Shared by the font dialogs, the preview and the saved config; the on-window title shows
        /// it scaled by 0.322.
        /// </summary>
        public System.Drawing.Font font = new System.Drawing.Font("华文行楷", 88f);
        public MainWindow()
        {

            InitializeComponent();
            DataContext = mainWindow;
            
            // A culture name such as "zh-CN" selects Resources\Lang\zh-CN.xaml.
            CultureInfo CurrentCultureInfo = CultureInfo.CurrentCulture;
            this.EditerLanguage = CurrentCultureInfo.Name;
            ResourceDictionary langRd = null;
            try
            {

                // If no file exists for the culture, LoadComponent throws. The empty catch leaves
                // langRd null, so the window keeps the resources from its XAML.
                langRd = Application.LoadComponent(new Uri(@"Resources\Lang\" + this.EditerLanguage + ".xaml", UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {

            }
            if (langRd != null)
            {
                // Clearing first keeps a single language dictionary merged, so FindResource
                // lookups resolve only against the newly loaded strings.
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(langRd);
            }

            // When authorization is refused, Shutdown is requested, but the constructor still
            // returns normally.
            CheckAuthorization ca = new CheckAuthorization();
            bool admitted = ca.StartCheckAuthorization();
            if (!admitted)
            {
                Application.Current.Shutdown();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            this.tbTimes.Text = CheckAuthorization.showAvailableTimes();
            this.show_Title.FontFamily = new FontFamily(font.FontFamily.Name);
            // With the default font this gives 88 * 0.322 = 28.336.
            this.show_Title.FontSize = font.Size * 0.322;
            // The window handle exists only once the window has a source, which is why the hook is
            // added here and not in the constructor.
            WindowInteropHelper wih = new WindowInteropHelper(this);
            IntPtr hWnd = wih.Handle;
            HwndSource hs = HwndSource.FromHwnd(hWnd);
            hs.AddHook(new HwndSourceHook(WndProc));
            
        }
        /// <summary>
        /// Hit-test message that Windows sends to ask which part of the window lies under the
        /// cursor.
        /// </summary>
        const System.Int32 WM_NCHITTEST = 0x84;
        private System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, 
        ref bool handled)
        {
            switch (msg)
            {
                //捕捉窗体的鼠标事件
                case WM_NCHITTEST:
                    //如果鼠标是在指定的TitleBar范围内移动
                    System.Windows.Point pt = new System.Windows.Point();
                    // lParam carries screen coordinates: X in the low 16 bits and Y in the high 16
                    // bits, both signed. For example, val 0x00C8FFF6 gives X = (short)0xFFF6 = -10
                    // and Y = 200. The short casts keep negative coordinates that occur on
                    // monitors left of or above the primary one.
                    int val = unchecked((int)lParam.ToInt64());
                    pt.X = (short)(val & 0xFFFF);
                    pt.Y = (short)(val >> 16);
                    // PointFromScreen turns the screen point into window-relative units before the
                    // title-bar test.
                    if(isOnTitleBar(this.PointFromScreen(pt)))
                    {
                        handled = true;  //窗体要处理此消息
                        // Answering with caption lets the user drag the window from these regions.
                        // Every other message and point returns zero with handled left false, so
                        // WPF processes it normally.
                        return new System.IntPtr(2); //HTCAPTION,相当于移动标题栏              
                    }
                    break;
            }
            return System.IntPtr.Zero;
        }
        /// <summary>
        /// Adds a font entry to the Fonts section of the Windows profile; used by installFont.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int WriteProfileString(string lpszSection, string lpszKeyName, string lpszString);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);
 
        /// <summary>
        /// Makes a font file available to the system; installFont calls it right after copying the
        /// file.
        /// </summary>
        [DllImport("gdi32", EntryPoint = "AddFontResource")]
        public static extern int AddFontResource(string lpFileName);

        private bool isOnTitleBar(Point p)
        {
            // The title strip is the top 30 units (Y from 0 up to, but not including, 30) across X
            // ranges 0–925, 950–961 and 980–1000, all inclusive. A point such as (940, 10) falls
            // in a gap, returns false and receives normal hit testing.
            if (p.Y >= 0 && p.Y < 30 && ((p.X>=0&&p.X<=925)||(p.X>=950&&p.X<=961)||(p.X>=980&&p.X<=1000)))
                return true;
             return false;
         }

        /// <summary>
        /// The dialog opens in the Sample folder beside the executable. The chosen path is stored
        /// in tb_Basemap, which OK_MouseUp validates and copies.
        /// </summary>
        private void search_Basemap_MouseUp(object sender, MouseButtonEventArgs e)
        {
           OpenFileDialog openFileDialog = new OpenFileDialog();
           openFileDialog.Filter = "Image Format (*.jpeg,*.jpg,*.bmp,*.png,*gif)|*.jpeg;*.jpg;*.bmp;*.png;*.gif|Jpeg Format Files (*.jpeg,*.jpg)|*.jpeg;*.jpg|Bmp Format Files (*.bmp)|*.bmp|PNG Format Files (*.png)|*.png";
            openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Sample";
            bool result = (bool)openFileDialog.ShowDialog();

                if (result == true)
                {
                    tb_Basemap.Text = openFileDialog.FileName;
                    // Decoding the file here means an unreadable image throws in this handler.
                    underlay.Source = new BitmapImage(new Uri(openFileDialog.FileName));

                }
        }

        /// <summary>
        /// Clearing paper1 while paper2 shows the cover makes the preview show the cover alone
        /// until a page image is picked.
        /// </summary>
        private void search_Cover_MouseUp(object sender, MouseButtonEventArgs e)
        {
           OpenFileDialog openFileDialog = new OpenFileDialog();
           openFileDialog.Filter = "Image Format (*.jpeg,*.jpg,*.bmp,*.png,*gif)|*.jpeg;*.jpg;*.bmp;*.png;*.gif|Jpeg Format Files (*.jpeg,*.jpg)|*.jpeg;*.jpg|Bmp Format Files (*.bmp)|*.bmp|PNG Format Files (*.png)|*.png";
           bool result = (bool)openFileDialog.ShowDialog();
            if (result == true)
            {
                tb_Cover.Text = openFileDialog.FileName;
                paper1.Source = null;
                paper2.Source = new BitmapImage(new Uri(openFileDialog.FileName));
            }
        }

        /// <summary>
        /// The page image fills both papers, replacing any cover shown in paper2.
        /// </summary>
        private void search_Page_MouseUp(object sender, MouseButtonEventArgs e)
        {
           OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Image Format (*.jpeg,*.jpg,*.bmp,*.png,*gif)|*.jpeg;*.jpg;*.bmp;*.png;*.gif|Jpeg Format Files (*.jpeg,*.jpg)|*.jpeg;*.jpg|Bmp Format Files (*.bmp)|*.bmp|PNG Format Files (*.png)|*.png";
                bool result = (bool)openFileDialog.ShowDialog();
                if (result == true)
                {
                    tb_Page.Text = openFileDialog.FileName;
                    
                    paper1.Source = new BitmapImage(new Uri(openFileDialog.FileName));
                    paper2.Source = new BitmapImage(new Uri(openFileDialog.FileName));
                }
        }

        /// <summary>
        /// Checks run in order (underlay, cover, page), and the first empty one shows its localized
        /// message and stops. The title may be empty.
        /// </summary>
        private void OK_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tb_Basemap.Text == null || tb_Basemap.Text == "")
            {
                MessageBox.Show(this.FindResource("noUnderlay") as string);
                return;
            }
            else if (tb_Cover.Text == null || tb_Cover.Text == "")
            {
                MessageBox.Show(this.FindResource("noCover") as string);
                return;
            }
            else if (tb_Page.Text == null || tb_Page.Text == "")
            {
                MessageBox.Show(this.FindResource("noPaper") as string);
                return;
            }
            // conPath and conName run in parallel. Indexes 0–2 are image files, and index 3 is the
            // title text saved as a value. newConName gives the fixed file names for the three
            // images.
            string[] conPath = new string[4] { tb_Basemap.Text, tb_Cover.Text, tb_Page.Text,tb_Title.Text };
            string[] conName = new string[4] { "BasemapPath", "CoverPath", "PagePath", "Title" };
            string[] newConName = new string[3] { "edadsd41", "ds32skdy", "gfweq2324gsd" };
            // Staging folder next to the running executable.
            string GRTiptsDir = System.Windows.Forms.Application.StartupPath + "\\GRTipts";            
            if (!Directory.Exists(GRTiptsDir))
                Directory.CreateDirectory(GRTiptsDir);
            ReadConfig rcUpdate = new ReadConfig();

            // For each image, the config stores the new file name (for example "edadsd41.vbs")
            // instead of the source path, and the image is copied to that name with overwrite. For
            // i = 3, "Title" gets the text itself. A missing source file makes File.Copy throw,
            // and nothing in this method catches it.
            for (int i = 0; i < 4; i++)
            {
                if(i<3)
                {
                    rcUpdate.ModifyXml(conName[i], newConName[i] + ".vbs");
                }
                else
                {
                    rcUpdate.ModifyXml(conName[i], conPath[i]);
                }
                
                if (i<3)
                {
                    File.Copy(conPath[i], GRTiptsDir + "\\" + newConName[i] + ".vbs", true); 
                }             
            }
            // Color bytes are saved as decimal text; the default black gives A 255, R 0, G 0, B 0.
            // FontSize uses the current culture's format, so 10.5 becomes "10,5" in cultures that
            // use a decimal comma.
            rcUpdate.ModifyXml("Language",EditerLanguage);
            rcUpdate.ModifyXml("ColorA", selectColor.A.ToString());
            rcUpdate.ModifyXml("ColorR",selectColor.R.ToString());
            rcUpdate.ModifyXml("ColorG",selectColor.G.ToString());
            rcUpdate.ModifyXml("ColorB",selectColor.B.ToString());
            rcUpdate.ModifyXml("Font", font.FontFamily.Name);
            rcUpdate.ModifyXml("FontSize", font.Size.ToString());
            // Bold and italic are saved as "1" or "0" under the keys "FontBlod" and "FontStyle".
            if (font.Bold == true)
            {
                rcUpdate.ModifyXml("FontBlod", "1");
            }
            else
            {
                rcUpdate.ModifyXml("FontBlod", "0");
            }
            if (font.Italic == true)
            {
                rcUpdate.ModifyXml("FontStyle", "1");
            }
            else
            {
                rcUpdate.ModifyXml("FontStyle", "0");
            }
            
            rcUpdate.ModifyXml("License",Cvtouch);
            //添加加密内容  
            IIPCXmlKeycrypt sri = new IIPCXmlKeycrypt();
            // The encrypted config is written to the startup folder. This has to happen after
            // every ModifyXml call so the output holds all values, and before the copy loop, which
            // picks adencrp.oss up from that folder.
            sri.XmlEncryptOutPath = System.Windows.Forms.Application.StartupPath + "\\adencrp.oss";
            sri.Encrypt(rcUpdate.doc, "<KEY_NAME>", "<KEY_PASSWORD>");
            MessageBox.Show(this.FindResource("savePath") as string);

            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.Tag = this.FindResource("create") as string;
            // The dialog result is not read. A cancel leaves SelectedPath at its initial empty
            // value, which the next check catches.
            fbd.ShowDialog();
            if (fbd.SelectedPath != String.Empty)
            {
                // If an EasySign folder already exists, the user must confirm overwriting.
                // Answering No leaves everything as it was.
                string AppPath = fbd.SelectedPath + "\\EasySign";
                if (Directory.Exists(AppPath))
                {
                    if(MessageBox.Show(this.FindResource("cover") as string, this.FindResource("cover_title") as string,MessageBoxButton.YesNo,MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            if (!Directory.Exists(AppPath))
                                Directory.CreateDirectory(AppPath);
                            foreach (string fileName in Directory.GetFiles(System.Windows.Forms.Application.StartupPath))
                            {
                                // Matching uses Contains on the file name, so a name like
                                // "EasySign.exe.config" also matches and is copied. Existing files
                                // in the target are overwritten.
                                if (Path.GetFileName(fileName).Contains("adencrp.oss") || Path.GetFileName(fileName).Contains("EasySign.exe") || Path.GetFileName(fileName).Contains("IIPSDK.dll") || Path.GetFileName(fileName).Contains("WPFMitsuControls.DLL") || Path.GetFileName(fileName).Contains("WPFMitsuControls.dll") || Path.GetFileName(fileName).Contains("iTextSharp.LGPLv2.Core.dll") || Path.GetFileName(fileName).Contains("BouncyCastle.Cryptography.dll"))
                                {
                                    File.Copy(fileName, AppPath + "\\" + Path.GetFileName(fileName), true); 
                                }
                            }
                            if (!Directory.Exists(AppPath + "\\GRTipts"))
                                Directory.CreateDirectory(AppPath + "\\GRTipts");
                            // SetAttributes replaces the folder's attributes with Hidden alone.
                            File.SetAttributes(AppPath + "\\GRTipts", FileAttributes.Hidden);
                            // The images are copied from the user's original paths, not from the
                            // local GRTipts copies, under the same fixed names the config refers
                            // to.
                            File.Copy(conPath[0], AppPath + "\\GRTipts\\" + newConName[0] + ".vbs", true);
                            File.Copy(conPath[1], AppPath + "\\GRTipts\\" + newConName[1] + ".vbs", true);
                            File.Copy(conPath[2], AppPath + "\\GRTipts\\" + newConName[2] + ".vbs", true);
                            // Runs only after every copy has succeeded.
                            this.tbTimes.Text = CheckAuthorization.showAvailableTimes2();
                        }
                        catch (Exception ex)
                        {
                            // Any I/O failure is shown under the cover_title caption. Files
                            // already copied stay in place.
                            System.Windows.MessageBox.Show(ex.Message, this.FindResource("cover_title") as string);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // A new target folder needs no confirmation; the steps are otherwise the
                        // same as in the overwrite branch.
                        Directory.CreateDirectory(AppPath);
                        foreach (string fileName in Directory.GetFiles(System.Windows.Forms.Application.StartupPath))
                        {
                            if (Path.GetFileName(fileName).Contains("adencrp.oss") || Path.GetFileName(fileName).Contains("EasySign.exe") || Path.GetFileName(fileName).Contains("IIPSDK.dll") || Path.GetFileName(fileName).Contains("WPFMitsuControls.DLL") || Path.GetFileName(fileName).Contains("WPFMitsuControls.dll") || Path.GetFileName(fileName).Contains("iTextSharp.LGPLv2.Core.dll") || Path.GetFileName(fileName).Contains("BouncyCastle.Cryptography.dll"))
                            {
                                File.Copy(fileName, AppPath + "\\" + Path.GetFileName(fileName), true); 
                            }
                        }
                        if (!Directory.Exists(AppPath + "\\GRTipts"))
                            Directory.CreateDirectory(AppPath + "\\GRTipts");
                        File.SetAttributes(AppPath + "\\GRTipts", FileAttributes.Hidden);
                        File.Copy(conPath[0], AppPath + "\\GRTipts\\" + newConName[0] + ".vbs", true);
                        File.Copy(conPath[1], AppPath + "\\GRTipts\\" + newConName[1] + ".vbs", true);
                        File.Copy(conPath[2], AppPath + "\\GRTipts\\" + newConName[2] + ".vbs", true);
                        this.tbTimes.Text = CheckAuthorization.showAvailableTimes2();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show(ex.Message, this.FindResource("cover_title") as string);
                    }
                }
            }            
        }

        private void Cancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        private void windowMinisize_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Minimizes the application's main window rather than addressing this instance
            // directly.
            System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }
        private void cb_Frame_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the frame box replaces the value saved as "License"; unchecking restores
            // the default "121".
            Cvtouch = "3213131313";
        }

        private void cb_Frame_Unchecked(object sender, RoutedEventArgs e)
        {
            Cvtouch = "121";

        }
        private void cbo_Language_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reads EditerLanguage rather than the combo's selected item, so a new language loads
            // only if that property already holds it when the event fires. Missing files are
            // ignored the same way as in the constructor.
            ResourceDictionary langRd = null;
            try
            {

                langRd = Application.LoadComponent(new Uri(@"Resources\Lang\" + this.EditerLanguage + ".xaml", UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {

            }
            if (langRd != null)
            {
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(langRd);
            }

        }

        private void ColorSelect_MouseDown(object sender, MouseButtonEventArgs e)
        {
               // The System.Drawing color is kept for saving and converted into a WPF brush for
               // display. The same brush is later handed to the preview window.
               System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
               System.Windows.Forms.DialogResult result = cd.ShowDialog();
               if (result == System.Windows.Forms.DialogResult.OK)
                {
                    selectColor = cd.Color;
                    this.ColorSelect.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B));
                    show_Title.Foreground = ColorSelect.Background;
                }
        }

        private void TitleFont_MouseDown(object sender, MouseButtonEventArgs e)
        {
               // The dialog starts from the current font. A picked size of 10.5 shows as
               // Math.Ceiling(10.5) * 0.322 = 3.542, while Window_Loaded scales without rounding.
               System.Windows.Forms.FontDialog fd = new System.Windows.Forms.FontDialog();
               fd.Font = font;
               
               System.Windows.Forms.DialogResult result = fd.ShowDialog();
               if (result == System.Windows.Forms.DialogResult.OK)
               {
                   font = fd.Font;
                   show_Title.FontFamily = new FontFamily(font.FontFamily.Name);
                   show_Title.FontSize = Math.Ceiling(font.Size) * 0.322;
                   if (font.Bold == true)
                   {
                     show_Title.FontWeight = System.Windows.FontWeights.Bold;
                   }
                   else
                   {
                     show_Title.FontWeight = System.Windows.FontWeights.Normal;
                   }
                   // Italic is shown as Oblique in the on-window title and in the preview.
                   if (font.Italic == true)
                   {
                       show_Title.FontStyle = System.Windows.FontStyles.Oblique;
                   }
                   else
                   {
                       show_Title.FontStyle = System.Windows.FontStyles.Normal;
                   }
                   
               }
        }

        private void txt_Title_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the on-window title and the preview source in step with the text box.
            this.show_Title.Content = this.tb_Title.Text;
        }

        private void image_MouseEnter(object sender, MouseEventArgs e)
        {
            // Needs a RenderTransform that is a TransformGroup whose first child is a
            // ScaleTransform; any other setup throws here. 1.2 enlarges the image by 20 percent on
            // hover.
            ScaleTransform scale = (ScaleTransform)(((sender as Image).RenderTransform as TransformGroup).Children[0]);
            scale.ScaleX = scale.ScaleY = 1.2;
        }

        private void image_MouseLeave(object sender, MouseEventArgs e)
        {
            ScaleTransform scale = (ScaleTransform)(((sender as Image).RenderTransform as TransformGroup).Children[0]);
            // Returns the image to its normal size when the pointer leaves.
            scale.ScaleX = scale.ScaleY = 1.0;
        }

        private void button_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover scaling as for images, applied to buttons with the same transform setup.
            ScaleTransform scale = (ScaleTransform)(((sender as Button).RenderTransform as TransformGroup).Children[0]);
            scale.ScaleX = scale.ScaleY = 1.2;
        }

        private void button_MouseLeave(object sender, MouseEventArgs e)
        {
            ScaleTransform scale = (ScaleTransform)(((sender as Button).RenderTransform as TransformGroup).Children[0]);
            // Returns the button to its normal size when the pointer leaves.
            scale.ScaleX = scale.ScaleY = 1.0;
        }

        public static bool installFont(string FontFileName)
        {          
                string fontPath = Environment.GetEnvironmentVariable("WINDIR") + @"\Fonts";
                string SourceFilePath = FontFileName;
                string DestFilePath = fontPath + "\\" + Path.GetFileName(FontFileName);
            try
            {
                if (!File.Exists(DestFilePath))
                {
                    File.Copy(SourceFilePath, DestFilePath);
                    AddFontResource(DestFilePath);
                    WriteProfileString("Fonts", Path.GetFileName(FontFileName) + "(TrueType)", Path.GetFileName(FontFileName));
                }   
                    }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("[ " + Path.GetFileName(FontFileName) + " ]字体安装失败！原因：" + ex.Message);
                return false;
            }
                return true;
        }

        private void lb_Preview_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The preview uses the unscaled font size, rounded up, so 88 stays 88 instead of
            // 28.336. Bold and italic are set only when true, and the new window keeps its own
            // defaults otherwise.
            WindowPreview wp = new WindowPreview();
            wp.title.Content = show_Title.Content;
            wp.title.FontFamily = new FontFamily(font.FontFamily.Name);
            wp.title.FontSize = Math.Ceiling(font.Size);
            if (font.Bold == true)
            {
                wp.title.FontWeight = System.Windows.FontWeights.Bold;
            }
            if (font.Italic == true)
            {
                wp.title.FontStyle = System.Windows.FontStyles.Oblique;
            }
            wp.title.Foreground = ColorSelect.Background;

            // Shows the underlay as the window background and the current paper images. The
            // preview opens modally, so this handler waits until it closes.
            wp.Background = new ImageBrush(underlay.Source);
            wp.previewPaper1.Source = paper1.Source;
            wp.previewPaper2.Source = paper2.Source;
            wp.ShowDialog();
        }

        /// <summary>
        /// Click counterpart of TitleFont_MouseDown, with identical font handling.
        /// </summary>
        private void TitleFont_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FontDialog fd = new System.Windows.Forms.FontDialog();
            fd.Font = font;

            System.Windows.Forms.DialogResult result = fd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                font = fd.Font;
                show_Title.FontFamily = new FontFamily(font.FontFamily.Name);
                show_Title.FontSize = Math.Ceiling(font.Size) * 0.322;
                if (font.Bold == true)
                {
                    show_Title.FontWeight = System.Windows.FontWeights.Bold;
                }
                else
                {
                    show_Title.FontWeight = System.Windows.FontWeights.Normal;
                }
                if (font.Italic == true)
                {
                    show_Title.FontStyle = System.Windows.FontStyles.Oblique;
                }
                else
                {
                    show_Title.FontStyle = System.Windows.FontStyles.Normal;
                }

            }
        }

        /// <summary>
        /// Click counterpart of ColorSelect_MouseDown.
        /// </summary>
        private void ColorSelect_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            System.Windows.Forms.DialogResult result = cd.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                selectColor = cd.Color;
                this.ColorSelect.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B));
                show_Title.Foreground = ColorSelect.Background;
            }
        }

        /// <summary>
        /// Click counterpart of search_Cover_MouseUp; it clears paper1 the same way.
        /// </summary>
        private void search_Cover_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Image Format (*.jpeg,*.jpg,*.bmp,*.png,*gif)|*.jpeg;*.jpg;*.bmp;*.png;*.gif|Jpeg Format Files (*.jpeg,*.jpg)|*.jpeg;*.jpg|Bmp Format Files (*.bmp)|*.bmp|PNG Format Files (*.png)|*.png";
            bool result = (bool)openFileDialog.ShowDialog();
            if (result == true)
            {
                tb_Cover.Text = openFileDialog.FileName;
                paper1.Source = null;
                paper2.Source = new BitmapImage(new Uri(openFileDialog.FileName));
            }
        }

        /// <summary>
        /// Click counterpart of search_Page_MouseUp.
        /// </summary>
        private void search_Page_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Image Format (*.jpeg,*.jpg,*.bmp,*.png,*gif)|*.jpeg;*.jpg;*.bmp;*.png;*.gif|Jpeg Format Files (*.jpeg,*.jpg)|*.jpeg;*.jpg|Bmp Format Files (*.bmp)|*.bmp|PNG Format Files (*.png)|*.png";
                bool result = (bool)openFileDialog.ShowDialog();
                if (result == true)
                {
                    tb_Page.Text = openFileDialog.FileName;

                    paper1.Source = new BitmapImage(new Uri(openFileDialog.FileName));
                    paper2.Source = new BitmapImage(new Uri(openFileDialog.FileName));
                }
        }

        /// <summary>
        /// Click counterpart of search_Basemap_MouseUp, also opening in the Sample folder.
        /// </summary>
        private void search_Basemap_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Image Format (*.jpeg,*.jpg,*.bmp,*.png,*gif)|*.jpeg;*.jpg;*.bmp;*.png;*.gif|Jpeg Format Files (*.jpeg,*.jpg)|*.jpeg;*.jpg|Bmp Format Files (*.bmp)|*.bmp|PNG Format Files (*.png)|*.png";
            openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Sample";
            bool result = (bool)openFileDialog.ShowDialog();

                        if (result == true)
                        {
                            tb_Basemap.Text = openFileDialog.FileName;
                            underlay.Source = new BitmapImage(new Uri(openFileDialog.FileName));
                        }
        }
    }
}
