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

namespace SPATHA
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// These helper objects are created with each MainWindow instance and live as long as it
        /// does.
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

        internal MainWindow MWindow;
        /// <summary>
        /// The WpfControls alias picks the WPF types, because System.Windows.Forms is also imported
        /// and declares Button, Label, TextBox and similar names.
        /// </summary>
        internal WpfControls.Grid WindowsG = new WpfControls.Grid();
        internal WpfControls.Grid Main = new WpfControls.Grid();
        internal WpfControls.Button Write = new WpfControls.Button();
        internal WpfControls.Button Default = new WpfControls.Button();
        /// <summary>
        /// PApply and PApplyL share the same four mouse handlers.
        /// </summary>
        internal WpfControls.Label PApply = new WpfControls.Label();
        internal WpfControls.Label PTOM = new WpfControls.Label();
        /// <summary>
        /// Profiles 1 to 5 handle Checked, Unchecked, Drop and double-click. Profile6 gets only
        /// Checked and Unchecked, so it takes no drop and no double-click.
        /// Profile1_MouseDoubleClick is shared by all five.
        /// </summary>
        internal WpfControls.RadioButton Profile1 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile2 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile3 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile4 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile5 = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Profile6 = new WpfControls.RadioButton();
        internal WpfControls.Grid TabGrid = new WpfControls.Grid();
        /// <summary>
        /// Both Checked and Unchecked are handled for each tab, so switching tabs raises one of
        /// each.
        /// </summary>
        internal WpfControls.RadioButton Buttons = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Lighting = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Performace = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Calibration = new WpfControls.RadioButton();
        internal WpfControls.RadioButton Power = new WpfControls.RadioButton();
        internal WpfControls.Grid ButtonsGrid = new WpfControls.Grid();
        internal WpfControls.Grid ButtonsTop = new WpfControls.Grid();
        internal WpfControls.Image image1 = new WpfControls.Image();
        /// <summary>
        /// All 28 top and side mouse-button controls share Button_Click, Button_MouseEnter and
        /// Button_MouseLeave.
        /// </summary>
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
        /// <summary>
        /// DPI2BG and DPI2Slider share DPI2BG_MouseMove and the same press and release handlers, so
        /// a drag keeps going whether the pointer is over the track or the thumb. Only the thumb
        /// handles MouseEnter. The DPI1 pair is wired the same way.
        /// </summary>
        internal WpfControls.Grid D2XYD = new WpfControls.Grid();
        internal WpfControls.Image DPI2BG = new WpfControls.Image();
        internal WpfControls.Image DPI2Slider = new WpfControls.Image();
        /// <summary>
        /// The six DPI text boxes share DPITEXT_TextChanged and DPITEXT_LostKeyboardFocus. Both
        /// fire for typing and for losing focus.
        /// </summary>
        internal WpfControls.TextBox DPI2Text = new WpfControls.TextBox();
        internal WpfControls.Grid D1XYD = new WpfControls.Grid();
        internal WpfControls.Image DPI1BG = new WpfControls.Image();
        internal WpfControls.Image DPI1Slider = new WpfControls.Image();
        internal WpfControls.TextBox DPI1Text = new WpfControls.TextBox();
        internal WpfControls.Image image6 = new WpfControls.Image();
        /// <summary>
        /// These six sliders share Slider_ValueChanged with WiredLightper, WirelessLightper,
        /// ColorSlider and Liftslider, ten in all.
        /// </summary>
        internal WpfControls.Slider ASlider = new WpfControls.Slider();
        internal QuadraticBezierSegment DeA = new QuadraticBezierSegment();
        internal QuadraticBezierSegment ACA = new QuadraticBezierSegment();
        internal WpfControls.Slider AcSlider = new WpfControls.Slider();
        internal WpfControls.Slider DeSlider = new WpfControls.Slider();
        internal WpfControls.Slider BSlider = new WpfControls.Slider();
        internal WpfControls.Slider Pslider = new WpfControls.Slider();
        internal WpfControls.Slider WPslider = new WpfControls.Slider();
        /// <summary>
        /// DPI1XYBG, DPI1SliderX and DPI1SliderY all send MouseMove to DPI1XYBG_MouseMove, so
        /// either X or Y thumb drives the same move logic. The DPI2 group mirrors this with
        /// DPI2XYBG_MouseMove.
        /// </summary>
        internal WpfControls.Grid D1XYE = new WpfControls.Grid();
        internal WpfControls.Image DPI1XYBG = new WpfControls.Image();
        internal WpfControls.Image D1X = new WpfControls.Image();
        internal WpfControls.Image D1Y = new WpfControls.Image();
        /// <summary>
        /// Arc and RegularPolygon come from Microsoft.Expression.Shapes.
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
        /// DPI1ENXY and DPI2ENXY share ChechBox_Checked and ChechBox_UnChecked.
        /// </summary>
        internal WpfControls.CheckBox DPI1ENXY = new WpfControls.CheckBox();
        internal WpfControls.CheckBox DPI2ENXY = new WpfControls.CheckBox();
        internal WpfControls.Label DPIV_Copy2 = new WpfControls.Label();
        internal WpfControls.Label DPIV_Copy1 = new WpfControls.Label();
        internal WpfControls.Grid PowerGrid = new WpfControls.Grid();
        internal WpfControls.Label batteryImg = new WpfControls.Label();
        /// <summary>
        /// All eleven timeout and percentage radios share PowerRadio_Checked. Only Checked is
        /// handled, so clearing one radio raises nothing by itself.
        /// </summary>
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
        /// <summary>
        /// RT, GT and BT share RGBColor_TextChanged. RGBT has its own RGBHexColor_TextChanged.
        /// </summary>
        internal WpfControls.TextBox RT = new WpfControls.TextBox();
        internal WpfControls.TextBox GT = new WpfControls.TextBox();
        internal WpfControls.TextBox BT = new WpfControls.TextBox();
        internal WpfControls.TextBox RGBT = new WpfControls.TextBox();
        /// <summary>
        /// The six step buttons share RGBColor_Click.
        /// </summary>
        internal WpfControls.Button RU = new WpfControls.Button();
        internal WpfControls.Button RD = new WpfControls.Button();
        internal WpfControls.Button GU = new WpfControls.Button();
        internal WpfControls.Button GD = new WpfControls.Button();
        internal WpfControls.Button BU = new WpfControls.Button();
        internal WpfControls.Button BD = new WpfControls.Button();
        internal RegularPolygon ColorSel = new RegularPolygon();
        /// <summary>
        /// The full name selects the WPF Ellipse shape.
        /// </summary>
        internal System.Windows.Shapes.Ellipse Circle1 = new System.Windows.Shapes.Ellipse();
        internal WpfControls.Label Circle = new WpfControls.Label();
        /// <summary>
        /// Color1C and Color2C share RadioButton_Checked with the LED-area, mode, MC and PS radios,
        /// thirteen in all.
        /// </summary>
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
        /// <summary>
        /// Inside this class the name Random refers to this RadioButton, not System.Random. Code
        /// here that wants the random-number type must qualify it.
        /// </summary>
        internal WpfControls.RadioButton Random = new WpfControls.RadioButton();
        internal WpfControls.Grid Cycling_Grid = new WpfControls.Grid();
        internal WpfControls.ComboBox Cycling_ComBOX = new WpfControls.ComboBox();
        /// <summary>
        /// All twelve cycle-colour radios send Checked to Color1R_Checked.
        /// </summary>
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
        /// These items are added to SURList in the order S6, S7, S1, S2, S3, S4, S5, not by the
        /// number in their names. Anything that reads the list by position sees S6 at index 0, S7
        /// at 1, S1 at 2 and S5 at 6. Changing the Add order changes what each index means.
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
        internal WpfControls.Grid defaultmask = new WpfControls.Grid();
        internal WpfControls.Grid maskG = new WpfControls.Grid();
        internal WpfControls.TextBlock MaskUIText = new WpfControls.TextBlock();
        internal WpfControls.Grid Lightmask = new WpfControls.Grid();
        internal WpfControls.Image shut = new WpfControls.Image();
        internal WpfControls.Label PApplyL = new WpfControls.Label();
        /// <summary>
        /// P1 to P6 and PLink share Button_Click with Write, Default and every mouse-button
        /// control.
        /// </summary>
        internal WpfControls.Button P1 = new WpfControls.Button();
        internal WpfControls.Button P2 = new WpfControls.Button();
        internal WpfControls.Button P3 = new WpfControls.Button();
        internal WpfControls.Button P4 = new WpfControls.Button();
        internal WpfControls.Button P5 = new WpfControls.Button();
        internal WpfControls.Button P6 = new WpfControls.Button();
        internal WpfControls.Button PLink = new WpfControls.Button();
        internal WpfControls.Grid LoadBar = new WpfControls.Grid();
        internal WpfControls.Label LoadImg = new WpfControls.Label();
        internal WpfControls.Label Loadper = new WpfControls.Label();
        internal WpfControls.Label nodevice = new WpfControls.Label();

        /// <summary>
        /// Builds the event wiring for controls that the fields above already created. MWindow is
        /// null until this runs. Content is set last, so the window shows WindowsG only after every
        /// handler is attached. Many handlers are shared across several controls, so each shared
        /// handler has to work out which control raised it from its sender.
        /// </summary>
        public void InitializeComponent()
        {
            MWindow = this;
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

            DPI1ENXY.Checked += ChechBox_Checked;
            DPI1ENXY.Unchecked += ChechBox_UnChecked;
            DPI2ENXY.Unchecked += ChechBox_UnChecked;
            DPI2ENXY.Checked += ChechBox_Checked;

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

            Content = WindowsG;
        }
    }
}
