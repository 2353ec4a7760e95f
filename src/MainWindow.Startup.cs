/*
 * Sets up the main window for a HID mouse device. The constructor builds the rename text box,
 * wires the animation, battery and link timers, draws a 90×90 colour gradient for the picker,
 * creates the macro and profile folders and stores the two device paths. UIStart_Tick is a
 * one-shot startup step: it loads language text, checks firmware through HID capabilities and
 * version bytes, sends a fixed series of feature reports, then polls the device and starts either
 * a write worker seeded with default profile data or the load worker. LinkToProgram_Tick polls a
 * status report while no worker is busy, Breathy_Tick previews a two-colour breathing effect, and
 * the rename handlers store a profile name in the shared EEPROM profile buffer.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using Macro;
using Microsoft.Expression.Shapes;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Diagnostics;
using System.Timers;
using SPATHAHID;
using System.Media;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Interop;
using System.Text;
using System.Drawing;

namespace SPATHA
{
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Worker shared by LinkToProgram_Tick and UIStart_Tick. The constructor wires it for
        /// loading. UIStart_Tick either enables progress on it and starts it, or replaces it with a
        /// new worker wired for writing.
        /// </summary>
        private BackgroundWorker Load = new BackgroundWorker();
        private Bitmap ColorBitmap = Properties.Resources.Colors;
        /// <summary>
        /// Filled pixel by pixel in the constructor, then shown through ColorSel as the picker
        /// gradient.
        /// </summary>
        private Bitmap ColorBitmap1 = new Bitmap(90, 90);        
        private byte BatteryLevel = 100;        
        private double BatteryFullLevel = 100d;
        /// <summary>
        /// Colour bytes for the effect preview. Breathy_Tick reads only indices 0–2 (first colour)
        /// and 3–5 (second colour).
        /// </summary>
        private byte[] LEDData = new byte[36];
        private DispatcherTimer ReadwriteImg = new DispatcherTimer();
        private DispatcherTimer UIStart = new DispatcherTimer();
        private DispatcherTimer Breathy = new DispatcherTimer();
        private DispatcherTimer cycling = new DispatcherTimer();
        private DispatcherTimer random = new DispatcherTimer();
        private DispatcherTimer BatteryCheck = new DispatcherTimer();
        private DispatcherTimer BatteryAnime = new DispatcherTimer();
        private DispatcherTimer APPLYAnime = new DispatcherTimer();
        private DispatcherTimer WirelessLink = new DispatcherTimer();
        private TextBox Rename = new TextBox();
        private SolidColorBrush Color1 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(141, 141, 141));
        private SolidColorBrush Color2 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(198, 198, 198));
        private SolidColorBrush Color3 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        private SolidColorBrush Color4 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(102, 18, 13));
        private SolidColorBrush Color5 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(212, 48, 39));
        private SolidColorBrush Color6 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(212, 48, 39));
        private SolidColorBrush Color7 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(210, 210, 210));
        private SolidColorBrush Color8 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(57, 57, 57));
        private SolidColorBrush Color9 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(184, 48, 39));
        private SolidColorBrush Color10 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(223, 51, 39));
        private SolidColorBrush Color11 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(142, 19, 11));
        private SolidColorBrush Color12 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 11, 7));
        private SolidColorBrush Color13 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(150, 18, 11));
        private SolidColorBrush Color14 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(210, 210, 210));
        private DispatcherTimer LinkToProgram = new DispatcherTimer();
        /// <summary>
        /// Pause passed to every HIDSetFeature call in UIStart_Tick. It starts at 30 and is changed
        /// there to 40 for "_1824" device paths or 20 for any other path.
        /// </summary>
        private byte Delay = 30;
        /// <summary>
        /// Fourteen arrays of five consecutive values each, running from 131–135 in B1 to 196–200
        /// in B14 with no gaps.
        /// </summary>
        private byte[] B1 = new byte[] { 131, 132, 133, 134, 135 };
        private byte[] B2 = new byte[] { 136, 137, 138, 139, 140 };
        private byte[] B3 = new byte[] { 141, 142, 143, 144, 145 };
        private byte[] B4 = new byte[] { 146, 147, 148, 149, 150 };
        private byte[] B5 = new byte[] { 151, 152, 153, 154, 155 };
        private byte[] B6 = new byte[] { 156, 157, 158, 159, 160 };
        private byte[] B7 = new byte[] { 161, 162, 163, 164, 165 };
        private byte[] B8 = new byte[] { 166, 167, 168, 169, 170 };
        private byte[] B9 = new byte[] { 171, 172, 173, 174, 175 };
        private byte[] B10 = new byte[] { 176, 177, 178, 179, 180 };
        private byte[] B11 = new byte[] { 181, 182, 183, 184, 185 };
        private byte[] B12 = new byte[] { 186, 187, 188, 189, 190 };
        private byte[] B13 = new byte[] { 191, 192, 193, 194, 195 };
        private byte[] B14 = new byte[] { 196, 197, 198, 199, 200 };
        /// <summary>
        /// Breathy_Tick state: Count[0] is the brightness step (0–64), Count[1] the phase (0–5),
        /// Count[2] the pause tick counter.
        /// </summary>
        private byte[] Count = new byte[4];
        private byte[] cycleRGB = new byte[3];
        private int[] BCount = new int[2];
        private string MacroFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\BRIVERIA\ROG\ROG Armoury\common\Macro\";
        internal string ProfileFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\BRIVERIA\ROG\ROG Armoury\SPATHA\Profile\";
        /// <summary>
        /// X is stored in TopW and Y in LeftW. UIStart_Tick later applies them to Top and Left. HID
        /// is the path used for feature reports; Mouse is the path opened for capability checks.
        /// </summary>
        public MainWindow(string HID, string Mouse, double X, double Y, CheckLoading C)
        {
            InitializeComponent();
            this.setcallback(C);

            Rename.Style = (Style)FindResource("PListTextBox");
            Rename.Width = 90;
            Rename.Height = 37;
            Rename.Visibility = Visibility.Visible;
            Rename.Background = null;
            Rename.Foreground = System.Windows.Media.Brushes.White;
            Rename.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            Rename.Padding = new Thickness(15, 0, 0, 0);
            Rename.FontSize = 11.5;
            Rename.FontFamily = new System.Windows.Media.FontFamily("Arial");
            Rename.SelectionBrush = System.Windows.Media.Brushes.Red;
            Rename.CaretBrush = System.Windows.Media.Brushes.White;
            Rename.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Rename.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Enter and loss of focus both commit the name through the same logic, so a rename
            // finishes however the user leaves the box.
            Rename.KeyDown += new System.Windows.Input.KeyEventHandler(TextBox_KeyDown);
            Rename.LostFocus += new RoutedEventHandler(TextBox_LostFocus);
            Rename.IsEnabledChanged += new DependencyPropertyChangedEventHandler(TextBox_IsEnabledChanged);
            // Starts disabled; the box becomes usable only when it is enabled elsewhere.
            Rename.IsEnabled = false;
            // Caps names at 10 characters, so the UTF-16 name written to profile data is at most
            // 20 bytes (offsets 210–229 of a 256-byte profile block).
            Rename.MaxLength = 10;
            Rename.IsTabStop = false;
            this.Main.Children.Add(Rename);

            // Each tick shows the next of eight loading frames, so the full cycle takes 8 × 200 ms
            // = 1.6 s.
            ReadwriteImg.Interval = new TimeSpan(0, 0, 0, 0, 200);
            ReadwriteImg.Tick += ReadwriteImg_Tick;

            // UIStart_Tick stops this timer on its first tick, so the startup sequence runs once,
            // about 50 ms after the timer is started.
            UIStart.Interval = new TimeSpan(0, 0, 0, 0, 50);
            UIStart.Tick += UIStart_Tick;

            // Base breathing step. Breathy_Tick resets it to 30 ms on each tick and raises it to
            // 900 ms for one tick at each peak and trough.
            Breathy.Interval = new TimeSpan(0, 0, 0, 0, 30);
            Breathy.Tick += Breathy_Tick;

            // The cycling and random timers both tick every 12 ms.
            cycling.Interval = new TimeSpan(0, 0, 0, 0, 12);
            cycling.Tick += cycling_Tick;

            random.Interval = new TimeSpan(0, 0, 0, 0, 12);
            random.Tick += random_Tick;

            // The battery check runs every 10 minutes; the battery animation ticks every 500 ms.
            BatteryCheck.Interval = new TimeSpan(0, 0, 10, 0, 0);
            BatteryCheck.Tick += BatteryCheck_Tick;

            BatteryAnime.Interval = new TimeSpan(0, 0, 0, 0, 500);
            BatteryAnime.Tick += BatteryAnime_Tick;
            
            APPLYAnime.Interval = new TimeSpan(0, 0, 0, 0, 4);
            APPLYAnime.Tick += APPLYAnime_Tick;

            // Wireless link polling runs every 5 s.
            WirelessLink.Interval = new TimeSpan(0, 0, 0, 5, 0);
            WirelessLink.Tick += WirelessLink_Tick;

            // Builds the gradient. Hue is fixed at pure red (R=255, G=0, B=0), each row's
            // brightness falls as y rises, and x blends from white to red. The c-values hold the
            // row's white level.
            double R = 255, G = 0, B = 0, cR = 255, cG = 255, cB = 255;
            for (int y = 0; y < 90; y++)
            {
                // Row brightness factor (89 − y)/89. At y=0 the row is full white-to-red. At y=89
                // every channel is 0, so the row is black. That row is drawn at pixel row 0, the
                // top.
                cR = cG = cB = 255;
                cR *= (89 - y) / 89d;
                cG *= (89 - y) / 89d;
                cB *= (89 - y) / 89d;
                for (int x = 0; x < 90; x++)
                {
                    // Each row is shifted right by round(y/3) pixels and clamped at column 89. At
                    // y=30 (pixel row 59) the shift is 10: x=0..10 all land on column 89, x=89
                    // lands on column 10, and columns 0–9 of that row are never written.
                    double temp = y / 3d;
                    temp = Math.Round(temp, 0);
                    double temp1 = 89 - x + temp;
                    if (temp1 >= 89)
                        temp1 = 89;
                    // Each channel runs linearly from the row's white level at x=0 to the row's
                    // red level at x=89. At y=0, G is 255 − (255/89)·x: 255 at x=0 and 0 at x=89,
                    // where the pixel (column 0) is pure red.
                    ColorBitmap1.SetPixel((int)temp1, 89 - y, System.Drawing.Color.FromArgb(255, (int)((cR) - ((cR - ((R * (89 - y)) / 89)) / 89) * x), (int)((cG) - ((cG - ((G * (89 - y)) / 89)) / 89) * x), (int)((cB) - ((cB - ((B * (89 - y)) / 89)) / 89) * x)));
                }
            }

            // The GDI+ bitmap is converted by Source so it can be used as a WPF ImageBrush fill.
            ImageBrush imagebrush2 = new ImageBrush();
            imagebrush2.ImageSource = Source(ColorBitmap1);
            ColorSel.Fill = imagebrush2;
            imagebrush2 = null;
            TopW = X;
            LeftW = Y;

            LinkToProgram.Interval = new TimeSpan(0, 0, 0, 2, 0);
            LinkToProgram.Tick += LinkToProgram_Tick;

            // Creates the macro and profile folders under the user's Documents; CreateDirectory
            // does nothing if they already exist.
            Directory.CreateDirectory(MacroFolder);
            Directory.CreateDirectory(ProfileFolder);

            // DevicePath receives the feature reports used throughout this window; DevicePath2 is
            // opened only for the HID capability check in UIStart_Tick.
            DevicePath = HID;
            DevicePath2 = Mouse;
            Load.DoWork += new DoWorkEventHandler(LoadDataProgress);
            Load.ProgressChanged += new ProgressChangedEventHandler(LoadProgressChanged);
            Load.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadProgressComplete);
            // Sixty flags for macro use; all start false.
            EEPROM.EEPROMAddress.MacroInUse = new bool[60];
        }

        /// <summary>
        /// Polls a status report every 2 s, but only while Load is not running, so it never
        /// interleaves feature reports with a worker's transfers.
        /// </summary>
        private void LinkToProgram_Tick(object sender, EventArgs e)
        {
            if (Load != null && !Load.IsBusy)
            {
                int count = 0;
                byte[] InputReport;
                // Sends the request and reads the reply up to 3 times, stopping early once byte 0
                // is 0xB0. The last reply is used whether or not it matched.
                do
                {
                    count++;
                    Functions.SetFeature(new byte[] { 12, 196, 6, 2, 0x02 }, DevicePath);
                    InputReport = Functions.GetFeature(12, DevicePath, 2053);
                } while (count != 3 && InputReport[0] != 0xB0);

                // Byte 2 of the reply equal to 1 shows Lightmask; any other value hides it.
                if (InputReport[2] == 1)
                {
                    this.Lightmask.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Lightmask.Visibility = Visibility.Hidden;
                }
            }
        }

        #region Button
        /// <summary>
        /// Cycles LoadImg through frames 1.png to 8.png. ImgCount indexes the frame and is
        /// incremented after the switch.
        /// </summary>
        private void ReadwriteImg_Tick(object sender, EventArgs e)
        {
            switch (ImgCount)
            {
                case 0:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/1.png", UriKind.Absolute), Color11);
                    break;
                case 1:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/2.png", UriKind.Absolute), Color11);
                    break;
                case 2:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/3.png", UriKind.Absolute), Color11);
                    break;
                case 3:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/4.png", UriKind.Absolute), Color11);
                    break;
                case 4:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/5.png", UriKind.Absolute), Color11);
                    break;
                case 5:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/6.png", UriKind.Absolute), Color11);
                    break;
                case 6:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/7.png", UriKind.Absolute), Color11);
                    break;
                // The last frame sets ImgCount to −1 so the increment below brings it back to 0
                // and the next tick shows frame 1.
                case 7:
                    MainPage.LabelSet.BackGround(LoadImg, new Uri("pack://application:,,,/SPATHA;component/8.png", UriKind.Absolute), Color11);
                    ImgCount = -1;
                    break;
                // An out-of-range ImgCount also restarts at frame 1 on the next tick, without
                // drawing on this tick.
                default:
                    ImgCount = -1;
                    break;
            }
            ImgCount++;
        }

        #endregion

        #region INIT
        /// <summary>
        /// One-shot startup sequence. The language setup must run first. A failing or refused
        /// firmware step closes the window. The feature-report writes and the protocol poll decide
        /// which worker runs.
        /// </summary>
        private void UIStart_Tick(object sender, EventArgs e)
        {
            // Stopped first so the blocking Sleep and modal dialogs below cannot let the timer
            // fire again.
            UIStart.Stop();
            Wireless = true;
            Thread.Sleep(500);
            // Language selection is called with 1033 and false, then with 0 and true, before the
            // window's children are given their text.
            Lan.Language.LanguageSelect(1033, false);
            Lan.Language.PathText();
            Lan.Language.LanguageSelect(0, true);
            Lan.Language.SetText(WindowsG.Children);

            Lan.Language.PathText();
            try
            {
                // Registers WndProc on this window's message loop. This needs a window handle,
                // which is why it happens on a tick rather than in the constructor.
                HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
                source.AddHook(WndProc);

                // Ensures HKCU\Software\BRIVERIA\ROG Armoury exists. OpenSubKey returns null for a
                // missing key, and the resulting exception is caught below, which closes the
                // window.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
                key = key.OpenSubKey("Software", true);
                key = key.CreateSubKey("BRIVERIA");

                key = Microsoft.Win32.Registry.CurrentUser;
                key = key.OpenSubKey("Software", true);
                key = key.OpenSubKey("BRIVERIA", true);
                key = key.CreateSubKey("ROG Armoury");

                key = Microsoft.Win32.Registry.CurrentUser;
                key = key.OpenSubKey("Software", true);
                key = key.OpenSubKey("BRIVERIA", true);
                key = key.OpenSubKey("ROG Armoury", true);

                key = Microsoft.Win32.Registry.CurrentUser;
                key = key.OpenSubKey("Software", true);
                key = key.OpenSubKey("BRIVERIA", true);
                key = key.OpenSubKey("ROG Armoury", true);
                // A missing CheckFirmware value is created as "TRUE", so the firmware check runs
                // by default. Setting it to anything else skips the whole check.
                if (key.GetValue("CheckFirmware") == null)
                {
                    key.SetValue("CheckFirmware", "TRUE");
                }

                if (key.GetValue("CheckFirmware") != null && key.GetValue("CheckFirmware").ToString() == "TRUE")
                {
                    byte[] Ver = Functions.GetFirmwareVer(DevicePath);

                    // Opens the device at DevicePath2 only to read its HID capabilities. If the
                    // open fails (handle −1), capabilities stays zero-initialised.
                    IntPtr ptr = NativeMethods.CreateFile(DevicePath2, 0, 3, IntPtr.Zero, 3, 3221225472, IntPtr.Zero);
                    NativeMethods.HidCaps capabilities = new NativeMethods.HidCaps();
                    IntPtr lpData = IntPtr.Zero;

                    if (ptr.ToInt32() != -1)
                    {
                        NativeMethods.HidD_GetPreparsedData(ptr, ref lpData);
                        NativeMethods.HidP_GetCaps(lpData, ref capabilities);
                        NativeMethods.HidD_FreePreparsedData(ref lpData);
                    }
                    NativeMethods.CloseHandle(ptr);

                    // A FeatureReportByteLength other than 9 (including 0 after a failed open)
                    // shows the message and closes the window before any firmware work.
                    if (capabilities.FeatureReportByteLength != 9)
                    {
                        Window ErrorMessage = new ChildUI.PopMessage("請將軟體以最高管理者權限執行.\n以順利進行韌體更新.");
                        ErrorMessage.Owner = this;
                        ErrorMessage.ShowDialog();
                        this.Close();
                        return;
                    }
                    else if (Ver.Length == 0)
                    {
                        // Empty version data for a "_181C" or "_1824" path goes straight to that
                        // device's updater. Any other path with empty data passes through with no
                        // update.
                        if (DevicePath.ToUpper().Contains("_181C"))
                        {
                            Window Firmware = new SPATHAMouseFirmwareUpdate.MainWindow(DevicePath, DevicePath2);
                            Firmware.Owner = this;
                            Firmware.ShowDialog();
                            // Only an explicit false result closes the main window. A true or null
                            // dialog result lets startup continue.
                            if (Firmware.DialogResult == false)
                            {
                                this.Close();
                                return;
                            }
                        }
                        else if (DevicePath.ToUpper().Contains("_1824"))
                        {
                            Window Firmware = new SPATHAReceiverFirmwareUpdate.MainWindow(DevicePath, DevicePath2);
                            Firmware.Owner = this;
                            Firmware.ShowDialog();
                            if (Firmware.DialogResult == false)
                            {
                                this.Close();
                                return;
                            }
                        }
                    }
                    else if (DevicePath.ToUpper().Contains("_181C"))
                    {
                        // Ver[3] is compared against a per-device minimum: below mouseFW for _181C
                        // and below dongleFW for _1824.
                        if (Ver[3] < mouseFW)
                        {
                            Window Firmware = new SPATHAMouseFirmwareUpdate.MainWindow(DevicePath, DevicePath2);
                            Firmware.Owner = this;
                            Firmware.ShowDialog();
                            if (Firmware.DialogResult == false)
                            {
                                this.Close();
                                return;
                            }
                        }
                    }
                    else if (DevicePath.ToUpper().Contains("_1824"))
                    {
                        if (Ver[3] < dongleFW)
                        {
                            Window Firmware = new SPATHAReceiverFirmwareUpdate.MainWindow(DevicePath, DevicePath2);
                            Firmware.Owner = this;
                            Firmware.ShowDialog();
                            if (Firmware.DialogResult == false)
                            {
                                this.Close();
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                this.Close();
                return;
            }

            // The last byte differs from the poll in LinkToProgram_Tick (0x00 here, 0x02 there).
            Functions.SetFeature(new byte[] { 12, 196, 6, 2, 0x00 }, DevicePath);
            // "_1824" paths are also checked through GetRFFirmwareVer. A SystemException from that
            // check is caught and startup continues to the feature writes.
            if (DevicePath.ToUpper().Contains("_1824"))
            {
                Delay = 40;
                try
                {
                    byte[] TempVer = Functions.GetRFFirmwareVer(DevicePath);
                    if (TempVer.Length != 0)
                    {
                        // Byte 3 below 66 shows the message and returns. The feature writes and
                        // worker start below are skipped, and the window stays open.
                        if (TempVer[3] < 66)
                        {
                            Window ErrorMessage = new ChildUI.PopMessage("Mouse firmware is also required to be updated. Switch to WIRED mode for the mouse firmware update.");
                            ErrorMessage.Owner = this;
                            ErrorMessage.ShowDialog();
                            return;
                        }
                    }
                    else
                    {
                        // An empty version reply shows the nodevice panel, hides the main UI and
                        // load bar, and ends startup with no worker started.
                        try
                        {
                            Wireless = false;
                            this.Main.IsEnabled = true;
                            this.nodevice.Visibility = Visibility.Visible;
                            this.LoadBar.Visibility = Visibility.Hidden;
                            this.Main.Visibility = Visibility.Hidden;
                            this.Background = null;
                            this.Opacity = 100;
                        }
                        catch (Exception) { }
                        return;
                    }
                }
                catch (SystemException) { }

            }
            else
            {
                // Non-"_1824" paths use the shorter 20 ms pause and start BatteryLevel at 0
                // instead of 100.
                Delay = 20;
                BatteryLevel = 0;
            }

            // Eight fixed feature writes, each using the Delay chosen above, are sent in this
            // order before the device is polled.
            Functions.HIDSetFeature(new byte[] { 12, 222, 140, 0x00, 0x02 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 137, 0x00, 61 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 138, 0x00, 29 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 139, 0x00, 33 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 168, 0x00, 67 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 169, 0x00, 29 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 170, 0x00, 33 }, DevicePath, 12, 0, Delay);
            Functions.HIDSetFeature(new byte[] { 12, 222, 171, 0x00, 2 }, DevicePath, 12, 0, Delay);

            this.Opacity = 100;
            this.Top = TopW;
            this.Left = LeftW;

            // Polls up to 100 times until the reply starts with B0 C0 CC 06. At Delay 40 that is
            // at least 4 seconds of pauses if no reply matches.
            int count = 0;
            byte[] InputReport;
            do
            {
                count++;
                InputReport = Functions.HIDSetFeature(new byte[] { 12, 223, 204, 0x06, 0x00, 0x0 }, DevicePath, 12, 0, Delay);
            } while (count != 100 && (InputReport[0] != 0xB0 || InputReport[1] != 0xC0 || InputReport[2] != 0xCC || InputReport[3] != 0x06));

            // The branches are taken only after a matching header. A poll that never matches falls
            // through to the plain load path.
            if (InputReport[0] == 0xB0 && InputReport[1] == 0xC0 && InputReport[2] == 0xCC && InputReport[3] == 0x06)
            {
                // Byte 4 other than 2 leads to initialising the device with defaults: profile data
                // is rebuilt and written out instead of read.
                if (InputReport[4] != 2)
                {
                    Functions.SetFeature(new byte[] { 12, 222, 0x19, 0x00, 0x65, 0x00, 0x00 }, DevicePath);
                    // Fresh 38400-byte buffers; only the first 1536 bytes are filled, copied from
                    // resource bytes 256–1791, and the rest stay 0.
                    EEPROM.EEPROMAddress.ProfileData = new byte[38400];
                    EEPROM.EEPROMAddress.ProfileDataTemp = new byte[38400];
                    for (int i = 0; 1536 > i; i++)
                    {
                        EEPROM.EEPROMAddress.ProfileData[i] = Properties.Resources._277[256 + i];
                    }

                    Main.IsEnabled = false;
                    this.LoadBar.Visibility = Visibility.Visible;
                    // The original load worker is replaced with a new one wired to the write
                    // handlers, so LoadDataProgress does not run on this path.
                    Load = null;

                    Load = new BackgroundWorker();
                    Load.WorkerReportsProgress = true;
                    Load.WorkerSupportsCancellation = true;
                    Load.DoWork += new DoWorkEventHandler(WriteDataProgress);
                    Load.ProgressChanged += new ProgressChangedEventHandler(WriteProgressChanged);
                    Load.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WriteProgressComplete);
                    Load.RunWorkerAsync();
                    // Selects Profile6 and Buttons, loads profile names and shows Main while the
                    // write worker runs.
                    Profile6.IsChecked = true;
                    Buttons.IsChecked = true;
                    LoadProfileName();
                    this.Main.Visibility = Visibility.Visible;
                }
                else
                {
                    // Device reports byte 4 equal to 2: the constructor's load worker is started
                    // with progress and cancellation enabled, and Main stays hidden until loading
                    // finishes.
                    this.LoadBar.Visibility = Visibility.Visible;
                    Load.WorkerReportsProgress = true;
                    Load.WorkerSupportsCancellation = true;
                    Load.RunWorkerAsync();
                    this.Main.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                this.LoadBar.Visibility = Visibility.Visible;
                Load.WorkerReportsProgress = true;
                Load.WorkerSupportsCancellation = true;
                Load.RunWorkerAsync();
                this.Main.Visibility = Visibility.Hidden;
            }

            // Runs on every path that reaches here, so Main is left disabled even where the branch
            // above enabled it earlier.
            Button_Top.IsChecked = true;
            Main.IsEnabled = false;
        }

        /// <summary>
        /// Runs a six-phase breathing preview. Count[1]=0 ramps the first colour up, 1 ramps it
        /// down, 4 pauses, 2 ramps the second colour up, 3 ramps it down, 5 pauses, then it returns
        /// to 0.
        /// </summary>
        private void Breathy_Tick(object sender, EventArgs e)
        {            
            byte R = 0, G = 0, B = 0;
            // Brightness is Count[0] × channel / 64 in integer arithmetic. With Count[0]=32 and a
            // channel of 200 the output is 100; at Count[0]=64 it is the full 200.
            byte steps = 64;
            // Reset on each tick so the 900 ms hold set at a peak or trough lasts one tick only.
            Breathy.Interval = new TimeSpan(0, 0, 0, 0, 30);
            if (Count[1] == 0)
            {
                Count[0]++;
                R = (byte)(Count[0] * LEDData[0] / steps);
                G = (byte)(Count[0] * LEDData[1] / steps);
                B = (byte)(Count[0] * LEDData[2] / steps);
                // At step 64 the first colour is at full value. The next tick starts the ramp down
                // after a 900 ms hold.
                if (Count[0] == steps)
                {
                    Count[1] = 1;
                    Breathy.Interval = new TimeSpan(0, 0, 0, 0, 900);
                }
            }
            else if (Count[1] == 1)
            {
                // The ramp down stops at step 1, not 0, so the darkest ramp value is channel/64
                // (for 200, that is 3).
                Count[0]--;
                R = (byte)(Count[0] * LEDData[0] / steps);
                G = (byte)(Count[0] * LEDData[1] / steps);
                B = (byte)(Count[0] * LEDData[2] / steps);
                // Moving to phase 4 here also runs the pause branch below on this same tick, so
                // that tick counts toward the 30 pause ticks.
                if (Count[0] == 1)
                {
                    Count[1] = 4;
                    Breathy.Interval = new TimeSpan(0, 0, 0, 0, 900);
                }
            }

            // Same ramp as phases 0 and 1, using LEDData[3..5] for the second colour.
            if (Count[1] == 2)
            {
                Count[0]++;
                R = (byte)(Count[0] * LEDData[3] / steps);
                G = (byte)(Count[0] * LEDData[4] / steps);
                B = (byte)(Count[0] * LEDData[5] / steps);
                if (Count[0] == steps)
                {
                    Count[1] = 3;
                    Breathy.Interval = new TimeSpan(0, 0, 0, 0, 900);
                }
            }
            else if (Count[1] == 3)
            {
                Count[0]--;
                R = (byte)(Count[0] * LEDData[3] / steps);
                G = (byte)(Count[0] * LEDData[4] / steps);
                B = (byte)(Count[0] * LEDData[5] / steps);
                if (Count[0] == 1)
                {
                    Count[1] = 5;
                    Breathy.Interval = new TimeSpan(0, 0, 0, 0, 900);
                }
            }

            else if (Count[1] == 4 || Count[1] == 5)
            {
                // During pauses R, G and B stay 0, so the preview is black for 30 ticks: one 900
                // ms tick, then 29 × 30 ms.
                Count[2]++;
                if (Count[2] == 30 && Count[1] == 4)
                {
                    Count[1] = 2;
                    Count[2] = 0;
                }
                else if (Count[2] == 30 && Count[1] == 5)
                {
                    Count[1] = 0;
                    Count[2] = 0;
                }
            }

            // Only one preview swatch is updated, chosen by the first checked zone. If none is
            // checked, TopColor is used.
            if (CLOGO.IsChecked.Value)
                TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
            else if (CROLL.IsChecked.Value)
                WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
            else if (CBUTTON.IsChecked.Value)
                SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
            else
            {
                TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
            }
        }

        #endregion

        #region Rename
        /// <summary>
        /// Commits the rename. An empty name becomes the checked profile's default label. The name
        /// is copied to that profile's button content and tooltip, then written to profile data.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox t1 = (TextBox)sender;
            if (Profile1.IsChecked.Value)
            {
                if (t1.Text == "")
                    t1.Text = "Profile1";
                Profile1.Content = t1.Text;
                Profile1.ToolTip = Profile1.Content;
            }
            else if (Profile2.IsChecked.Value)
            {
                if (t1.Text == "")
                    t1.Text = "Profile2";
                Profile2.Content = t1.Text;
                Profile2.ToolTip = Profile2.Content;
            }
            else if (Profile3.IsChecked.Value)
            {
                if (t1.Text == "")
                    t1.Text = "Profile3";
                Profile3.Content = t1.Text;
                Profile3.ToolTip = Profile3.Content;
            }
            else if (Profile4.IsChecked.Value)
            {
                if (t1.Text == "")
                    t1.Text = "Profile4";
                Profile4.Content = t1.Text;
                Profile4.ToolTip = Profile4.Content;
            }
            else if (Profile5.IsChecked.Value)
            {
                if (t1.Text == "")
                    t1.Text = "Profile5";
                Profile5.Content = t1.Text;
                Profile5.ToolTip = Profile5.Content;
            }
            // The name is stored as UTF-16, two bytes per character. "Gaming" becomes 12 bytes:
            // the length 12 goes at offset 209 of block NowProfile, and the bytes go at 210–221.
            byte[] item = Encoding.Unicode.GetBytes(t1.Text);
            // Each profile occupies 256 bytes, so with NowProfile = 2 the length byte is at 256·2
            // + 209 = 721.
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 209] = (byte)item.Length;
            for (int i = 0; item.Length > i; i++)
            {
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 210 + i] = item[i];
            }

            // The box is hidden and disabled after each commit, so it only commits again once it
            // has been enabled.
            this.Rename.Visibility = Visibility.Hidden;
            this.Rename.IsEnabled = false;
        }


        /// <summary>
        /// Same commit as TextBox_LostFocus, run only for the Enter key. Every other key goes
        /// through to normal text editing.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                TextBox t1 = (TextBox)sender;
                if (Profile1.IsChecked.Value)
                {
                    if (t1.Text == "")
                        t1.Text = "Profile1";
                    Profile1.Content = t1.Text;
                    Profile1.ToolTip = Profile1.Content;
                }
                else if (Profile2.IsChecked.Value)
                {
                    if (t1.Text == "")
                        t1.Text = "Profile2";
                    Profile2.Content = t1.Text;
                    Profile2.ToolTip = Profile2.Content;
                }
                else if (Profile3.IsChecked.Value)
                {
                    if (t1.Text == "")
                        t1.Text = "Profile3";
                    Profile3.Content = t1.Text;
                    Profile3.ToolTip = Profile3.Content;
                }
                else if (Profile4.IsChecked.Value)
                {
                    if (t1.Text == "")
                        t1.Text = "Profile4";
                    Profile4.Content = t1.Text;
                    Profile4.ToolTip = Profile4.Content;
                }
                else if (Profile5.IsChecked.Value)
                {
                    if (t1.Text == "")
                        t1.Text = "Profile5";
                    Profile5.Content = t1.Text;
                    Profile5.ToolTip = Profile5.Content;
                }
                byte[] item = Encoding.Unicode.GetBytes(t1.Text);
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 209] = (byte)item.Length;
                for (int i = 0; item.Length > i; i++)
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 210 + i] = item[i];
                }

                this.Rename.Visibility = Visibility.Hidden;
                this.Rename.IsEnabled = false;
            }
        }
        #endregion
    }
}
