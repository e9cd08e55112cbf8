/*
 * Runs the main window around a page-turning book control, myBook, whose pages keep ink strokes in
 * numbered .isf files under a Strokes folder. The constructor reads settings and the language
 * dictionary, makes sure stroke files 1 to 10 exist and creates the timers; OnLoaded then runs the
 * device check and styles the title. Page turns add blank UCXaml pages near the end of the book
 * and relabel nine jump buttons from the stroke file count. DispatcherTimers split slow work into
 * steps: a countdown before a camera capture, a delayed screen capture for printing, walking every
 * sheet before saving, and a random sheet draw. The camera and draw modes hide the other grid
 * children and disable the book, then show and enable them again on exit.
 */
#define TRACE

namespace EasySign {
    using EasySign;
    using IIPSDK;
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Imaging;
    using System.Collections;
    using WPFMitsuControls;
    using System.Windows.Ink;
    using System.Runtime.InteropServices;
    using System.Windows.Input.StylusPlugIns;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using System.Drawing.Imaging;
    using Forms = System.Windows.Forms;

    public partial class Window1 : System.Windows.Window {
        /// <summary>
        /// Folder of per-page stroke files. The constructor creates it and fills slots 1 to 10, and
        /// the jump buttons and the draw range are derived from how many .isf files it holds.
        /// </summary>
        private string StrokesPath = Forms.Application.StartupPath + "\\Strokes";
        /// <summary>
        /// One shared generator for the draw, so repeated ticks do not reseed from the clock.
        /// </summary>
        private Random ran = new Random();
        /// <summary>
        /// Settings from ReadConfig: index 0 is the background file name under GRTipts, 1 is
        /// CoverPath, 2 is PagePath (also copied to PageEntity.pageImage) and 3 is the title text.
        /// </summary>
        public string[] imagePath = new string[4];
        /// <summary>
        /// Camera window while it is open. It is set to null after every close so later handlers
        /// can test for it.
        /// </summary>
        public RealVideo real;
        /// <summary>
        /// True only while the RealVideo window is shown. It also stops page turns from hiding the
        /// photo buttons during capture.
        /// </summary>
        public bool isOpenVedio = false;
        /// <summary>
        /// Tracks whether photoStartStory has run without a matching photoStopStory, so each
        /// animation plays only once per toggle.
        /// </summary>
        public bool isPlay = false;
        public System.Windows.Media.Color myTitileColor = new System.Windows.Media.Color();
        public string mLanguage = null;
        public string fontfamily=null;
        public string fontSize=null;
        public string fontBold=null;
        public string fontStyle=null;
        /// <summary>
        /// Empty collection saved into each missing stroke slot, so every new .isf file holds a
        /// valid empty stroke set.
        /// </summary>
        private StrokeCollection stc;
        private DispatcherTimer giftTimer;
        /// <summary>
        /// Sheet indexes already picked in the draw. giftTimer_Tick skips these, and
        /// Button_repeat_Click clears them.
        /// </summary>
        private ArrayList AlreadyWin = new ArrayList();
        /// <summary>
        /// Inclusive sheet range for the draw, set by Button_star_Click before giftTimer starts.
        /// </summary>
        public int drawingStartPage = 0;
        public int drawingEndPage = 0;
        private bool isGift = false;
        private DispatcherTimer takePhotoTimer;
        private DispatcherTimer countBackwardsTimer;
        /// <summary>
        /// Seconds left in the photo countdown. Button_Click_5 sets it to 3 and
        /// countBackwardsTimer_Tick decrements it.
        /// </summary>
        private int backwarksNum;
        private DispatcherTimer PrtScTimer;
        private DispatcherTimer SaveTimer;
        private DispatcherTimer SavePdfTimer;
        /// <summary>
        /// Next sheet to visit during a save pass. It starts at 1 because the pass ends by
        /// resetting to sheet 0, and both SaveTimer and SavePdfTimer share and reset it.
        /// </summary>
        private int refreshIndex = 1;
        /// <summary>
        /// Counts ReadAdd events from the book; see myReadAdd.
        /// </summary>
        private int readIndex = 0;
        /// <summary>
        /// Settings are read before InitializeComponent, so the fields the XAML and OnLoaded use
        /// are already filled when the window is built.
        /// </summary>
        public Window1() {
            ReadConfig();
            this.InitializeComponent();
            myBook.PageRightTurned += myPageRightTurned;
            myBook.ReadAdd += myReadAdd;
            myBook.PageLeftTurned += myLeftPageTurned;
            // The language dictionary is optional. A missing or bad Resources\Lang file is
            // swallowed and the existing resources stay in place.
            ResourceDictionary dic = null;
            try {
                dic = (ResourceDictionary)Application.LoadComponent(new Uri("Resources\\Lang\\" + mLanguage + ".xaml", System.UriKind.Relative));
            }
            catch {
            }
            if (dic != null) {
                // The loaded dictionary replaces all merged dictionaries instead of being stacked,
                // so FindResource keys such as IfExit and noConfig resolve from the chosen
                // language.
                if (Resources.MergedDictionaries.Count > 0) {
                    Resources.MergedDictionaries.Clear();
                }
                Resources.MergedDictionaries.Add(dic);
            }
            // Saved strokes and avatars are loaded into the book only when their folders exist,
            // because on a first run neither has been created yet.
            if (System.IO.Directory.Exists(StrokesPath)) {
                myBook.ReadStrokes();                
            }
            if (System.IO.Directory.Exists(Forms.Application.StartupPath + "\\Avatar")) {             
                myBook.ReadAvatar();
            }	
            // All timers are created here but only started by handlers. The countdown ticks every
            // second, capture and print run once after 15 ms and 1 s, and the draw and save passes
            // step every 10 ms.
            countBackwardsTimer = new DispatcherTimer();
            countBackwardsTimer.Interval = new TimeSpan(0, 0, 0, 1);
            countBackwardsTimer.Tick += new EventHandler(countBackwardsTimer_Tick);
            takePhotoTimer = new DispatcherTimer();
            takePhotoTimer.Interval = new TimeSpan(0, 0, 0, 0, 15);
            takePhotoTimer.Tick += new EventHandler(takePhotoTimer_Tick);
            PrtScTimer = new DispatcherTimer();
            PrtScTimer.Interval = new TimeSpan(0, 0, 0, 1);          
            PrtScTimer.Tick += new EventHandler(PrtScTimer_Tick);
            giftTimer = new DispatcherTimer();
            giftTimer.Interval = new TimeSpan(0,0,0,0,10);
            giftTimer.Tick += new EventHandler(giftTimer_Tick);
            SaveTimer = new DispatcherTimer();
            SaveTimer.Interval = new TimeSpan(0, 0, 0, 0, 10);
            SaveTimer.Tick += new EventHandler(SaveTimer_Tick);
            SavePdfTimer = new DispatcherTimer();
            SavePdfTimer.Interval = new TimeSpan(0, 0, 0, 0, 10);
            SavePdfTimer.Tick += new EventHandler(SavePdfTimer_Tick);

            // The folder is created after ReadStrokes was skipped for it, so a first run starts
            // with empty slots rather than loading anything.
            if (!System.IO.Directory.Exists(StrokesPath)) {
                System.IO.Directory.CreateDirectory(StrokesPath);
            }
            stc = new StrokeCollection();
            // Only missing slots are written, so existing strokes in 1.isf to 10.isf are never
            // overwritten by empty ones.
            for (int i = 1; i <= 10; i++) {
                if (!System.IO.File.Exists(StrokesPath + "\\" + i + ".isf")) {
                    using (FileStream fs = new FileStream(StrokesPath + "\\" + i + ".isf", FileMode.Create)) {
                        stc.Save(fs);
                    }
                }
            }
            DirectoryInfo TheFolder = new DirectoryInfo(StrokesPath);
            FileInfo[] FileList = TheFolder.GetFiles("*.isf");
            // With more than ten files, the nine buttons show evenly spaced page numbers. For
            // example, 47 files give gol 4 and labels 4, 8, ... 36. At exactly ten files the XAML
            // labels stay.
            if (FileList.Length>10) {
                int gol=FileList.Length / 10;
                btnnum1.Content = gol;
                btnnum2.Content = 2 * gol;
                btnnum3.Content = 3 * gol;
                btnnum4.Content = 4 * gol;
                btnnum5.Content = 5 * gol;
                btnnum6.Content = 6 * gol;
                btnnum7.Content = 7 * gol;
                btnnum8.Content = 8 * gol;
                btnnum9.Content = 9 * gol; 
            }
        }
        /// <summary>
        /// Runs once a second after Button_Click_5. Starting at 3, it shows 2, then 1, and on the
        /// third tick hits 0, clears the overlay text and starts the one-shot capture timer.
        /// </summary>
        private void countBackwardsTimer_Tick(object sender,EventArgs e) {
            backwarksNum--;
            // If the camera window has already been closed, the countdown stops, and the capture
            // never starts because real is checked again below.
            if (real!=null) {
                real.StrCountNumber = backwarksNum.ToString();
            }
            else {
                countBackwardsTimer.Stop();
            }           
            if (backwarksNum == 0) {
                countBackwardsTimer.Stop();
                if (real!=null) {
                    real.StrCountNumber = null;
                    takePhotoTimer.Start();
                }
            }
        }
        /// <summary>
        /// One-shot: the timer stops first so the 15 ms interval cannot fire a second capture while
        /// this one runs.
        /// </summary>
        private void takePhotoTimer_Tick(object sender, EventArgs e) {
            takePhotoTimer.Stop();
            Image img = real.captureVideo();
            if (img!=null) {             
                // Fixed size, soft shadow, margin and a -15 degree tilt style the photo before
                // myBook.addImage places it on the current page.
                img.Width = 460f;
                img.Height = 410f;
                DropShadowEffect des = new DropShadowEffect();
                des.BlurRadius = 12;
                des.Color = (System.Windows.Media.Color)(ColorConverter.ConvertFromString("#FFB6B0B0"));
                des.Direction = 265;               
                des.ShadowDepth = 4;
                img.Effect = des;
                img.Margin = new Thickness(30, 200, 0, 0);
                RotateTransform imgR = new RotateTransform(-15);
                img.RenderTransform = imgR;
                myBook.addImage(img);
                try {
                    string path = Forms.Application.StartupPath + "\\Avatar";
                    if (!System.IO.Directory.Exists(path)) {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    // The avatar file is named after the left page of the current sheet,
                    // sheet*2-1. For example, sheet 3 saves 5.jpg. The cover (sheet 0) and sheets
                    // past half the item count are not saved.
                    if (myBook.CurrentSheetIndex != 0) {
                        if ((myBook.CurrentSheetIndex+1)<=myBook.GetItemsCount()/2) {
                            FormImage.SaveAvatar(img,path+"\\"+Convert.ToString(myBook.CurrentSheetIndex*2-1)+".jpg");
                        }                       
                    }
                }catch (Exception ex) {
                    // If saving fails, the camera is closed and real is set to null here, so the
                    // close block below is skipped and the window is not closed twice.
                    real.Window_Closed();
                    isOpenVedio = false;
                    real.Close();
                    real = null;
                    MessageBox.Show(ex.Message);
                }
                
            }
            // The camera closes after every capture, even when captureVideo returned null, and
            // then all controls are shown and the book is enabled again.
            if (real != null) {
                real.Window_Closed();
                isOpenVedio = false;
                real.Close();
                real = null;
            }
            for (int i = 0; i < mainGrid.Children.Count; i++) {
                mainGrid.Children[i].Visibility = Visibility.Visible;
            }
            myBook.IsEnabled = true;
        }
        /// <summary>
        /// checkMydevice runs first, so the app may be shut down before any styling or background
        /// is applied.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs args) {
            checkMydevice();      
            EasySignTitle.FontFamily = new FontFamily(fontfamily);
            EasySignTitle.FontSize = Convert.ToDouble(fontSize);
            if (fontBold == "1") {
                EasySignTitle.FontWeight = FontWeights.Bold;
            }
            else {
                EasySignTitle.FontWeight = FontWeights.Normal;
            }
            // Only "1" changes the style, to Oblique. Any other value leaves the XAML style as it
            // is, while bold is set either way.
            if (fontStyle=="1") {
                EasySignTitle.FontStyle = FontStyles.Oblique;
            }
            EasySignTitle.Content = imagePath[3];
            EasySignTitle.Foreground = new SolidColorBrush(myTitileColor);
            refreshPage();
            // The background is swapped only when the configured file exists in GRTipts. Otherwise
            // the XAML background stays.
            if (System.IO.File.Exists(Forms.Application.StartupPath + "\\GRTipts\\" + imagePath[0])) {
                BitmapImage back = new BitmapImage(new Uri(Forms.Application.StartupPath + "\\GRTipts\\" + imagePath[0]));
                System.Windows.Media.ImageBrush bui = new System.Windows.Media.ImageBrush();
                bui.ImageSource = back;
                this.Background = bui;
            }            
        }
        /// <summary>
        /// Each ReadAdd raises the counter. The first eight calls do nothing and every later call
        /// appends one blank page and redraws page numbers.
        /// </summary>
        private void myReadAdd() {
            readIndex++;
            if (readIndex>8) {
                UCXaml uc = new UCXaml();
                myBook.addX(uc);
                refreshPage();
            }
        }
        /// <summary>
        /// When the book turns right past (Items.Count-5)/2, two blank pages (one sheet) are
        /// appended. For example, with 25 items the threshold is 10, so reaching sheet 11 adds
        /// pages.
        /// </summary>
        private void myPageRightTurned() {
            if (myBook.CurrentSheetIndex > (myBook.Items.Count - 5) / 2) {
                UCXaml uc = new UCXaml();
                myBook.addX(uc);
                refreshPage();
                UCXaml uc1 = new UCXaml();
                myBook.addX(uc1);
                refreshPage();
            }
            // Turning a page while the camera is closed withdraws the photo buttons that
            // photoStartStory slid out.
            if (isPlay&&!isOpenVedio) {
                photoStopStory();
                isPlay = false;
            }
            DirectoryInfo TheFolder = new DirectoryInfo(StrokesPath);
            FileInfo[] FileList = TheFolder.GetFiles("*.isf");
            // Labels are recomputed only when the file count plus 2 is a multiple of ten. For
            // example, 38 files give gol 4 and labels 4 to 36.
            if ((FileList.Length + 2) % 10 == 0) {
                int gol=(FileList.Length + 2) / 10;
                btnnum1.Content = gol;
                btnnum2.Content = 2 * gol;
                btnnum3.Content = 3 * gol;
                btnnum4.Content = 4 * gol;
                btnnum5.Content = 5 * gol;
                btnnum6.Content = 6 * gol;
                btnnum7.Content = 7 * gol;
                btnnum8.Content = 8 * gol;
                btnnum9.Content = 9 * gol;
            }
        }
        /// <summary>
        /// Same photo-button and label logic as the right-turn handler, but without appending
        /// pages.
        /// </summary>
        private void myLeftPageTurned() {
            if (isPlay && !isOpenVedio) {
                photoStopStory();
                isPlay = false;
            }
            DirectoryInfo TheFolder = new DirectoryInfo(StrokesPath);
            FileInfo[] FileList = TheFolder.GetFiles("*.isf");
            if ((FileList.Length + 2) % 10 == 0) {
                int gol = (FileList.Length + 2) / 10;
                btnnum1.Content = gol;
                btnnum2.Content = 2 * gol;
                btnnum3.Content = 3 * gol;
                btnnum4.Content = 4 * gol;
                btnnum5.Content = 5 * gol;
                btnnum6.Content = 6 * gol;
                btnnum7.Content = 7 * gol;
                btnnum8.Content = 8 * gol;
                btnnum9.Content = 9 * gol;
            }
        }
        /// <summary>
        /// Page numbers are set for the current sheet and both neighbours so the pages shown during
        /// a turn animation are labelled. The book then switches back to ink edit mode.
        /// </summary>
        private void refreshPage() {
            myBook.PageNum(myBook.CurrentSheetIndex);          
            myBook.PageNum(myBook.CurrentSheetIndex+1);
            myBook.PageNum(myBook.CurrentSheetIndex-1);
            myBook.changeEditModeInk();
        }
        /// <summary>
        /// The add threshold here is one sheet lower than in myPageRightTurned,
        /// (Items.Count-5)/2-1. With 25 items that is 9, so a sheet is appended one step earlier
        /// when using the button.
        /// </summary>
        void AutoNextClick(object sender, RoutedEventArgs e) {
            myBook.AnimateToNextPage(false, 800);
            this.myBook.Focus();
            if(myBook.CurrentSheetIndex > (myBook.Items.Count - 5) / 2-1) {
                UCXaml uc = new UCXaml();
                myBook.addX(uc);
                refreshPage();
                UCXaml uc1 = new UCXaml();
                myBook.addX(uc1);
                refreshPage();
            }
        }
        void AutoPreviousClick(object sender, RoutedEventArgs e) {
            myBook.AnimateToPreviousPage(false, 800);
            this.myBook.Focus();
        }
        /// <summary>
        /// These two move without animation, unlike AutoPreviousClick and AutoNextClick, which
        /// animate over 800 ms.
        /// </summary>
        void AutoPreviousPageClick(object sender, RoutedEventArgs e) {
            myBook.MoveToPreviousPage();
        }
        void AutoNextPageClick(object sender, RoutedEventArgs e) {
            myBook.MoveToNextPage();
        }        
        private void Button_Click(object sender, RoutedEventArgs e) {
            myBook.changeEditMode();
        }
        private void Button_Click_1(object sender, RoutedEventArgs e) {
            myBook.changeEditModeInk();  
        }
        /// <summary>
        /// Hides the main window, taken as the application's first window, and shows a small
        /// ReturnWindow 80 pixels from the right edge and 400 from the bottom of the primary
        /// screen.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e) {
            Window1 win = (Window1)Application.Current.Windows[0];
            win.Hide();
            ReturnWindow rewin = new ReturnWindow();
            rewin.Top = SystemParameters.PrimaryScreenHeight-400;
            rewin.Left = SystemParameters.PrimaryScreenWidth-80;
            rewin.Show();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e) {
            // SaveLast runs before the prompt, so it happens whether or not the user confirms
            // exit.
            myBook.SaveLast();
            if(MessageBox.Show(this.FindResource("IfExit") as string, "", 
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                    Application.Current.MainWindow.Close();
            }
        }
        /// <summary>
        /// One sheet per 10 ms tick: sheets 1 up to (Items.Count-5)/2-1 are made current and
        /// renumbered, then the book returns to sheet 0 and myBook.Save runs. With 25 items, sheets
        /// 1 to 9 are visited and the tenth tick saves.
        /// </summary>
        private void SaveTimer_Tick(object sender,EventArgs e) {
            if (refreshIndex<(myBook.Items.Count-5)/2) {
                myBook.CurrentSheetIndex = refreshIndex;
                refreshPage();
                refreshIndex++;
            }
            else {
                myBook.CurrentSheetIndex = 0;
                refreshIndex = 1;
                this.SaveTimer.Stop();
                myBook.Save();
            }
        }
        /// <summary>
        /// Same sheet walk as SaveTimer_Tick, ending in SaveToPdf. Both timers share refreshIndex,
        /// so running them together would advance one counter from two places.
        /// </summary>
        private void SavePdfTimer_Tick(object sender, EventArgs e) {
            if (refreshIndex < (myBook.Items.Count - 5) / 2) {
                myBook.CurrentSheetIndex = refreshIndex;
                refreshPage();
                refreshIndex++;
            }
            else {
                myBook.CurrentSheetIndex = 0;
                refreshIndex = 1;
                this.SavePdfTimer.Stop();
                myBook.SaveToPdf();
            }
        }
        /// <summary>
        /// The check needs the adencrp.oss file. When readLicenseXml returns false,
        /// IIPHHardwareSpot must accept this window, otherwise an alert is shown and the
        /// application shuts down.
        /// </summary>
        private void checkMydevice() {
            if (System.IO.File.Exists(Forms.Application.StartupPath + "\\adencrp.oss")) {                
                ReadConfig readXml = new ReadConfig();               
                if(!readXml.readLicenseXml()) {
                    IIPHHardwareSpot mRexSpot = new IIPHHardwareSpot();
                    if (!mRexSpot.isEasyMeetingFrame(this)) {//没有相应硬件
                        MessageBox.Show(this.FindResource("bandingAlert") as string);
                        Application.Current.Shutdown();
                    }
                }              
            }
            else {
                MessageBox.Show(this.FindResource("noConfig") as string);
                Application.Current.Shutdown();
            }
        }
        /// <summary>
        /// Each setting is read by key through the ReadConfig class. The title colour is built from
        /// four separate ARGB parts, and Convert.ToByte throws on text that is not a number from 0
        /// to 255.
        /// </summary>
        private void ReadConfig() {
            if (System.IO.File.Exists(Forms.Application.StartupPath + "\\adencrp.oss")) {               
                ReadConfig readXml = new ReadConfig();                
                imagePath[0] = readXml.readXml("BasemapPath");
                imagePath[1] = readXml.readXml("CoverPath");
                imagePath[2] = readXml.readXml("PagePath");
                imagePath[3] = readXml.readXml("Title");
                mLanguage = readXml.readXml("Language");
                string ColorA=readXml.readXml("ColorA");
                string ColorR = readXml.readXml("ColorR");
                string ColorG = readXml.readXml("ColorG");
                string ColorB = readXml.readXml("ColorB");
                fontfamily = readXml.readXml("Font");
                fontSize = readXml.readXml("FontSize");
                fontBold = readXml.readXml("FontBlod");
                fontStyle = readXml.readXml("FontStyle");
                myTitileColor=System.Windows.Media.Color.FromArgb(Convert.ToByte(ColorA), Convert.ToByte(ColorR), Convert.ToByte(ColorG), Convert.ToByte(ColorB));
                // The page image path goes into a static on PageEntity, so pages created after
                // this point can use it.
                PageEntity.pageImage=imagePath[2];            
            }
            else {
                // Without the adencrp.oss file, nothing is read, and the window asks for shutdown
                // instead.
                MessageBox.Show(this.FindResource("noConfig") as string);
                Application.Current.Shutdown();
            }
        }
        /// <summary>
        /// Reads PageNum from config as a sheet index. Any read or parse failure gives 0, the
        /// cover.
        /// </summary>
        private int getLastSheetIndex() {
            try {
                ReadConfig readXml = new ReadConfig();
                String pagenum = readXml.readXml("PageNum");
                return Convert.ToInt32(pagenum);
            }
            catch {
                return 0;
            }  
        }

        /// <summary>
        /// Each jump calls SaveLast before changing CurrentSheetIndex.
        /// </summary>
        private void Jump_0page(object sender, RoutedEventArgs e) {
            myBook.SaveLast();
            myBook.CurrentSheetIndex = 0;
            refreshPage();
        }
        private void Jumppage(object sender, RoutedEventArgs e) {
            myBook.SaveLast();
            // The button's label is a page number and is turned into the sheet holding it. For
            // example, labels 7 and 8 both give Math.Ceiling(7/2.0) and 8/2, sheet 4.
            myBook.CurrentSheetIndex = (int)Math.Ceiling(double.Parse((sender as Button).Content.ToString())/2);
            refreshPage();
        }
        private void Jump_100page(object sender, RoutedEventArgs e) {
            myBook.SaveLast();
            DirectoryInfo TheFolder = new DirectoryInfo(StrokesPath);
            FileInfo[] FileList = TheFolder.GetFiles("*.isf");
            // Jumps to the sheet at half the stroke file count. For example, 23 files give sheet
            // 11 by integer division.
            myBook.CurrentSheetIndex = FileList.Length/2;
            refreshPage();
            // The end test here uses (Items.Count-1)/2-1, so landing within a sheet of the end
            // appends one blank sheet, keeping a page to turn to.
            if (myBook.CurrentSheetIndex >= (myBook.Items.Count - 1) / 2 - 1) {
                UCXaml uc = new UCXaml();
                myBook.addX(uc);
                refreshPage();
                UCXaml uc1 = new UCXaml();
                myBook.addX(uc1);
                refreshPage();
            }
        }

        /// <summary>
        /// Toggles the camera. Closing restores every control. Opening goes ahead only when
        /// RealVideo created a player, otherwise nothing is shown and isOpenVedio stays false.
        /// </summary>
        private void Button_Click_4(object sender, RoutedEventArgs e) {
            if (isOpenVedio) {
                real.Window_Closed();
                isOpenVedio = false;
                real.Close();
                real = null;
                if (isPlay) {
                    photoStopStory();
                    isPlay = false;
                }
                for (int i = 0; i < mainGrid.Children.Count; i++) {
                    mainGrid.Children[i].Visibility = Visibility.Visible;
                }
                myBook.IsEnabled = true;
            }
            else {
                real = new RealVideo(this);
                if (real.player != null) {
                    real.Show();
                    isOpenVedio = true;
                    if (!isPlay) {
                        photoStartStory();
                        isPlay = true;
                    }
                    // Every grid child is hidden, then only the title, the book and the three
                    // photo controls are shown again. The book stays disabled so pages cannot turn
                    // during capture.
                    for (int i = 0; i < mainGrid.Children.Count; i++) {
                        mainGrid.Children[i].Visibility = Visibility.Hidden;
                    }
                    EasySignTitle.Visibility = Visibility.Visible;
                    myBook.Visibility = Visibility.Visible;
                    myBook.IsEnabled = false;
                    takephoto.Visibility = Visibility.Visible;
                    deletephoto.Visibility = Visibility.Visible;
                    photo.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Starts the countdown only while the camera is open. "3" is shown at once because the
        /// first tick comes a second later and already shows 2.
        /// </summary>
        private void Button_Click_5(object sender, RoutedEventArgs e) {
            if (isOpenVedio) {
                backwarksNum = 3;
                real.StrCountNumber = backwarksNum.ToString();
                countBackwardsTimer.Start();
            }
        }

        private void Button_Click_6(object sender, RoutedEventArgs e) {
            myBook.deleteImage();
        }

        /// <summary>
        /// Printing is blocked on sheet 0. For sheet n, the page numbers on pages 2n-1 and 2n are
        /// hidden, so for sheet 3 that is pages 5 and 6.
        /// </summary>
        private void Button_Click_7(object sender, RoutedEventArgs e) {
            if (myBook.CurrentSheetIndex!=0) {
                for (int i = 0; i < mainGrid.Children.Count; i++) {
                    mainGrid.Children[i].Visibility = Visibility.Hidden;
                }
                EasySignTitle.Visibility = Visibility.Visible;
                myBook.Visibility = Visibility.Visible;
                (myBook.GetPage(myBook.CurrentSheetIndex * 2 - 1) as UCXaml).PageNumVisibility = Visibility.Hidden;
                (myBook.GetPage(myBook.CurrentSheetIndex * 2) as UCXaml).PageNumVisibility = Visibility.Hidden;
                // The one-second delay lets WPF render the hidden controls before PrtScTimer_Tick
                // captures the screen.
                this.PrtScTimer.Start();
            }            
        }
        private void PrtScTimer_Tick(object sender,EventArgs e) {
            PrtScTimer.Stop();
            // Captures the primary screen at the size reported by SystemParameters, into a GDI+
            // bitmap.
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap((int)System.Windows.SystemParameters.PrimaryScreenWidth, (int)System.Windows.SystemParameters.PrimaryScreenHeight);
            System.Drawing.Graphics gg = System.Drawing.Graphics.FromImage(bmp);
            //把屏幕中0,0坐标上面的一块区域截取到给bmp上面
            gg.CopyFromScreen(new System.Drawing.Point(0, 0), new System.Drawing.Point(0, 0), new System.Drawing.Size((int)System.Windows.SystemParameters.PrimaryScreenWidth, (int)System.Windows.SystemParameters.PrimaryScreenHeight));
            IntPtr dc1 = gg.GetHdc();//得到bmp的上下文句柄
            gg.ReleaseHdc(dc1);//释放掉这个句柄
            // GetHbitmap creates a separate GDI bitmap that must be freed with DeleteObject.
            // CreateBitmapSourceFromHBitmap copies its pixels, so the handle can be released once
            // the source is built.
            IntPtr ipBmp = bmp.GetHbitmap(); //GetHbitmap，得到图片的位图句柄
            System.Windows.Media.Imaging.BitmapSource screenShot = Imaging.CreateBitmapSourceFromHBitmap(ipBmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = screenShot;
            DeleteObject(ipBmp);//释放掉这个位图句柄【因为GDI编程的时候用的这个句柄】
            gg.Dispose();
            bmp.Dispose();
            PrintDialog pd = new PrintDialog();
            if (pd.ShowDialog()==true) {                               
                try {                   
                    // Landscape is set on the ticket after the dialog, and the FlowDocument is
                    // sized to the printable area with no padding. ColumnWidth equals the page
                    // width, so the image prints as a single full-width column.
                    pd.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                    FlowDocument doc = new FlowDocument();
                    doc.PageHeight = pd.PrintableAreaHeight;
                    doc.PageWidth = pd.PrintableAreaWidth;
                    doc.PagePadding = new Thickness(0);
                    doc.ColumnGap = 0;
                    doc.ColumnWidth = pd.PrintableAreaWidth;                
                    BlockUIContainer ctr = new BlockUIContainer(img);
                    doc.Blocks.Add(ctr);//渲染容器
                    IDocumentPaginatorSource idp = doc;                
                    //把doc传给打印机打印输出               
                    pd.PrintDocument(idp.DocumentPaginator, DateTime.Now.ToString("yyMMdd-hhmmss"));
                }catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }                
            }
            // Controls and page numbers come back whether the dialog was cancelled or printing
            // failed, because print errors are caught above.
            for (int i = 0; i < mainGrid.Children.Count; i++) {
                mainGrid.Children[i].Visibility = Visibility.Visible;
            }
            (myBook.GetPage(myBook.CurrentSheetIndex * 2 - 1) as UCXaml).PageNumVisibility = Visibility.Visible;
            (myBook.GetPage(myBook.CurrentSheetIndex * 2) as UCXaml).PageNumVisibility = Visibility.Visible;
        }
        /// <summary>
        /// Toggles the draw mode. Entering hides every grid child except the title, the book and
        /// the four draw controls, and disables the book. Leaving stops a running draw first so it
        /// cannot keep turning sheets.
        /// </summary>
        private void Button_gift_Click(object sender, RoutedEventArgs e) {
            if (!isGift) {
                giftStartStory();
                isGift = true;
                for (int i = 0; i < mainGrid.Children.Count; i++) {
                    mainGrid.Children[i].Visibility = Visibility.Hidden;
                }
                EasySignTitle.Visibility = Visibility.Visible;
                myBook.Visibility = Visibility.Visible;
                myBook.IsEnabled = false;
                gift.Visibility = Visibility.Visible;
                giftStart.Visibility = Visibility.Visible;
                giftStop.Visibility = Visibility.Visible;
                giftRepeat.Visibility = Visibility.Visible;
            }
            else {
                if (giftTimer.IsEnabled) {
                    giftTimer.Stop();
                }
                giftStopStory();
                isGift = false;
                for (int i = 0; i < mainGrid.Children.Count; i++) {
                    mainGrid.Children[i].Visibility = Visibility.Visible;
                }
                myBook.IsEnabled = true;
            }
        }
        /// <summary>
        /// The draw range is sheet 1 to half the stroke file count, so the cover is never picked.
        /// For example, 23 files allow sheets 1 to 11.
        /// </summary>
        private void Button_star_Click(object sender, RoutedEventArgs e) {
            myBook.SaveLast();
            DirectoryInfo TheFolder = new DirectoryInfo(StrokesPath);
            FileInfo[] FileList = TheFolder.GetFiles("*.isf");
            drawingStartPage = 1;
            drawingEndPage = FileList.Length / 2;
            giftTimer.Start();
        }
        /// <summary>
        /// Every 10 ms a random sheet in range is shown. When the pick is in AlreadyWin the tick
        /// does nothing and the previous sheet stays, so earlier winners are never displayed.
        /// Errors are swallowed so the timer keeps running.
        /// </summary>
        private void giftTimer_Tick(object sender,EventArgs e) {
            try {
                bool index_all = false;
                // Random.Next excludes its upper bound, so one is added and a pick falls in
                // drawingStartPage..drawingEndPage, the last signed sheet included.
                int index = ran.Next(this.drawingStartPage, this.drawingEndPage + 1);
                foreach (Int32 itemInd in AlreadyWin) {
                    if (itemInd==index) {
                        index_all = true;
                        break;
                    }
                }
                if (!index_all) {
                    myBook.CurrentSheetIndex = index;
                    refreshPage();
                }
            }
            catch {

            }
        }
        /// <summary>
        /// The winner is whatever sheet was current when the timer stopped, and it is recorded so
        /// later draws skip it.
        /// </summary>
        private void Button_stop_Click(object sender, RoutedEventArgs e) {
            giftTimer.Stop();
            AlreadyWin.Add(myBook.CurrentSheetIndex);
        }
        /// <summary>
        /// Clears the winner list so every sheet in range can be drawn again.
        /// </summary>
        private void Button_repeat_Click(object sender, RoutedEventArgs e) {
            AlreadyWin.Clear();
        }
        private void Button_info_Click(object sender, RoutedEventArgs e) {
            AboutWindow ab = new AboutWindow();
            ab.ShowDialog();
        }

        private void Button_png_Click(object sender, RoutedEventArgs e) {
            this.SaveTimer.Start();
        }

        private void Button_pdf_Click(object sender, RoutedEventArgs e) {
            this.SavePdfTimer.Start();            
        }

        /// <summary>
        /// Slides giftStart, giftStop and giftRepeat down by 60, 120 and 180 while they fade in
        /// over one second. Each path needs child 3 of the element's TransformGroup to be a
        /// TranslateTransform.
        /// </summary>
        private void giftStartStory() {
            Storyboard board = new Storyboard();
            DoubleAnimation moveY = new DoubleAnimation();
            moveY.From = 0; moveY.To = 60; moveY.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY, giftStart);
            Storyboard.SetTargetProperty(moveY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY);
            DoubleAnimation moveX = new DoubleAnimation();
            // With no From or To set, X runs from its current value to its base value, so any
            // leftover horizontal offset is cleared.
            moveX.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX, giftStart);
            Storyboard.SetTargetProperty(moveX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX);
            DoubleAnimation myOpacity = new DoubleAnimation();
            myOpacity.From = 0; myOpacity.To = 1; myOpacity.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity, giftStart);
            Storyboard.SetTargetProperty(myOpacity, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity);
            DoubleAnimation moveY1 = new DoubleAnimation();
            moveY1.From = 0; moveY1.To = 120; moveY1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY1, giftStop);
            Storyboard.SetTargetProperty(moveY1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY1);
            DoubleAnimation moveX1 = new DoubleAnimation();
            moveX1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX1, giftStop);
            Storyboard.SetTargetProperty(moveX1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX1);
            DoubleAnimation myOpacity1 = new DoubleAnimation();
            myOpacity1.From = 0; myOpacity1.To = 1; myOpacity1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity1, giftStop);
            Storyboard.SetTargetProperty(myOpacity1, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity1);
            DoubleAnimation moveY2 = new DoubleAnimation();
            moveY2.From = 0; moveY2.To = 180; moveY2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY2, giftRepeat);
            Storyboard.SetTargetProperty(moveY2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY2);
            DoubleAnimation moveX2 = new DoubleAnimation();
            moveX2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX2, giftRepeat);
            Storyboard.SetTargetProperty(moveX2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX2);
            DoubleAnimation myOpacity2 = new DoubleAnimation();
            myOpacity2.From = 0; myOpacity2.To = 1; myOpacity2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity2, giftRepeat);
            Storyboard.SetTargetProperty(myOpacity2, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity2);
            board.Begin();
        }
        /// <summary>
        /// Slides the three draw buttons from fixed offsets of 52, 104 and 156 back to 0 while they
        /// fade out, reversing giftStartStory.
        /// </summary>
        private void giftStopStory() {
            Storyboard board = new Storyboard();
            DoubleAnimation moveY = new DoubleAnimation();
            moveY.From = 52; moveY.To = 0; moveY.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY, giftStart);
            Storyboard.SetTargetProperty(moveY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY);
            DoubleAnimation moveX = new DoubleAnimation();
            moveX.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX, giftStart);
            Storyboard.SetTargetProperty(moveX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX);
            DoubleAnimation myOpacity = new DoubleAnimation();
            myOpacity.From = 1; myOpacity.To = 0; myOpacity.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity, giftStart);
            Storyboard.SetTargetProperty(myOpacity, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity);

            DoubleAnimation moveY1 = new DoubleAnimation();
            moveY1.From = 104; moveY1.To = 0; moveY1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY1, giftStop);
            Storyboard.SetTargetProperty(moveY1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY1);
            DoubleAnimation moveX1 = new DoubleAnimation();
            moveX1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX1, giftStop);
            Storyboard.SetTargetProperty(moveX1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX1);
            DoubleAnimation myOpacity1 = new DoubleAnimation();
            myOpacity1.From = 1; myOpacity1.To = 0; myOpacity1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity1, giftStop);
            Storyboard.SetTargetProperty(myOpacity1, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity1);
            DoubleAnimation moveY2 = new DoubleAnimation();
            moveY2.From = 156; moveY2.To = 0; moveY2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY2, giftRepeat);
            Storyboard.SetTargetProperty(moveY2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY2);
            DoubleAnimation moveX2 = new DoubleAnimation();
            moveX2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX2, giftRepeat);
            Storyboard.SetTargetProperty(moveX2, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX2);
            DoubleAnimation myOpacity2 = new DoubleAnimation();
            myOpacity2.From = 1; myOpacity2.To = 0; myOpacity2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity2, giftRepeat);
            Storyboard.SetTargetProperty(myOpacity2, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity2);
            board.Begin();
        }
        /// <summary>
        /// Slides takephoto up by 51 and deletephoto up by 102 while both fade in. photoStopStory
        /// plays the exact reverse.
        /// </summary>
        private void photoStartStory() {
            Storyboard board = new Storyboard();
            DoubleAnimation moveY = new DoubleAnimation();
            moveY.From = 0; moveY.To = -51; moveY.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY, takephoto);
            Storyboard.SetTargetProperty(moveY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY);
            DoubleAnimation moveX = new DoubleAnimation();
            moveX.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX, takephoto);
            Storyboard.SetTargetProperty(moveX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX);
            DoubleAnimation myOpacity = new DoubleAnimation();
            myOpacity.From = 0; myOpacity.To = 1; myOpacity.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity, takephoto);
            Storyboard.SetTargetProperty(myOpacity, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity);
            DoubleAnimation moveY1 = new DoubleAnimation();
            moveY1.From = 0; moveY1.To = -102; moveY1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY1, deletephoto);
            Storyboard.SetTargetProperty(moveY1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY1);
            DoubleAnimation moveX1 = new DoubleAnimation();
            moveX1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX1, deletephoto);
            Storyboard.SetTargetProperty(moveX1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX1);
            DoubleAnimation myOpacity1 = new DoubleAnimation();
            myOpacity1.From = 0; myOpacity1.To = 1; myOpacity1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity1, deletephoto);
            Storyboard.SetTargetProperty(myOpacity1, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity1);
            board.Begin();
        }
        /// <summary>
        /// Moves both photo buttons from -51 and -102 back to 0 and fades them out. It is called
        /// only when isPlay is true, so it always follows photoStartStory.
        /// </summary>
        private void photoStopStory() {
            Storyboard board = new Storyboard();
            DoubleAnimation moveY = new DoubleAnimation();
            moveY.From = -51; moveY.To = 0; moveY.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY, takephoto);
            Storyboard.SetTargetProperty(moveY, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY);
            DoubleAnimation moveX = new DoubleAnimation();
            moveX.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX, takephoto);
            Storyboard.SetTargetProperty(moveX, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX);
            DoubleAnimation myOpacity = new DoubleAnimation();
            myOpacity.From = 1; myOpacity.To = 0; myOpacity.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity, takephoto);
            Storyboard.SetTargetProperty(myOpacity, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity);

            DoubleAnimation moveY1 = new DoubleAnimation();
            moveY1.From = -102; moveY1.To = 0; moveY1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveY1, deletephoto);
            Storyboard.SetTargetProperty(moveY1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.Y)"));
            board.Children.Add(moveY1);
            DoubleAnimation moveX1 = new DoubleAnimation();
            moveX1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(moveX1, deletephoto);
            Storyboard.SetTargetProperty(moveX1, new PropertyPath("(UIElement.RenderTransform).(TransformGroup.Children)[3].(TranslateTransform.X)"));
            board.Children.Add(moveX1);
            DoubleAnimation myOpacity1 = new DoubleAnimation();
            myOpacity1.From = 1; myOpacity1.To = 0; myOpacity1.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(myOpacity1, deletephoto);
            Storyboard.SetTargetProperty(myOpacity1, new PropertyPath("Opacity"));
            board.Children.Add(myOpacity1);
            board.Begin();
        }
        /// <summary>
        /// GDI call that frees the handle made by Bitmap.GetHbitmap in PrtScTimer_Tick.
        /// </summary>
        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);
    }
}
