/*
 * Builds the main window's whole control tree in code: each control is a field created with the
 * window, and PlaceControls names it, sets its absolute position and size, and adds it to its
 * parent grid. The small static helpers (At, Add, Group, Range, Plain, Thumb, Ring, MouseButtons)
 * keep that layout short and consistent. InitializeComponent runs PlaceControls first and only
 * then attaches the event handlers, so the values set during layout reach no handler. It makes
 * WindowsG the window's content last. The five pages, the three lighting previews and the two dial
 * layouts share one area each, and every one but the first starts hidden.
 */
using System;

using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Forms;
using System.Management;
using System.Management.Instrumentation;

using System.IO.Ports;
using System.Windows.Resources;
using System.Drawing;
using System.Windows.Media.Animation;
using System.Windows.Interop;

using Microsoft.Expression.Shapes;
using static System.Net.Mime.MediaTypeNames;
using GUI_MIE_V3.MFU_Usage;
using SHP.API;
using SHP;
using WpfControls = System.Windows.Controls;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Point = System.Windows.Point;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace SPATHA
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Helper objects from the SHP libraries, created with the window. They are not
        /// FrameworkElements, so the naming pass in PlaceControls skips them.
        /// </summary>
        SHP.API.SPATHA_Receiver SPATHA_Receiver_api = new SHP.API.SPATHA_Receiver();
        SHP.Readfile_init Readfile_init = new SHP.Readfile_init();
        SHP.Readfile Readfile = new SHP.Readfile();
        SHP.Sensor_Surface_Func Sensor_Surface_Func = new SHP.Sensor_Surface_Func();
        SHP.KeyboadMacro keyboadMacro=new SHP.KeyboadMacro();
        SHP.SNInfo SNInfo = new SHP.SNInfo();
        SHP.Initialization Initialization = new SHP.Initialization();

        MFU_Usage mFU_Usage = new MFU_Usage();
        SHPAPI SHPAPI = new SHPAPI();

        /// <summary>
        /// Set to this window at the start of InitializeComponent, before PlaceControls runs. The
        /// naming loop tests for this case so that the window keeps its own Name.
        /// </summary>
        internal MainWindow MWindow;
        /// <summary>
        /// Root of the tree and the window's Content. Main, LoadBar and nodevice are its children,
        /// in that order, so the last two draw above Main.
        /// </summary>
        internal WpfControls.Grid WindowsG = new WpfControls.Grid();
        internal WpfControls.Grid Main = new WpfControls.Grid();
        internal WpfControls.Button Write = new WpfControls.Button();
        internal WpfControls.Button Default = new WpfControls.Button();
        internal WpfControls.Label PApply = new WpfControls.Label();
        internal WpfControls.Label PTOM = new WpfControls.Label();
        /// <summary>
        /// The six profile slots. Only the first five accept drops and have the drop and
        /// double-click handlers attached.
        /// </summary>
        internal WpfControls.RadioButton Profile1 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile2 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile3 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile4 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile5 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile6 = new WpfControls.RadioButton();
        internal WpfControls.Grid TabGrid = new WpfControls.Grid();
        internal WpfControls.RadioButton Buttons = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Lighting = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Performace = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Calibration = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Power = new WpfControls.RadioButton();
        internal WpfControls.Grid ButtonsGrid = new WpfControls.Grid();
        internal WpfControls.Grid ButtonsTop = new WpfControls.Grid();
        internal WpfControls.Image image1 = new WpfControls.Image();
        internal WpfControls.Button TopSB1 = new WpfControls.Button();
        internal WpfControls.Button TopSB2 = new WpfControls.Button();
        internal WpfControls.Button TopSB3 = new WpfControls.Button();
        internal WpfControls.Button TopSB4 = new WpfControls.Button();
        internal WpfControls.Button TopSB5 = new WpfControls.Button();
        internal WpfControls.Button TopSB6 = new WpfControls.Button();
        internal WpfControls.Button TopSB7 = new WpfControls.Button();
        internal WpfControls.Button TopSB8 = new WpfControls.Button();
        internal WpfControls.Button TopB1 = new WpfControls.Button();
        internal WpfControls.Button TopB2 = new WpfControls.Button();
        internal WpfControls.Button TopB3 = new WpfControls.Button();
        internal WpfControls.Button TopB4 = new WpfControls.Button();
        internal WpfControls.Button TopB5 = new WpfControls.Button();
        internal WpfControls.Button TopB6 = new WpfControls.Button();
        internal WpfControls.Button TopB7 = new WpfControls.Button();
        internal WpfControls.Button TopB8 = new WpfControls.Button();
        internal WpfControls.Grid ButtonsSide = new WpfControls.Grid();
        internal WpfControls.Image image2 = new WpfControls.Image();
        internal WpfControls.Button SideSB1 = new WpfControls.Button();
        internal WpfControls.Button SideSB2 = new WpfControls.Button();
        internal WpfControls.Button SideSB3 = new WpfControls.Button();
        internal WpfControls.Button SideSB4 = new WpfControls.Button();
        internal WpfControls.Button SideSB5 = new WpfControls.Button();
        internal WpfControls.Button SideSB6 = new WpfControls.Button();
        internal WpfControls.Button SideB1 = new WpfControls.Button();
        internal WpfControls.Button SideB2 = new WpfControls.Button();
        internal WpfControls.Button SideB3 = new WpfControls.Button();
        internal WpfControls.Button SideB4 = new WpfControls.Button();
        internal WpfControls.Button SideB5 = new WpfControls.Button();
        internal WpfControls.Button SideB6 = new WpfControls.Button();
        internal WpfControls.RadioButton Button_Side = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Button_Top = new WpfControls.RadioButton();
        internal WpfControls.Grid PerformanceGrid = new WpfControls.Grid();
        internal WpfControls.Grid D2XYD = new WpfControls.Grid();
        internal WpfControls.Image DPI2BG = new WpfControls.Image();
        internal WpfControls.Image DPI2Slider = new WpfControls.Image();
        internal WpfControls.TextBox DPI2Text = new WpfControls.TextBox();
        internal WpfControls.Grid D1XYD = new WpfControls.Grid();
        internal WpfControls.Image DPI1BG = new WpfControls.Image();
        internal WpfControls.Image DPI1Slider = new WpfControls.Image();
        internal WpfControls.TextBox DPI1Text = new WpfControls.TextBox();
        internal WpfControls.Image image6 = new WpfControls.Image();
        internal WpfControls.Slider ASlider = new WpfControls.Slider();
        /// <summary>
        /// The two halves of the curve drawn on the Performance page. They are kept as fields so
        /// that their control points can be moved after the geometry is built.
        /// </summary>
        internal QuadraticBezierSegment DeA = new QuadraticBezierSegment();
        internal QuadraticBezierSegment ACA = new QuadraticBezierSegment();
        internal WpfControls.Slider AcSlider = new WpfControls.Slider();
        internal WpfControls.Slider DeSlider = new WpfControls.Slider();
        internal WpfControls.Slider BSlider = new WpfControls.Slider();
        internal WpfControls.Slider Pslider = new WpfControls.Slider();
        internal WpfControls.Slider WPslider = new WpfControls.Slider();
        internal WpfControls.Grid D1XYE = new WpfControls.Grid();
        internal WpfControls.Image DPI1XYBG = new WpfControls.Image();
        internal WpfControls.Image D1X = new WpfControls.Image();
        internal WpfControls.Image D1Y = new WpfControls.Image();
        /// <summary>
        /// Rings on the X/Y dial. Ring gives them their size and colour, and they are not
        /// hit-testable, so they never take mouse input from the dial image under them.
        /// </summary>
        internal Arc dpi1in = new Arc();
        internal Arc dpi1out = new Arc();
        internal WpfControls.Image DPI1SliderX = new WpfControls.Image();
        internal WpfControls.Image DPI1SliderY = new WpfControls.Image();
        internal WpfControls.TextBox DPI1XT = new WpfControls.TextBox();
        internal WpfControls.TextBox DPI1YT = new WpfControls.TextBox();
        internal WpfControls.Grid D2XYE = new WpfControls.Grid();
        internal WpfControls.Image DPI2XYBG = new WpfControls.Image();
        internal WpfControls.Image D2X = new WpfControls.Image();
        internal WpfControls.Image D2Y = new WpfControls.Image();
        internal Arc dpi2in = new Arc();
        internal Arc dpi2out = new Arc();
        internal WpfControls.Image DPI2SliderX = new WpfControls.Image();
        internal WpfControls.Image DPI2SliderY = new WpfControls.Image();
        internal WpfControls.TextBox DPI2XT = new WpfControls.TextBox();
        internal WpfControls.TextBox DPI2YT = new WpfControls.TextBox();
        /// <summary>
        /// DPI1ENXY and DPI2ENXY share CheckBox_Checked and CheckBox_UnChecked.
        /// </summary>
        internal WpfControls.CheckBox DPI1ENXY = new WpfControls.CheckBox();
        internal WpfControls.CheckBox DPI2ENXY = new WpfControls.CheckBox();
        internal WpfControls.Label DPIV_Copy2 = new WpfControls.Label();
        internal WpfControls.Label DPIV_Copy1 = new WpfControls.Label();
        internal WpfControls.Grid PowerGrid = new WpfControls.Grid();
        internal WpfControls.Label batteryImg = new WpfControls.Label();
        internal WpfControls.RadioButton min1 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton min2 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton min3 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton min5 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton min10 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton minm = new WpfControls.RadioButton();
        internal WpfControls.RadioButton per10 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton per15 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton per20 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton per25 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton per30 = new WpfControls.RadioButton();
        internal WpfControls.Label BatteryT = new WpfControls.Label();
        internal WpfControls.Grid LightingGrid = new WpfControls.Grid();
        internal WpfControls.Slider WiredLightper = new WpfControls.Slider();
        internal WpfControls.Grid Color_Grid = new WpfControls.Grid();
        internal WpfControls.Image ColorArea = new WpfControls.Image();
        internal WpfControls.TextBox RT = new WpfControls.TextBox();
        internal WpfControls.TextBox GT = new WpfControls.TextBox();
        internal WpfControls.TextBox BT = new WpfControls.TextBox();
        internal WpfControls.TextBox RGBT = new WpfControls.TextBox();
        internal WpfControls.Button RU = new WpfControls.Button();
        internal WpfControls.Button RD = new WpfControls.Button();
        internal WpfControls.Button GU = new WpfControls.Button();
        internal WpfControls.Button GD = new WpfControls.Button();
        internal WpfControls.Button BU = new WpfControls.Button();
        internal WpfControls.Button BD = new WpfControls.Button();
        internal RegularPolygon ColorSel = new RegularPolygon();
        internal System.Windows.Shapes.Ellipse Circle1 = new System.Windows.Shapes.Ellipse();
        internal WpfControls.Label Circle = new WpfControls.Label();
        internal WpfControls.RadioButton Color1C = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color2C = new WpfControls.RadioButton();
        internal WpfControls.Label _1 = new WpfControls.Label();
        internal WpfControls.Label _2 = new WpfControls.Label();
        internal WpfControls.Slider WirelessLightper = new WpfControls.Slider();
        internal WpfControls.Grid SideC = new WpfControls.Grid();
        internal WpfControls.Label SideColor = new WpfControls.Label();
        internal WpfControls.Image image4 = new WpfControls.Image();
        internal WpfControls.Grid WHEELC = new WpfControls.Grid();
        internal WpfControls.Label WheelColor = new WpfControls.Label();
        internal WpfControls.Image image5 = new WpfControls.Image();
        internal WpfControls.Grid LEDGrid = new WpfControls.Grid();
        internal WpfControls.RadioButton CLOGO = new WpfControls.RadioButton();
        internal WpfControls.RadioButton CROLL = new WpfControls.RadioButton();
        internal WpfControls.RadioButton CBUTTON = new WpfControls.RadioButton();
        internal WpfControls.RadioButton BMODE = new WpfControls.RadioButton();
        internal WpfControls.RadioButton BC = new WpfControls.RadioButton();
        internal WpfControls.RadioButton BB = new WpfControls.RadioButton();
        internal WpfControls.RadioButton BCO = new WpfControls.RadioButton();
        internal WpfControls.RadioButton RF = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Random = new WpfControls.RadioButton();
        internal WpfControls.Grid Cycling_Grid = new WpfControls.Grid();
        internal WpfControls.ComboBox Cycling_ComBOX = new WpfControls.ComboBox();
        internal WpfControls.RadioButton Color1R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color2R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color3R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color4R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color5R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color6R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color7R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color8R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color9R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color10R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color11R = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Color12R = new WpfControls.RadioButton();
        /// <summary>
        /// Stops of the cycling-colour preview gradient. PlaceControls spaces their offsets evenly
        /// from 0 to 1.
        /// </summary>
        internal GradientStop CC1 = new GradientStop();
        internal GradientStop CC2 = new GradientStop();
        internal GradientStop CC3 = new GradientStop();
        internal GradientStop CC4 = new GradientStop();
        internal GradientStop CC5 = new GradientStop();
        internal GradientStop CC6 = new GradientStop();
        internal GradientStop CC7 = new GradientStop();
        internal GradientStop CC8 = new GradientStop();
        internal GradientStop CC9 = new GradientStop();
        internal GradientStop CC10 = new GradientStop();
        internal GradientStop CC11 = new GradientStop();
        internal GradientStop CC12 = new GradientStop();
        internal WpfControls.Slider ColorSlider = new WpfControls.Slider();
        internal WpfControls.Grid BatteryMode = new WpfControls.Grid();
        internal WpfControls.CheckBox LEDDSYNC = new WpfControls.CheckBox();
        internal WpfControls.Grid LOGOC = new WpfControls.Grid();
        internal WpfControls.Image image3 = new WpfControls.Image();
        internal WpfControls.Label TopColor = new WpfControls.Label();
        internal WpfControls.Image image7 = new WpfControls.Image();
        internal WpfControls.Grid CalibrationGrid = new WpfControls.Grid();
        internal WpfControls.CheckBox CalONCheck = new WpfControls.CheckBox();
        internal WpfControls.Label Opensurface = new WpfControls.Label();
        internal WpfControls.Grid SurfaceEN = new WpfControls.Grid();
        internal WpfControls.RadioButton MC = new WpfControls.RadioButton();
        internal WpfControls.RadioButton PS = new WpfControls.RadioButton();
        internal WpfControls.Label Other_Mouse_pad = new WpfControls.Label();
        internal WpfControls.Label AK47_Mouse_pad = new WpfControls.Label();
        internal WpfControls.Grid PresetSurfaces = new WpfControls.Grid();
        internal WpfControls.ListBox SURList = new WpfControls.ListBox();
        /// <summary>
        /// The fields are numbered differently from the list order: InitializeComponent adds S6 and
        /// S7 before S1 to S5.
        /// </summary>
        internal WpfControls.ListBoxItem S6 = new WpfControls.ListBoxItem();
        internal WpfControls.ListBoxItem S7 = new WpfControls.ListBoxItem();
        internal WpfControls.ListBoxItem S1 = new WpfControls.ListBoxItem();
        internal WpfControls.ListBoxItem S2 = new WpfControls.ListBoxItem();
        internal WpfControls.ListBoxItem S3 = new WpfControls.ListBoxItem();
        internal WpfControls.ListBoxItem S4 = new WpfControls.ListBoxItem();
        internal WpfControls.ListBoxItem S5 = new WpfControls.ListBoxItem();
        internal WpfControls.Label PPP = new WpfControls.Label();
        internal WpfControls.Grid Liftoffdistance = new WpfControls.Grid();
        internal WpfControls.Label Liftmouse = new WpfControls.Label();
        internal WpfControls.Label label = new WpfControls.Label();
        internal WpfControls.Label Mouse_lift_distance = new WpfControls.Label();
        internal WpfControls.TextBlock MouseDis_2 = new WpfControls.TextBlock();
        internal WpfControls.Slider Liftslider = new WpfControls.Slider();
        /// <summary>
        /// Overlays that share the page area (defaultmask, Lightmask) or the whole window (maskG).
        /// They start hidden and darken whatever lies under them when shown.
        /// </summary>
        internal WpfControls.Grid defaultmask = new WpfControls.Grid();
        internal WpfControls.Grid maskG = new WpfControls.Grid();
        internal WpfControls.TextBlock MaskUIText = new WpfControls.TextBlock();
        internal WpfControls.Grid Lightmask = new WpfControls.Grid();
        internal WpfControls.Image shut = new WpfControls.Image();
        internal WpfControls.Label PApplyL = new WpfControls.Label();
        internal WpfControls.Button P1 = new WpfControls.Button();
        internal WpfControls.Button P2 = new WpfControls.Button();
        internal WpfControls.Button P3 = new WpfControls.Button();
        internal WpfControls.Button P4 = new WpfControls.Button();
        internal WpfControls.Button P5 = new WpfControls.Button();
        internal WpfControls.Button P6 = new WpfControls.Button();
        internal WpfControls.Button PLink = new WpfControls.Button();
        internal WpfControls.Button PDelete = new WpfControls.Button();
        internal WpfControls.Grid LoadBar = new WpfControls.Grid();
        internal WpfControls.Label LoadImg = new WpfControls.Label();
        internal WpfControls.Label Loadper = new WpfControls.Label();
        internal WpfControls.Label nodevice = new WpfControls.Label();

        /// <summary>
        /// Places an element by absolute offset in its parent. Left/top alignment makes the
        /// Margin's left and top values act as x and y from the parent's top-left corner, and the
        /// fixed Width and Height keep the size. It returns the element, so a new shape can be
        /// created, placed and added in one expression.
        /// </summary>
        private static T At<T>(T element, double x, double y, double width, double height, object content = null) where T : FrameworkElement
        {
            element.HorizontalAlignment = HorizontalAlignment.Left;
            element.VerticalAlignment = VerticalAlignment.Top;
            element.Margin = new Thickness(x, y, 0, 0);
            element.Width = width;
            element.Height = height;
            // Content applies only to ContentControls. A non-null content on any other element
            // type fails the cast with an InvalidCastException. The cast goes through object
            // because the compiler does not allow a direct cast from the type parameter.
            if (content != null)
            {
                ((WpfControls.ContentControl)(object)element).Content = content;
            }
            return element;
        }

        /// <summary>
        /// Appends children in argument order. In a Grid, later children with the same ZIndex draw
        /// above earlier ones, so each argument list also sets the stacking. An element that
        /// already has a parent cannot be added again.
        /// </summary>
        private static void Add(WpfControls.Panel parent, params UIElement[] children)
        {
            foreach (UIElement child in children)
            {
                parent.Children.Add(child);
            }
        }

        /// <summary>
        /// Radio buttons with the same GroupName exclude each other even when they sit in different
        /// panels. Distinct names such as Sleep and LowBattery keep neighbouring sets independent.
        /// </summary>
        private static void Group(string name, params WpfControls.RadioButton[] radios)
        {
            foreach (WpfControls.RadioButton radio in radios)
            {
                radio.GroupName = name;
            }
        }

        /// <summary>
        /// With steps, tick spacing and snapping all set to 1, the slider only takes whole values
        /// from minimum to maximum. For example, 1 to 6 gives six positions.
        /// </summary>
        private static void Range(WpfControls.Slider slider, double minimum, double maximum, string toolTip)
        {
            slider.Minimum = minimum;
            slider.Maximum = maximum;
            slider.SmallChange = 1;
            slider.LargeChange = 1;
            slider.IsSnapToTickEnabled = true;
            slider.TickFrequency = 1;
            slider.ToolTip = toolTip;
        }

        /// <summary>
        /// Setters come as pairs: a DependencyProperty at each even index and its value after it.
        /// Plain(typeof(Label), ForegroundProperty, White) gives one setter. An odd-length list
        /// runs past the end of the array, and a non-property at an even index fails the cast.
        /// </summary>
        private static Style Plain(Type type, params object[] setters)
        {
            Style style = new Style(type);
            for (int i = 0; i < setters.Length; i += 2)
            {
                style.Setters.Add(new Setter((DependencyProperty)setters[i], setters[i + 1]));
            }
            return style;
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr handle);

        /// <summary>
        /// WPF copies the GDI bitmap that GetHbitmap makes, so the copy is deleted at once.
        /// </summary>
        private static BitmapSource Source(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap allocates a GDI bitmap that the managed Bitmap does not free.
            IntPtr handle = bitmap.GetHbitmap();
            BitmapSource source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // After the BitmapSource exists the handle is no longer used. Without this call every
            // Source call would leave a GDI object behind.
            DeleteObject(handle);
            return source;
        }

        /// <summary>
        /// A dial's thumb: a small knob on the ring of that radius, at twelve o'clock, turning
        /// about the dial's centre, which is (72, 81) of the dial.
        /// </summary>
        private static void Thumb(WpfControls.Image thumb, ImageSource knob, double radius)
        {
            // The 16-pixel knob spans x 64 to 80, so it is centred on x 72. Its centre, at 73 -
            // radius + 8 = 81 - radius, lies exactly radius pixels above the dial centre.
            At(thumb, 64, 73 - radius, 16, 16);
            thumb.Source = knob;
            // The origin is measured in knob heights from the knob's top edge. The dial centre is
            // radius + 8 pixels below that edge. For radius 58, the top is at 15 and the origin y
            // is 66 / 16 = 4.125, so rotating the knob turns it about (72, 81).
            thumb.RenderTransformOrigin = new Point(0.5, (radius + 8) / 16);
        }

        /// <summary>
        /// The mouse buttons in two columns, the first half on the left; each has its twin beside
        /// it, on the side of the mouse picture, numbered as the button dialog titles the button.
        /// </summary>
        private static void MouseButtons(WpfControls.Button[] buttons, WpfControls.Button[] twins, int[] numbers)
        {
            // The two arrays, plus numbers, must have the same length. Half the count, rounded
            // down, gives the rows per column; 8 buttons give 4 rows and 6 give 3.
            int rows = buttons.Length / 2;
            for (int i = 0; i < buttons.Length; i++)
            {
                // For example, TopB5 (index 4 with 4 rows) goes to the right column at row 4 % 4 =
                // 0, so y = 20.
                bool left = i < rows;
                // Left buttons span x 20 to 220 and right ones x 580 to 780, leaving the middle
                // for the mouse picture at x 300 to 500.
                At(buttons[i], left ? 20 : 580, 20 + 60 * (i % rows), 200, 32);
                // Each twin stands on the picture side of its button: x 226 just right of a left
                // button (which ends at 220), and x 548 just left of a right button (which starts
                // at 580). Its label is the given number as text.
                At(twins[i], left ? 226 : 548, 20 + 60 * (i % rows), 26, 32, numbers[i].ToString());
            }
        }

        private static void Ring(Arc arc, Brush fill, double radius)
        {
            // The arc's square is centred on the dial centre (72, 81), so a radius of 66 gives a
            // 132-pixel square at (6, 15).
            At(arc, 72 - radius, 81 - radius, 2 * radius, 2 * radius);
            // The arc ends at 140 degrees and its band is 8 pixels thick. The matching thumb radii
            // sit 4 pixels, half that thickness, inside each ring: 62 for the 66 ring and 46 for
            // the 50 ring.
            arc.EndAngle = 140;
            arc.ArcThickness = 8;
            arc.Fill = fill;
            // The rings are drawn above the dial image, so they must let mouse input pass to the
            // image, which carries the drag handlers.
            arc.IsHitTestVisible = false;
        }

        /// <summary>
        /// Names every control after its field, puts it in its parent, and gives the window its
        /// size and the styles the code looks up.
        /// </summary>
        private void PlaceControls()
        {
            // Internal and private fields both count as non-public to reflection, so this visits
            // every control field. Each control's Name becomes its field name, for example
            // DPI1ENXY. Fields that are not FrameworkElements, such as the GradientStops and
            // Bezier segments, stay unnamed.
            foreach (FieldInfo field in typeof(MainWindow).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // MWindow already refers to this window here, and this check keeps the window's
                // own Name unchanged.
                if (field.GetValue(this) is FrameworkElement element && element != this)
                {
                    element.Name = field.Name;
                }
            }

            // Resizing is limited to minimizing, so the fixed pixel layout below never has to
            // stretch.
            Title = "SPATHA";
            Width = 960;
            Height = 620;
            ResizeMode = ResizeMode.CanMinimize;
            FontFamily = new System.Windows.Media.FontFamily("Arial");
            // Shared brushes: red is the accent for the knob, rings, curve and highlighted text.
            // Shade is black at 0x99/0xFF, about 60 percent opacity, and backs the overlays.
            Brush red = new SolidColorBrush(Color.FromRgb(223, 51, 39));
            Brush shade = new SolidColorBrush(Color.FromArgb(0x99, 0, 0, 0));
            // Type-keyed styles apply to every control of that type that has no Style of its own,
            // making labels, radio buttons, check boxes and text blocks white on the dark
            // background. Adding a key twice throws, so this method must run once per window.
            Resources.Add(typeof(WpfControls.Label), Plain(typeof(WpfControls.Label), ForegroundProperty, Brushes.White));
            Resources.Add(typeof(WpfControls.RadioButton), Plain(typeof(WpfControls.RadioButton), ForegroundProperty, Brushes.White));
            Resources.Add(typeof(WpfControls.CheckBox), Plain(typeof(WpfControls.CheckBox), ForegroundProperty, Brushes.White));
            Resources.Add(typeof(WpfControls.TextBlock), Plain(typeof(WpfControls.TextBlock), WpfControls.TextBlock.ForegroundProperty, Brushes.White));
            // The rename box is idle and disabled until a profile is renamed: no frame then.
            Style renameBox = Plain(typeof(WpfControls.TextBox), BorderBrushProperty, red);
            // While the trigger is active, its setter overrides the style's plain values, so only
            // enabled boxes show the red frame.
            Trigger idle = new Trigger { Property = IsEnabledProperty, Value = false };
            idle.Setters.Add(new Setter(BorderThicknessProperty, new Thickness(0)));
            renameBox.Triggers.Add(idle);
            Resources.Add("PListTextBox", renameBox);
            // An applied profile is red and bold, a stored one white, an empty slot grey.
            Resources.Add("ProfileRadioButton", Plain(typeof(WpfControls.RadioButton), ForegroundProperty, Brushes.White));
            // The keyed styles are looked up by name. A control given one of them by its Style
            // property no longer gets the type-keyed style above.
            Resources.Add("ProfileRadioButtonII", Plain(typeof(WpfControls.RadioButton), ForegroundProperty, Brushes.White, FontStyleProperty, FontStyles.Italic));
            Resources.Add("ProfileRadioButtonIII", Plain(typeof(WpfControls.RadioButton), ForegroundProperty, red, FontWeightProperty, FontWeights.Bold));
            Resources.Add("ProfileAddRadioButton", Plain(typeof(WpfControls.RadioButton), ForegroundProperty, Brushes.Gray));
            // All six combo box keys get the same 13-point style.
            foreach (string key in new[] { "ComboBoxII", "ComboBoxIII", "ComboBoxIV", "ComboBoxV", "ComboBoxVI", "ComboBoxVII" })
            {
                Resources.Add(key, Plain(typeof(WpfControls.ComboBox), FontSizeProperty, 13d));
            }
            Resources.Add("ComboBoxItemII", Plain(typeof(WpfControls.ComboBoxItem), FontSizeProperty, 13d));

            // Dark grey window background; the pages and grids have none, so it shows through
            // them.
            WindowsG.Background = new SolidColorBrush(Color.FromRgb(30, 30, 30));
            Add(WindowsG, Main, LoadBar, nodevice);

            // The profile bar. Rename takes a profile's Margin to lie over it.
            Add(Main, Write, Default, PApply, PTOM, Profile1, Profile2, Profile3, Profile4, Profile5, Profile6, TabGrid,
                ButtonsGrid, PerformanceGrid, PowerGrid, LightingGrid, CalibrationGrid, defaultmask, maskG, Lightmask, shut, PApplyL,
                P1, P2, P3, P4, P5, P6, PLink, PDelete);
            // The profile bar is a fixed column about 130 pixels wide on the left; the tab row and
            // pages start at x 140.
            At(PTOM, 6, 8, 100, 28, "Profile to mouse");
            At(PApply, 106, 8, 60, 28, "Apply");
            WpfControls.RadioButton[] profiles = { Profile1, Profile2, Profile3, Profile4, Profile5, Profile6 };
            WpfControls.Button[] links = { P1, P2, P3, P4, P5, P6 };
            // Slot i sits at y 50 + 42i, so Profile3 is at 134. Its link button is 7 pixels lower,
            // at 141, which centres 24 pixels against the 37-pixel radio button.
            for (int i = 0; i < 6; i++)
            {
                At(profiles[i], 10, 50 + 42 * i, 90, 37, "Profile" + (i + 1));
                profiles[i].VerticalContentAlignment = VerticalAlignment.Center;
                profiles[i].Style = (Style)Resources["ProfileRadioButton"];
                // Only the first five slots accept drops, matching the drop handlers attached in
                // InitializeComponent.
                profiles[i].AllowDrop = i < 5;
                At(links[i], 104, 57 + 42 * i, 24, 24, "L");
                links[i].ToolTip = "Linked program";
                // The link markers take their place now but stay hidden until shown.
                links[i].Visibility = Visibility.Hidden;
            }
            Group("Profile", profiles);
            // This second Apply label starts left of Main's edge and hidden, so it is not seen
            // until it is both moved and shown.
            At(PApplyL, -60, 306, 60, 26, "Apply");
            PApplyL.Visibility = Visibility.Hidden;
            // The three profile commands are stacked 32 pixels apart under the slots; Write sits
            // lower and is taller.
            At(PLink, 10, 310, 118, 26, "Link to Program");
            At(PDelete, 10, 342, 118, 26, "Delete Profile");
            At(Default, 10, 374, 118, 26, "Default");
            At(Write, 10, 430, 118, 32, "Write");
            At(shut, 10, 476, 118, 100);

            // The tabs, and the five pages, which share one area.
            At(TabGrid, 140, 8, 800, 36);
            // Tab i sits at x 120i with width 115, leaving 5-pixel gaps; Power ends at 595.
            Add(TabGrid, Buttons, Lighting, Performace, Calibration, Power);
            WpfControls.RadioButton[] tabs = { Buttons, Lighting, Performace, Calibration, Power };
            string[] tabNames = { "Buttons", "Lighting", "Performance", "Calibration", "Power" };
            for (int i = 0; i < 5; i++)
            {
                At(tabs[i], 120 * i, 6, 115, 26, tabNames[i]);
            }
            Group("Tab", tabs);
            // Every page and the two page-sized masks fill the same 800 by 530 area, so exactly
            // one page should be visible at a time. Only ButtonsGrid starts visible.
            foreach (FrameworkElement page in new FrameworkElement[] { ButtonsGrid, PerformanceGrid, PowerGrid, LightingGrid, CalibrationGrid, defaultmask, Lightmask })
            {
                At(page, 140, 50, 800, 530);
            }
            foreach (UIElement page in new UIElement[] { PerformanceGrid, PowerGrid, LightingGrid, CalibrationGrid })
            {
                page.Visibility = Visibility.Hidden;
            }
            defaultmask.Background = shade;
            defaultmask.Visibility = Visibility.Hidden;
            Lightmask.Background = shade;
            Lightmask.Visibility = Visibility.Hidden;
            // maskG covers the whole 960 by 590 client area, not just the page area.
            At(maskG, 0, 0, 960, 590);
            maskG.Background = shade;
            maskG.Visibility = Visibility.Hidden;
            // ZIndex 1 lifts maskG above all of Main's other children, which keep the default 0.
            // Its non-null Background also makes it take the clicks meant for the controls it
            // covers.
            WpfControls.Panel.SetZIndex(maskG, 1);
            // The message is centred both ways in the full-window mask.
            maskG.Children.Add(MaskUIText);
            MaskUIText.HorizontalAlignment = HorizontalAlignment.Center;
            MaskUIText.VerticalAlignment = VerticalAlignment.Center;
            MaskUIText.FontSize = 16;

            // Buttons: the top and the side of the mouse. Each TopSB/SideSB button is a second
            // place to click for the TopB/SideB button beside it.
            Add(ButtonsGrid, ButtonsTop, ButtonsSide, Button_Side, Button_Top);
            // The Top and Side switches pick which of the two overlapping button layouts is shown;
            // the side layout starts hidden.
            At(Button_Top, 20, 4, 80, 26, "Top");
            At(Button_Side, 110, 4, 80, 26, "Side");
            Group("View", Button_Top, Button_Side);
            At(ButtonsTop, 0, 40, 800, 490);
            At(ButtonsSide, 0, 40, 800, 490);
            ButtonsSide.Visibility = Visibility.Hidden;
            // The mouse picture is added first in each layout, so every button draws above it.
            Add(ButtonsTop, image1, TopSB1, TopSB2, TopSB3, TopSB4, TopSB5, TopSB6, TopSB7, TopSB8, TopB1, TopB2, TopB3, TopB4, TopB5, TopB6, TopB7, TopB8);
            Add(ButtonsSide, image2, SideSB1, SideSB2, SideSB3, SideSB4, SideSB5, SideSB6, SideB1, SideB2, SideB3, SideB4, SideB5, SideB6);
            // Both pictures span x 300 to 500, centred in the 800-pixel page, between the two
            // button columns.
            At(image1, 300, 20, 200, 440);
            At(image2, 300, 20, 200, 440);
            // Eight top buttons make two columns of four. The numbers label the twins in the same
            // order as the arrays.
            MouseButtons(new[] { TopB1, TopB2, TopB3, TopB4, TopB5, TopB6, TopB7, TopB8 }, new[] { TopSB1, TopSB2, TopSB3, TopSB4, TopSB5, TopSB6, TopSB7, TopSB8 }, new[] { 1, 2, 3, 4, 5, 6, 13, 14 });
            // The side layout's six buttons make two columns of three.
            MouseButtons(new[] { SideB1, SideB2, SideB3, SideB4, SideB5, SideB6 }, new[] { SideSB1, SideSB2, SideSB3, SideSB4, SideSB5, SideSB6 }, new[] { 9, 8, 7, 10, 11, 12 });

            // Performance: two DPI dials, each with one value or X and Y apart, and the sliders.
            ImageSource knob = new DrawingImage(new GeometryDrawing(red, new System.Windows.Media.Pen(Brushes.White, 1), new EllipseGeometry(new Point(8, 8), 7, 7)));
            Add(PerformanceGrid, D2XYD, D1XYD, image6, ASlider, AcSlider, DeSlider, BSlider, Pslider, WPslider, D1XYE, D2XYE,
                DPI1ENXY, DPI2ENXY, DPIV_Copy2, DPIV_Copy1);
            // Dial 1 starts at x 20 and dial 2 at x 200. Each dial has a single-value layout and
            // an X/Y layout occupying the same 144 by 162 box.
            At(DPIV_Copy1, 20, 0, 144, 26, "DPI 1");
            At(DPIV_Copy2, 200, 0, 144, 26, "DPI 2");
            foreach (WpfControls.Grid dial in new[] { D1XYD, D1XYE })
            {
                At(dial, 20, 26, 144, 162);
            }
            foreach (WpfControls.Grid dial in new[] { D2XYD, D2XYE })
            {
                At(dial, 200, 26, 144, 162);
            }
            // The X/Y layouts start hidden, so each dial first shows a single value.
            D1XYE.Visibility = Visibility.Hidden;
            D2XYE.Visibility = Visibility.Hidden;
            Add(D1XYD, DPI1BG, DPI1Slider, DPI1Text);
            Add(D2XYD, DPI2BG, DPI2Slider, DPI2Text);
            Add(D1XYE, DPI1XYBG, D1X, D1Y, dpi1in, dpi1out, DPI1SliderX, DPI1SliderY, DPI1XT, DPI1YT);
            Add(D2XYE, DPI2XYBG, D2X, D2Y, dpi2in, dpi2out, DPI2SliderX, DPI2SliderY, DPI2XT, DPI2YT);
            // The dial centre used by Thumb and Ring, (72, 81), is the centre of this 144 by 162
            // box.
            foreach (WpfControls.Image ring in new[] { DPI1BG, DPI2BG, DPI1XYBG, DPI2XYBG })
            {
                At(ring, 0, 0, 144, 162);
                // With no stretch, each background image keeps its own pixel size instead of being
                // scaled to the box.
                ring.Stretch = Stretch.None;
            }
            PathDPIBG(DPI1XYBG, 164);
            PathDPIBG(DPI2XYBG, 164);
            // The single-value thumb runs at radius 58. The X thumb runs on the outer ring (62)
            // and the Y thumb on the inner ring (46).
            Thumb(DPI1Slider, knob, 58);
            Thumb(DPI2Slider, knob, 58);
            Thumb(DPI1SliderX, knob, 62);
            Thumb(DPI2SliderX, knob, 62);
            Thumb(DPI1SliderY, knob, 46);
            Thumb(DPI2SliderY, knob, 46);
            // Outer rings are red and inner rings a softer red, so the X and Y tracks can be told
            // apart.
            Ring(dpi1out, red, 66);
            Ring(dpi2out, red, 66);
            Ring(dpi1in, Brushes.IndianRed, 50);
            Ring(dpi2in, Brushes.IndianRed, 50);
            // These images have zero size, so they take no room and show nothing until given a
            // size.
            At(D1X, 0, 0, 0, 0);
            At(D1Y, 0, 0, 0, 0);
            At(D2X, 0, 0, 0, 0);
            At(D2Y, 0, 0, 0, 0);
            foreach (WpfControls.TextBox text in new[] { DPI1Text, DPI2Text })
            {
                // The 56 by 22 box spans x 44 to 100 and y 70 to 92, centred on the dial centre
                // (72, 81).
                At(text, 44, 70, 56, 22);
            }
            foreach (WpfControls.TextBox text in new[] { DPI1XT, DPI2XT })
            {
                // The X box sits above the centre and the Y box below it (y 86), with a 4-pixel
                // gap between them.
                At(text, 44, 60, 56, 22);
                text.ToolTip = "X";
            }
            foreach (WpfControls.TextBox text in new[] { DPI1YT, DPI2YT })
            {
                At(text, 44, 86, 56, 22);
                text.ToolTip = "Y";
            }
            foreach (WpfControls.TextBox text in new[] { DPI1Text, DPI2Text, DPI1XT, DPI2XT, DPI1YT, DPI2YT })
            {
                // MaxLength limits what the user types to four characters; text set from code is
                // not limited by it.
                text.MaxLength = 4;
                text.HorizontalContentAlignment = HorizontalAlignment.Center;
            }
            // The two check boxes under the dials switch each dial between one value and separate
            // X and Y values.
            At(DPI1ENXY, 20, 194, 144, 22, "X and Y apart");
            At(DPI2ENXY, 200, 194, 144, 22, "X and Y apart");
            // The wired and wireless DPI selectors each have six whole steps, 1 to 6, as many as
            // their tooltips list.
            At(Pslider, 20, 250, 324, 26);
            Range(Pslider, 1, 6, "Wired DPI: 800, 1600, 3200, 6400, 400, the dials");
            At(WPslider, 20, 290, 324, 26);
            Range(WPslider, 1, 6, "Wireless DPI: 800, 1600, 3200, 6400, 400, the dials");
            // The sensitivity image and slider sit to the right of the dials, from x 420.
            At(image6, 420, 0, 100, 100);
            At(ASlider, 540, 36, 220, 26);
            // Sensitivity has ten steps, 0 to 9.
            Range(ASlider, 0, 9, "Sensitivity");
            // A 200 by 65 path, created, placed and kept in one expression through At's return
            // value.
            System.Windows.Shapes.Path curve = At(new System.Windows.Shapes.Path(), 420, 120, 200, 65);
            // Each control point lies on the middle line (y 32.5), so the curve starts as a
            // straight line from (0, 32.5) to (200, 32.5). Moving a Point1 bends the matching
            // half.
            DeA.Point1 = new Point(50, 32.5);
            DeA.Point2 = new Point(100, 32.5);
            ACA.Point1 = new Point(150, 32.5);
            ACA.Point2 = new Point(200, 32.5);
            // The figure is open (false), so the curve is stroked without a closing line back to
            // its start.
            curve.Data = new PathGeometry(new[] { new PathFigure(new Point(0, 32.5), new PathSegment[] { DeA, ACA }, false) });
            curve.Stroke = red;
            curve.StrokeThickness = 2;
            // The curve is added last, so it draws above the page's other children.
            PerformanceGrid.Children.Add(curve);
            At(AcSlider, 420, 200, 220, 26);
            // Acceleration and deceleration each take sixteen steps, 0 to 15.
            Range(AcSlider, 0, 15, "Acceleration");
            At(DeSlider, 420, 236, 220, 26);
            Range(DeSlider, 0, 15, "Deceleration");
            At(BSlider, 420, 290, 220, 26);
            // Button response has seven steps, starting at 1.
            Range(BSlider, 1, 7, "Button response");

            // Power: the battery, the sleep time and the low-battery warning.
            Add(PowerGrid, batteryImg, min1, min2, min3, min5, min10, minm, per10, per15, per20, per25, per30, BatteryT);
            // The battery picture and its text sit in the top row; the two choice columns start at
            // y 80.
            At(batteryImg, 20, 20, 60, 30);
            At(BatteryT, 90, 20, 80, 30);
            // The six sleep choices stack 30 pixels apart, so the last, Never sleep, is at y 230.
            WpfControls.RadioButton[] sleep = { min1, min2, min3, min5, min10, minm };
            string[] sleepNames = { "Sleep after 1 min", "Sleep after 2 min", "Sleep after 3 min", "Sleep after 5 min", "Sleep after 10 min", "Never sleep" };
            for (int i = 0; i < 6; i++)
            {
                At(sleep[i], 20, 80 + 30 * i, 180, 26, sleepNames[i]);
            }
            Group("Sleep", sleep);
            WpfControls.RadioButton[] low = { per10, per15, per20, per25, per30 };
            for (int i = 0; i < 5; i++)
            {
                // The label percentage is 10 + 5i, so i = 0 gives 10 and i = 4 gives 30, matching
                // per10 to per30.
                At(low[i], 240, 80 + 30 * i, 200, 26, "Warn at " + (10 + 5 * i) + "% battery");
            }
            // A separate group, so one sleep choice and one warning level can both be checked.
            Group("LowBattery", low);

            // Lighting: the zones, the modes, the colours and the preview of each zone.
            Add(LightingGrid, WiredLightper, Color_Grid, Color1C, Color2C, _1, _2, WirelessLightper, SideC, WHEELC, LEDGrid,
                BMODE, BC, BB, BCO, RF, Random, Cycling_Grid, BatteryMode, LEDDSYNC, LOGOC, image7);
            // Zone choices sit in their own small grid at the top of the page.
            At(LEDGrid, 20, 6, 330, 30);
            Add(LEDGrid, CLOGO, CROLL, CBUTTON);
            At(CLOGO, 0, 4, 100, 26, "Logo");
            At(CROLL, 110, 4, 100, 26, "Wheel");
            At(CBUTTON, 220, 4, 100, 26, "Side");
            Group("Zone", CLOGO, CROLL, CBUTTON);
            At(LEDDSYNC, 360, 10, 160, 26, "Sync all zones");
            // Mode i sits at x 20 + 95i, so the sixth, BMODE, starts at 495 and ends at 590, short
            // of the previews at 600.
            WpfControls.RadioButton[] modes = { BCO, BB, BC, RF, Random, BMODE };
            string[] modeNames = { "Static", "Breathing", "Cycling", "Reactive", "Random", "Battery" };
            for (int i = 0; i < 6; i++)
            {
                At(modes[i], 20 + 95 * i, 46, 95, 26, modeNames[i]);
            }
            Group("Mode", modes);
            // The two slot buttons are small 20-pixel squares next to their labels.
            At(Color1C, 20, 86, 20, 20);
            At(_1, 40, 80, 80, 28, "Color 1");
            At(Color2C, 130, 86, 20, 20);
            At(_2, 150, 80, 80, 28, "Color 2");
            Group("ColorSlot", Color1C, Color2C);
            // The three zone previews overlap at (600, 6); only the logo preview starts visible.
            foreach (WpfControls.Grid preview in new[] { LOGOC, WHEELC, SideC })
            {
                At(preview, 600, 6, 180, 120);
            }
            Add(LOGOC, image3, TopColor);
            Add(WHEELC, WheelColor, image5);
            Add(SideC, SideColor, image4);
            foreach (WpfControls.Label swatch in new[] { TopColor, WheelColor, SideColor })
            {
                At(swatch, 10, 10, 160, 100);
            }
            // Zero-size pictures take no room until resized.
            foreach (WpfControls.Image picture in new[] { image3, image4, image5, image7 })
            {
                At(picture, 0, 0, 0, 0);
            }
            WHEELC.Visibility = Visibility.Hidden;
            SideC.Visibility = Visibility.Hidden;
            // The static-colour, cycling and battery panels share one 560 by 200 area. Only the
            // static-colour panel starts visible.
            At(Color_Grid, 20, 130, 560, 200);
            At(Cycling_Grid, 20, 130, 560, 200);
            At(BatteryMode, 20, 130, 560, 200);
            Cycling_Grid.Visibility = Visibility.Hidden;
            BatteryMode.Visibility = Visibility.Hidden;
            Add(Color_Grid, ColorArea, RT, GT, BT, RGBT, RU, RD, GU, GD, BU, BD, ColorSel, Circle1, Circle);
            // The picker is exactly the bitmap's pixel size, so a point in ColorArea falls on the
            // same pixel of the bitmap.
            At(ColorArea, 0, 0, ColorBitmap.Width, ColorBitmap.Height);
            ColorArea.Source = Source(ColorBitmap);
            // The marker turns about the wheel's centre, pointing at the colour picked.
            At(Circle, 0, 0, ColorBitmap.Width, ColorBitmap.Height, "\u25BC");
            // With no padding and top alignment, the triangle glyph sits at the top centre of the
            // wheel's box.
            Circle.Padding = new Thickness(0);
            Circle.HorizontalContentAlignment = HorizontalAlignment.Center;
            // Rotating the label about its centre turns the glyph around the middle of the colour
            // wheel.
            Circle.RenderTransformOrigin = new Point(0.5, 0.5);
            // The marker lies above ColorArea, which would lose its mouse events without this.
            Circle.IsHitTestVisible = false;
            // The polygon sits right of the wheel at x 200, 90 pixels square.
            At(ColorSel, 200, 0, 90, 90);
            // The 10-pixel ring's centre is at (200, 0), the polygon's top-left corner.
            At(Circle1, 195, -5, 10, 10);
            Circle1.Stroke = Brushes.White;
            // It draws above ColorSel, so it must let mouse events through to ColorSel.
            Circle1.IsHitTestVisible = false;
            // One row per channel, 30 pixels apart: a box with tooltip R, G or B, then its + and -
            // buttons.
            WpfControls.TextBox[] channels = { RT, GT, BT };
            WpfControls.Button[] ups = { RU, GU, BU }, downs = { RD, GD, BD };
            string[] channelNames = { "R", "G", "B" };
            for (int i = 0; i < 3; i++)
            {
                At(channels[i], 310, 30 * i, 50, 24);
                // Three characters allow every value from 0 to 255.
                channels[i].MaxLength = 3;
                channels[i].ToolTip = channelNames[i];
                At(ups[i], 364, 30 * i, 32, 24, channelNames[i] + "+");
                At(downs[i], 400, 30 * i, 32, 24, channelNames[i] + "-");
            }
            // The hex box sits under the three channel rows and takes six characters, two per
            // channel.
            At(RGBT, 310, 96, 80, 24);
            RGBT.MaxLength = 6;
            RGBT.ToolTip = "RRGGBB";
            Add(Cycling_Grid, Cycling_ComBOX, Color1R, Color2R, Color3R, Color4R, Color5R, Color6R, Color7R, Color8R, Color9R, Color10R, Color11R, Color12R, ColorSlider);
            At(Cycling_ComBOX, 0, 0, 180, 26);
            // The cycling presets, in the order the combo box lists them.
            foreach (string preset in new[] { "Rainbow", "Warm", "Cool", "Violet", "Magenta" })
            {
                Cycling_ComBOX.Items.Add(new WpfControls.ComboBoxItem { Content = preset });
            }
            WpfControls.RadioButton[] slots = { Color1R, Color2R, Color3R, Color4R, Color5R, Color6R, Color7R, Color8R, Color9R, Color10R, Color11R, Color12R };
            GradientStop[] stops = { CC1, CC2, CC3, CC4, CC5, CC6, CC7, CC8, CC9, CC10, CC11, CC12 };
            for (int i = 0; i < 12; i++)
            {
                // Slot i sits at x 45i, so the twelfth is at 495.
                At(slots[i], 45 * i, 40, 20, 20);
                // The division is by 11d, a double, so the offsets run 0, 1/11, 2/11 and so on up
                // to 1. Integer division would put every stop but the last at 0.
                stops[i].Offset = i / 11d;
            }
            // The gradient below is drawn left to right (angle 0) across 530 pixels, spanning the
            // same width as the slots.
            Group("CycleSlot", slots);
            // The preview of the twelve cycling colours.
            Cycling_Grid.Children.Add(At(new System.Windows.Shapes.Rectangle { Fill = new LinearGradientBrush(new GradientStopCollection(stops), 0) }, 0, 70, 530, 16));
            At(ColorSlider, 0, 100, 530, 26);
            // The same palette bitmap sets both the slider's range and its background.
            System.Drawing.Bitmap palette = Properties.Resources.RGB_BG;
            // One step per pixel column of the palette; a bitmap 200 pixels wide gives values 0 to
            // 199.
            Range(ColorSlider, 0, palette.Width - 1, "Color");
            // The palette stretches along the slider as its background.
            ColorSlider.Background = new ImageBrush(Source(palette));
            // Wired and wireless brightness each have five steps, 0 to 4.
            At(WiredLightper, 20, 350, 220, 26);
            Range(WiredLightper, 0, 4, "Wired brightness");
            At(WirelessLightper, 20, 386, 220, 26);
            Range(WirelessLightper, 0, 4, "Wireless brightness");

            // Calibration: the surface the sensor is tuned to, and the lift-off distance, both shown
            // only while calibration is on.
            Add(CalibrationGrid, CalONCheck, Opensurface, SurfaceEN);
            At(CalONCheck, 20, 10, 260, 26, "Surface calibration");
            At(Opensurface, 20, 36, 500, 28, "Tune the sensor to the surface the mouse is used on.");
            // Everything below the check box sits in SurfaceEN and starts hidden.
            At(SurfaceEN, 20, 70, 560, 390);
            SurfaceEN.Visibility = Visibility.Hidden;
            Add(SurfaceEN, MC, PS, Other_Mouse_pad, AK47_Mouse_pad, PresetSurfaces, Liftoffdistance, Liftslider);
            At(MC, 0, 0, 180, 26, "Manual calibration");
            At(PS, 240, 0, 180, 26, "Preset surface");
            // The manual and preset choices exclude each other; each has a caption under it.
            Group("Surface", MC, PS);
            At(Other_Mouse_pad, 0, 26, 230, 28, "For any mouse pad");
            At(AK47_Mouse_pad, 240, 26, 230, 28, "For a surface in the list");
            At(PresetSurfaces, 240, 60, 320, 220);
            Add(PresetSurfaces, SURList, PPP);
            // Items are added to the list in InitializeComponent, not here.
            At(SURList, 0, 0, 130, 160);
            S6.Content = "Whetstone";
            S7.Content = "Sheath";
            S1.Content = "Cloth";
            S2.Content = "Plastic";
            S3.Content = "Glass";
            S4.Content = "Iron";
            S5.Content = "Wood";
            // A 160 by 100 area right of the surface list.
            At(PPP, 140, 0, 160, 100);
            // The lift-off area lies in SurfaceEN at y 290 to 350, so its slider at y 356 sits
            // just under it.
            At(Liftoffdistance, 0, 290, 560, 60);
            Add(Liftoffdistance, Liftmouse, label, Mouse_lift_distance, MouseDis_2);
            // A grey 40 by 14 block ends at y 26, 2 pixels above a white 50 by 2 line at y 28.
            At(Liftmouse, 25, 12, 40, 14);
            Liftmouse.Background = Brushes.Gray;
            At(label, 20, 28, 50, 2);
            label.Background = Brushes.White;
            At(Mouse_lift_distance, 90, 0, 200, 28, "Lift-off distance");
            At(MouseDis_2, 90, 28, 460, 30);
            MouseDis_2.Text = "How high the mouse can be lifted before the sensor stops tracking.";
            MouseDis_2.TextWrapping = TextWrapping.Wrap;
            // Five lift-off steps, 0 to 4.
            At(Liftslider, 0, 356, 220, 26);
            Range(Liftslider, 0, 4, "Lift-off distance");

            // Loading and the state without a mouse, over the whole window.
            At(LoadBar, 380, 250, 200, 90);
            // LoadBar's centre, (480, 295), is the centre of the 960 by 590 area; it starts
            // hidden.
            LoadBar.Visibility = Visibility.Hidden;
            Add(LoadBar, LoadImg, Loadper);
            At(LoadImg, 80, 0, 40, 40);
            // The percentage label starts at 0 and is centred under the 40-pixel image.
            At(Loadper, 60, 46, 80, 30, "0");
            Loadper.HorizontalContentAlignment = HorizontalAlignment.Center;
            // The message spans x 280 to 680, centred on x 480, and starts hidden.
            At(nodevice, 280, 260, 400, 40, "No mouse found. Connect the mouse.");
            nodevice.HorizontalContentAlignment = HorizontalAlignment.Center;
            nodevice.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// MWindow is set before PlaceControls so the naming pass can skip the window. Handlers are
        /// attached only after the layout is built. Values set in PlaceControls, such as a slider's
        /// Value rising to a Minimum of 1, therefore reach no handler, and the list items are added
        /// before SelectionChanged is attached. Several controls share one handler: Button_Click
        /// serves Write, Default, every mouse button, the profile buttons, PLink and PDelete.
        /// Profile6 gets no drop or double-click handler, matching its AllowDrop. Content is set
        /// last, after the tree is complete.
        /// </summary>
        public void InitializeComponent()
        {
            MWindow = this;
            PlaceControls();
            MWindow.Loaded += Window_Loaded;
            MWindow.Closing += MWindow_Closing;
            MWindow.IsVisibleChanged += MWindow_IsVisibleChanged;

            Write.Click += Button_Click;
            Write.IsEnabledChanged += Write_IsEnabledChanged;
            Default.Click += Button_Click;

            foreach (var applyLabel in new[] { PApply, PApplyL })
            {
                applyLabel.MouseEnter += PApply_MouseEnter;
                applyLabel.MouseLeave += PApply_MouseLeave;
                applyLabel.MouseLeftButtonDown += PApply_MouseLeftButtonDown;
                applyLabel.MouseLeftButtonUp += PApply_MouseLeftButtonUp;
            }

            foreach (var profile in new[] { Profile1, Profile2, Profile3, Profile4, Profile5 })
            {
                profile.Checked += ProfileRadio_Checked;
                profile.Unchecked += ProfileRadio_UnChecked;
                profile.Drop += ProfileRadio_Drop;
                profile.MouseDoubleClick += Profile1_MouseDoubleClick;
            }
            Profile6.Checked += ProfileRadio_Checked;
            Profile6.Unchecked += ProfileRadio_UnChecked;

            foreach (var tab in new[] { Buttons, Lighting, Performace, Calibration, Power })
            {
                tab.Checked += Tab_Checked;
                tab.Unchecked += Tab_UnChecked;
            }

            foreach (var mouseButton in new[]
            {
                TopSB1, TopSB2, TopSB3, TopSB4, TopSB5, TopSB6, TopSB7, TopSB8,
                TopB1, TopB2, TopB3, TopB4, TopB5, TopB6, TopB7, TopB8,
                SideSB1, SideSB2, SideSB3, SideSB4, SideSB5, SideSB6,
                SideB1, SideB2, SideB3, SideB4, SideB5, SideB6
            })
            {
                mouseButton.Click += Button_Click;
                mouseButton.MouseEnter += Button_MouseEnter;
                mouseButton.MouseLeave += Button_MouseLeave;
            }

            Button_Side.Checked += Button_Side_Checked;
            Button_Top.Checked += Button_Top_Checked;

            DPI2BG.MouseMove += DPI2BG_MouseMove;
            DPI2BG.MouseLeftButtonDown += Image_MouseLeftButtonDown;
            DPI2BG.MouseLeave += Image_MouseLeave;
            DPI2BG.MouseLeftButtonUp += Image_MouseLeftButtonUp;
            DPI2Slider.MouseEnter += Image_MouseEnter;
            DPI2Slider.MouseLeave += Image_MouseLeave;
            DPI2Slider.MouseLeftButtonDown += Image_MouseLeftButtonDown;
            DPI2Slider.MouseLeftButtonUp += Image_MouseLeftButtonUp;
            DPI2Slider.MouseMove += DPI2BG_MouseMove;

            DPI1BG.MouseMove += DPI1BG_MouseMove;
            DPI1BG.MouseLeftButtonDown += Image_MouseLeftButtonDown;
            DPI1BG.MouseLeave += Image_MouseLeave;
            DPI1BG.MouseLeftButtonUp += Image_MouseLeftButtonUp;
            DPI1Slider.MouseEnter += Image_MouseEnter;
            DPI1Slider.MouseLeave += Image_MouseLeave;
            DPI1Slider.MouseLeftButtonDown += Image_MouseLeftButtonDown;
            DPI1Slider.MouseLeftButtonUp += Image_MouseLeftButtonUp;
            DPI1Slider.MouseMove += DPI1BG_MouseMove;

            foreach (var dpiText in new[] { DPI2Text, DPI1Text, DPI1XT, DPI1YT, DPI2XT, DPI2YT })
            {
                dpiText.TextChanged += DPITEXT_TextChanged;
                dpiText.LostKeyboardFocus += DPITEXT_LostKeyboardFocus;
            }

            foreach (var slider in new[]
            {
                ASlider, AcSlider, DeSlider, BSlider, Pslider, WPslider,
                WiredLightper, WirelessLightper, ColorSlider, Liftslider
            })
            {
                slider.ValueChanged += Slider_ValueChanged;
            }

            DPI1XYBG.MouseMove += DPI1XYBG_MouseMove;
            DPI1XYBG.MouseLeftButtonDown += ImageXY_MouseLeftButtonDown;
            DPI1XYBG.MouseLeave += ImageXY_MouseLeave;
            DPI1XYBG.MouseLeftButtonUp += ImageXY_MouseLeftButtonUp;
            foreach (var xySlider in new[] { DPI1SliderX, DPI1SliderY })
            {
                xySlider.MouseEnter += ImageXY_MouseEnter;
                xySlider.MouseLeave += ImageXY_MouseLeave;
                xySlider.MouseLeftButtonDown += ImageXY_MouseLeftButtonDown;
                xySlider.MouseLeftButtonUp += ImageXY_MouseLeftButtonUp;
                xySlider.MouseMove += DPI1XYBG_MouseMove;
            }

            DPI2XYBG.MouseMove += DPI2XYBG_MouseMove;
            DPI2XYBG.MouseLeftButtonDown += ImageXY_MouseLeftButtonDown;
            DPI2XYBG.MouseLeave += ImageXY_MouseLeave;
            DPI2XYBG.MouseLeftButtonUp += ImageXY_MouseLeftButtonUp;
            foreach (var xySlider in new[] { DPI2SliderX, DPI2SliderY })
            {
                xySlider.MouseEnter += ImageXY_MouseEnter;
                xySlider.MouseLeave += ImageXY_MouseLeave;
                xySlider.MouseLeftButtonDown += ImageXY_MouseLeftButtonDown;
                xySlider.MouseLeftButtonUp += ImageXY_MouseLeftButtonUp;
                xySlider.MouseMove += DPI2XYBG_MouseMove;
            }

            DPI1ENXY.Checked += CheckBox_Checked;
            DPI1ENXY.Unchecked += CheckBox_UnChecked;
            DPI2ENXY.Unchecked += CheckBox_UnChecked;
            DPI2ENXY.Checked += CheckBox_Checked;

            foreach (var powerRadio in new[] { min1, min2, min3, min5, min10, minm, per10, per15, per20, per25, per30 })
            {
                powerRadio.Checked += PowerRadio_Checked;
            }

            ColorArea.MouseLeftButtonUp += ColorArea_MouseLeftButtonUp;
            ColorArea.MouseMove += ColorArea_MouseMove;

            RT.TextChanged += RGBColor_TextChanged;
            GT.TextChanged += RGBColor_TextChanged;
            BT.TextChanged += RGBColor_TextChanged;
            RGBT.TextChanged += RGBHexColor_TextChanged;

            foreach (var colorStep in new[] { RU, RD, GU, GD, BU, BD })
            {
                colorStep.Click += RGBColor_Click;
            }

            ColorSel.MouseLeftButtonUp += ColorSel_MouseLeftButtonUp;
            ColorSel.MouseMove += ColorSel_MouseMove;

            foreach (var radio in new[] { Color1C, Color2C, CLOGO, CROLL, CBUTTON, BMODE, BC, BB, BCO, RF, Random, MC, PS })
            {
                radio.Checked += RadioButton_Checked;
            }

            Cycling_ComBOX.SelectionChanged += Cycling_ComBOX_SelectionChanged;

            foreach (var cycleColor in new[]
            {
                Color1R, Color2R, Color3R, Color4R, Color5R, Color6R,
                Color7R, Color8R, Color9R, Color10R, Color11R, Color12R
            })
            {
                cycleColor.Checked += Color1R_Checked;
            }

            LEDDSYNC.Checked += LEDDSYNC_Checked;
            LEDDSYNC.Unchecked += LEDDSYNC_Unchecked;

            CalONCheck.Checked += CalONCheck_Checked;
            CalONCheck.Unchecked += CalONCheck_Unchecked;

            SURList.Items.Add(S6);
            SURList.Items.Add(S7);
            SURList.Items.Add(S1);
            SURList.Items.Add(S2);
            SURList.Items.Add(S3);
            SURList.Items.Add(S4);
            SURList.Items.Add(S5);
            SURList.SelectionChanged += SURList_SelectionChanged;

            foreach (var profileButton in new[] { P1, P2, P3, P4, P5, P6, PLink })
            {
                profileButton.Click += Button_Click;
            }
            PDelete.Click += Button_Click;

            Content = WindowsG;
        }
    }
}
