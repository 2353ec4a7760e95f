/*
 * Radio-button Checked events on the main window go through one handler that branches on the
 * sender's Name. The three zone buttons load a zone's mode, brightness and colours from the
 * in-memory profile bytes into the controls. The mode buttons stop the preview timers, write a
 * mode code into the selected zone's mode byte (or into all three when LEDDSYNC is checked) and
 * show the matching panel. The colour and surface buttons fill the RGB boxes or the surface list,
 * and the manual option can send feature reports to the device. Each profile is a 256-byte block
 * of EEPROM.EEPROMAddress.ProfileData indexed by NowProfile, with zone blocks at offsets 17, 55
 * and 93.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Security;
using System.ServiceProcess;
using Microsoft.Win32;
using SPATHAHID;
using System.Resources;
using System.Windows.Threading;
using System.Management;
using System.Windows.Interop;
using Macro;

namespace SPATHA
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Dispatches on the sender's Name through one if/else chain, so at most one branch runs
        /// per event, and a name that matches none does nothing. Each zone block has the same
        /// layout: the byte at base is the mode code, base+1 packs two brightness digits, and the
        /// colours follow as RGB triplets from base+2, twelve of them ending at base+37. Setting
        /// IsChecked on another radio button inside a branch raises that button's Checked event
        /// synchronously, so any handler for it runs before the current branch resumes.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Any SystemException raised in here is swallowed by the catch at the end. That covers
            // a sender that is not a RadioButton, an index past the end of ProfileData and a
            // failed Convert call. Controls already updated before the throw keep their new state,
            // and nothing is rolled back.
            try
            {
                // This is a direct cast rather than "as", so a sender of another type throws
                // InvalidCastException. The outer catch absorbs that exception and no branch runs.
                RadioButton R = (RadioButton)sender;
                // Logo zone: its block starts at offset 93 of the current profile. For NowProfile
                // 2 the mode byte is ProfileData[512 + 93], which is ProfileData[605].
                if (R.Name == "CLOGO")
                {
                    // The zone's mode byte decides which mode radio button gets selected. The
                    // switch maps 10, 11, 1, 12 and 6 to specific buttons. Every other value,
                    // including 5 and 14, which the BC branch writes and tests, goes to BC.
                    byte mode = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93];
                    switch (mode)
                    {
                        // Mode 10 is the code the BB branch writes.
                        case 10:
                            // Unchecking first makes the next line raise Checked even when BB was
                            // already selected, so BB's branch runs again for the newly shown
                            // zone.
                            BB.IsChecked = false;
                            BB.IsChecked = true;
                            // LEDData is filled from the zone's colour bytes starting at base+2
                            // (95 = 93 + 2), one byte per element, so the array's length sets how
                            // many bytes are read. Index 95 + i stays inside this profile's block
                            // only while LEDData.Length is at most 161 (95 + 161 = 256).
                            for (int i = 0; i < LEDData.Length; i++)
                            {
                                LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                            }
                            break;
                        // Mode 11 is the code the BMODE branch writes. Its preview colour comes
                        // from the battery level, so no swatch is painted from stored bytes here.
                        case 11:
                            // Same uncheck-then-check pattern, so BMODE's branch runs even if it
                            // was already selected.
                            BMODE.IsChecked = false;
                            BMODE.IsChecked = true;
                            break;
                        // Mode 1 is the code BCO writes. TopColor shows colour one, bytes base+2
                        // to base+4 (95, 96 and 97 within the profile).
                        case 1:
                            BCO.IsChecked = false;
                            BCO.IsChecked = true;
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                            break;
                        // The default label sits before cases 12 and 6. C# matches case labels by
                        // value wherever they sit, so only values listed nowhere land here.
                        default:
                            // BC is selected for unlisted codes, so its branch runs and rewrites
                            // this zone's mode byte as 5.
                            BC.IsChecked = false;
                            BC.IsChecked = true;
                            // BC's cycling preview reads the zone's colours, so LEDData is
                            // refreshed from the logo block as in case 10.
                            for (int i = 0; i < LEDData.Length; i++)
                            {
                                LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                            }
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                            break;
                        // Mode 12 is the code RF writes. Like static mode, it paints colour one on
                        // the preview swatch.
                        case 12:
                            RF.IsChecked = false;
                            RF.IsChecked = true;
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                            break;
                        // Mode 6 is the code the Random branch writes. The swatch still gets
                        // colour one from the stored bytes.
                        case 6:
                            Random.IsChecked = false;
                            Random.IsChecked = true;
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                            break;
                    }
                    // Byte base+1 holds two brightness levels in one byte. The high hex digit is
                    // the wireless level and the low digit is the wired level.
                    byte light = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 94];
                    // Formatting as two hex digits and taking one character extracts a nibble. For
                    // light = 0x5A the wired digit A (10) gives (10 + 0.5) / 3.5 = 3. The wireless
                    // digit 5 gives 5.5 / 3.5 = 1.57, truncated to 1. Digits 0 to 15 therefore map
                    // to slider values 0 to 4.
                    WiredLightper.Value = (int)((Convert.ToInt32(string.Format("{0:X2}", light).Substring(1, 1), 16) + 0.5) / 3.5);
                    // Substring(0, 1) takes the high digit. X2 always pads to two characters, so a
                    // byte below 16 such as 0x07 formats as "07" and gives a wireless value of (0
                    // + 0.5) / 3.5, truncated to 0.
                    WirelessLightper.Value = (int)((Convert.ToInt32(string.Format("{0:X2}", light).Substring(0, 1), 16) + 0.5) / 3.5);
                    // If Color1C was not already checked, this raises its Checked event. Its
                    // branch below then loads RT, GT and BT from colour one of the checked zone,
                    // and the lines that follow set the same boxes again.
                    Color1C.IsChecked = true;
                    // Color1C shows colour one (base+2 to base+4) as its background, and Color2C
                    // shows colour two (base+5 to base+7).
                    Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                    Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]));

                    // RGBColor_TextChanged is detached while the three boxes are filled, so the
                    // programmatic text changes do not run it. It is reattached right after.
                    // Removing a handler that is not attached is a no-op, so this works whatever
                    // the current subscription state is.
                    RT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // Each colour byte is written as decimal text from 0 to 255, which
                    // Convert.ToByte can read back.
                    RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2].ToString();
                    GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3].ToString();
                    BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4].ToString();
                    // The handler is reattached only after all three boxes hold the new colour.
                    // From here on, edits by the user run it again.
                    RT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // RGBT shows the same colour as six hex digits built from the boxes just
                    // filled; for example, 255, 110 and 0 give "FF6E00". Each box holds a byte's
                    // ToString, so the conversions cannot fail here.
                    RGBT.Text = string.Format("{0:X2}", Convert.ToByte(RT.Text)) + string.Format("{0:X2}", Convert.ToByte(GT.Text)) + string.Format("{0:X2}", Convert.ToByte(BT.Text));

                    // Only the logo zone's settings panel stays visible, and the side and wheel
                    // panels are hidden.
                    SideC.Visibility = Visibility.Hidden;
                    LOGOC.Visibility = Visibility.Visible;
                    WHEELC.Visibility = Visibility.Hidden;
                }
                else if (R.Name == "CROLL")
                {
                    // Wheel zone block at offset 55: the mode is at 55, brightness at 56, and
                    // colours from 57 to 92.
                    byte mode = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55];
                    switch (mode)
                    {
                        // The wheel's mode switch uses the same code-to-button mapping as the logo
                        // switch.
                        case 10:
                            // Uncheck-then-check makes BB's branch run for the wheel even if BB
                            // was already selected.
                            BB.IsChecked = false;
                            BB.IsChecked = true;
                            for (int i = 0; i < LEDData.Length; i++)
                            {
                                // LEDData is copied from 57 (= 55 + 2) onward, one byte per
                                // element.
                                LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                            }
                            // In the wheel's breathing case, WheelColor also shows colour one (57
                            // to 59).
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                            break;
                        // Battery mode: the preview is left to the BMODE branch, which picks a
                        // colour from BatteryLevel.
                        case 11:
                            BMODE.IsChecked = false;
                            BMODE.IsChecked = true;
                            break;
                        // Static colour: WheelColor gets colour one, and BCO's branch writes mode
                        // 1 again.
                        case 1:
                            BCO.IsChecked = false;
                            BCO.IsChecked = true;
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                            break;
                        // As in the logo switch, unlisted codes, including 5 and 14, select BC.
                        default:
                            BC.IsChecked = false;
                            BC.IsChecked = true;
                            for (int i = 0; i < LEDData.Length; i++)
                            {
                                LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                            }
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                            break;
                        // RF shows colour one on the wheel swatch.
                        case 12:
                            RF.IsChecked = false;
                            RF.IsChecked = true;
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                            break;
                        // Random shows colour one on the wheel swatch.
                        case 6:
                            Random.IsChecked = false;
                            Random.IsChecked = true;
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                            break;

                    }
                    // Same nibble decoding as the logo zone, read from the wheel's brightness byte
                    // at offset 56.
                    byte light = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 56];
                    WiredLightper.Value = (int)((Convert.ToInt32(string.Format("{0:X2}", light).Substring(1, 1), 16) + 0.5) / 3.5);
                    WirelessLightper.Value = (int)((Convert.ToInt32(string.Format("{0:X2}", light).Substring(0, 1), 16) + 0.5) / 3.5);
                    // Selecting Color1C can re-enter this handler, where CROLL is now checked, so
                    // the Color1C branch reads the wheel's colour one.
                    Color1C.IsChecked = true;
                    // Color1C and Color2C show wheel colours one (57 to 59) and two (60 to 62).
                    Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                    Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7]));

                    // The detach, fill and reattach sequence keeps RGBColor_TextChanged from
                    // running for these assignments.
                    RT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2].ToString();
                    GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3].ToString();
                    BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4].ToString();
                    RT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // RGBT is rebuilt from the three boxes as six hex digits, as in the logo
                    // branch.
                    RGBT.Text = string.Format("{0:X2}", Convert.ToByte(RT.Text)) + string.Format("{0:X2}", Convert.ToByte(GT.Text)) + string.Format("{0:X2}", Convert.ToByte(BT.Text));

                    // Only the wheel panel stays visible.
                    SideC.Visibility = Visibility.Hidden;
                    LOGOC.Visibility = Visibility.Hidden;
                    WHEELC.Visibility = Visibility.Visible;
                }
                else if (R.Name == "CBUTTON")
                {
                    // Side-button zone block at offset 17: the mode is at 17 and brightness at 18.
                    // Colours run from 19 to 54, which ends just before the wheel block at 55.
                    byte mode = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17];
                    switch (mode)
                    {
                        // Breathing for the side zone: BB is reselected and LEDData is refreshed
                        // from offset 19.
                        case 10:
                            // Uncheck-then-check makes BB's branch run for the side zone even if
                            // BB was already selected.
                            BB.IsChecked = false;
                            BB.IsChecked = true;
                            for (int i = 0; i < LEDData.Length; i++)
                            {
                                // LEDData is copied from 19 (= 17 + 2) onward. Its elements reach
                                // past 54 into the wheel block once LEDData.Length exceeds 36.
                                LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                            }
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                            break;
                        case 11:
                            BMODE.IsChecked = false;
                            BMODE.IsChecked = true;
                            break;
                        // Static colour: SideColor shows colour one from 19 to 21.
                        case 1:
                            BCO.IsChecked = false;
                            BCO.IsChecked = true;
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                            break;
                        // Codes not listed, including 5 and 14, select BC as in the other zones.
                        default:
                            BC.IsChecked = false;
                            BC.IsChecked = true;
                            for (int i = 0; i < LEDData.Length; i++)
                            {
                                LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                            }
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                            break;
                        case 12:
                            RF.IsChecked = false;
                            RF.IsChecked = true;
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                            break;
                        case 6:
                            Random.IsChecked = false;
                            Random.IsChecked = true;
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                            break;
                    }
                    // Same nibble decoding from the side zone's brightness byte at offset 18. For
                    // example, 0x3F gives a wired value of 15.5 / 3.5, truncated to 4, and a
                    // wireless value of 3.5 / 3.5 = 1.
                    byte light = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 18];
                    WiredLightper.Value = (int)((Convert.ToInt32(string.Format("{0:X2}", light).Substring(1, 1), 16) + 0.5) / 3.5);
                    WirelessLightper.Value = (int)((Convert.ToInt32(string.Format("{0:X2}", light).Substring(0, 1), 16) + 0.5) / 3.5);
                    // If Color1C was not already selected, its branch runs with CBUTTON checked
                    // and loads colour one from 19 to 21.
                    Color1C.IsChecked = true;
                    Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                    // Color2C shows side colour two from 22 to 24.
                    Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7]));
                    // Detach, fill and reattach again, so only the final RGBT line reflects the
                    // new colour.
                    RT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2].ToString();
                    GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3].ToString();
                    BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4].ToString();
                    RT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // RGBT is rebuilt as six hex digits from the boxes.
                    RGBT.Text = string.Format("{0:X2}", Convert.ToByte(RT.Text)) + string.Format("{0:X2}", Convert.ToByte(GT.Text)) + string.Format("{0:X2}", Convert.ToByte(BT.Text));

                    // Only the side panel stays visible.
                    SideC.Visibility = Visibility.Visible;
                    LOGOC.Visibility = Visibility.Hidden;
                    WHEELC.Visibility = Visibility.Hidden;

                }
                else if (R.Name == "BB")
                {
                    // Each mode branch stops all three preview timers first. Only the timer
                    // started later in that branch, if any, is left running.
                    Breathy.Stop();
                    cycling.Stop();
                    random.Stop();
                    // LEDDSYNC takes priority over the zone buttons: when it is checked, the mode
                    // goes to all three zones. Otherwise only the first checked zone, in the order
                    // logo, wheel, button, is changed. If none is checked, no byte is written, but
                    // the panels below still switch.
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        // Mode code 10 is the value the zone switches above map back to BB.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 10;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                        }

                        // Each of the three loops overwrites the whole of LEDData. After them it
                        // holds the button zone's bytes from offset 19, not the logo's.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 10;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                        }

                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 10;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                        }
                        // In sync mode the colour selectors show the logo zone's colours one and
                        // two.
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]));
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // Logo only: the swatch, the mode byte, LEDData and both selectors all
                        // come from the block at 93.
                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 10;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                        }
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]));
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        // Wheel only: the same steps read the block at 55, so LEDData starts at 57
                        // and the selectors show 57 to 59 and 60 to 62.
                        WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 10;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                        }
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7]));
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        // Button only: here the mode byte is written before painting. The paint
                        // reads only the colour bytes, so the order makes no difference.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 10;
                        SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                        }
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7]));
                    }
                    // Only the breathing timer is restarted, and cycling and random stay stopped
                    // from the top of the branch.
                    Breathy.Start();
                    // Breathing uses two colours, so both colour selectors and their labels _1 and
                    // _2 are shown along with Color_Grid. The cycling and battery panels are
                    // hidden.
                    Color1C.Visibility = Visibility.Visible;
                    _1.Visibility = Visibility.Visible;
                    Color2C.Visibility = Visibility.Visible;
                    _2.Visibility = Visibility.Visible;
                    Color_Grid.Visibility = Visibility.Visible;
                    Cycling_Grid.Visibility = Visibility.Hidden;
                    BatteryMode.Visibility = Visibility.Hidden;
                    // Write is enabled because the in-memory profile bytes have changed.
                    Write.IsEnabled = true;
                }
                else if (R.Name == "BMODE")
                {
                    // Battery mode stops every preview timer and starts none.
                    Breathy.Stop();
                    cycling.Stop();
                    random.Stop();
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        // The battery level picks the preview colour: 40 and above is green, 15 to
                        // 39 is orange (255, 110, 0), and 0 to 14 is red. For example, 25 gives
                        // orange. A level that matches none of these ranges, such as a negative
                        // one, leaves the swatch's previous brush in place.
                        if (BatteryLevel >= 40)
                        {
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 255, 0));
                        }
                        else if (BatteryLevel > 14 && BatteryLevel <= 39)
                        {
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 110, 0));
                        }
                        else if (BatteryLevel >= 0 && BatteryLevel <= 14)
                        {
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                        }
                        // In sync mode only TopColor is repainted, but all three zone mode bytes
                        // get 11.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 11;
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 11;
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 11;
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // Logo only: the same thresholds paint TopColor, and only byte 93 gets 11.
                        if (BatteryLevel >= 40)
                        {
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 255, 0));
                        }
                        else if (BatteryLevel > 14 && BatteryLevel <= 39)
                        {
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 110, 0));
                        }
                        else if (BatteryLevel >= 0 && BatteryLevel <= 14)
                        {
                            TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                        }
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 11;
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        // Wheel only: the thresholds paint WheelColor, and byte 55 gets 11.
                        if (BatteryLevel >= 40)
                        {
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 255, 0));
                        }
                        else if (BatteryLevel > 14 && BatteryLevel <= 39)
                        {
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 110, 0));
                        }
                        else if (BatteryLevel >= 0 && BatteryLevel <= 14)
                        {
                            WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                        }
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 11;
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        // Button only: the thresholds paint SideColor, and byte 17 gets 11.
                        if (BatteryLevel >= 40)
                        {
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 255, 0));
                        }
                        else if (BatteryLevel > 14 && BatteryLevel <= 39)
                        {
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 110, 0));
                        }
                        else if (BatteryLevel >= 0 && BatteryLevel <= 14)
                        {
                            SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 0, 0));
                        }
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 11;
                    }
                    // Color1C stays selected, but battery mode has no stored colour to edit. Both
                    // selectors, their labels and both colour grids are hidden, and the
                    // BatteryMode panel is shown.
                    Color1C.IsChecked = true;
                    Color1C.Visibility = Visibility.Hidden;
                    _1.Visibility = Visibility.Hidden;
                    Color2C.Visibility = Visibility.Hidden;
                    _2.Visibility = Visibility.Hidden;
                    Color_Grid.Visibility = Visibility.Hidden;
                    Cycling_Grid.Visibility = Visibility.Hidden;
                    BatteryMode.Visibility = Visibility.Visible;
                    Write.IsEnabled = true;
                }
                else if (R.Name == "BCO")
                {
                    // Static colour stops all preview timers and starts none.
                    Breathy.Stop();
                    cycling.Stop();
                    random.Stop();
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        // Mode code 1 is the value the zone switches map back to BCO. In sync mode
                        // all three zones get it, but only TopColor is repainted.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 1;
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 1;
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 1;
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // Each single-zone case repaints that zone's own swatch from its colour
                        // one and writes 1 to that zone's mode byte only.
                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 1;
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 1;
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 1;
                    }
                    // Static colour edits only colour one, so Color1C is selected while both
                    // selectors are hidden and Color_Grid is shown.
                    Color1C.IsChecked = true;
                    Color1C.Visibility = Visibility.Hidden;
                    _1.Visibility = Visibility.Hidden;
                    Color2C.Visibility = Visibility.Hidden;
                    _2.Visibility = Visibility.Hidden;
                    Color_Grid.Visibility = Visibility.Visible;
                    Cycling_Grid.Visibility = Visibility.Hidden;
                    BatteryMode.Visibility = Visibility.Hidden;
                    Write.IsEnabled = true;
                }
                else if (R.Name == "BC")
                {
                    // The cycling timer is started right after the three stops, so it runs from a
                    // fresh start even if it was already running.
                    Breathy.Stop();
                    cycling.Stop();
                    random.Stop();
                    cycling.Start();
                    // Both colour selectors are shown, Cycling_Grid replaces Color_Grid, and the
                    // battery panel is hidden.
                    Color1C.Visibility = Visibility.Visible;
                    _1.Visibility = Visibility.Visible;
                    Color2C.Visibility = Visibility.Visible;
                    _2.Visibility = Visibility.Visible;
                    Color_Grid.Visibility = Visibility.Hidden;
                    Cycling_Grid.Visibility = Visibility.Visible;
                    BatteryMode.Visibility = Visibility.Hidden;
                    // SelectedIndex is cleared to -1 before a branch below may set it to 4.
                    // Choosing 4 then always counts as a change and raises SelectionChanged.
                    Cycling_ComBOX.SelectedIndex = -1;
                    Write.IsEnabled = true;
                    // The same zone priority as the other mode branches applies: sync first, then
                    // logo, wheel and button.
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        // Mode 14 is tested before the byte is overwritten with 5. If the test
                        // came after the write, the combo box would never be set to 4.
                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] == 14)
                        {
                            Cycling_ComBOX.SelectedIndex = 4;
                        }
                        // Mode 5 is written to all three zones, but LEDData and the swatches come
                        // from the logo block only.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 5;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                        }
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 5;

                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 5;
                        // Twelve colour swatches: swatch k reads the triplet at base + 2 + 3(k −
                        // 1). Color1R uses 95 to 97, and Color12R uses 128 to 130 of the logo
                        // block, which is the last byte a zone's colour list reaches.
                        Color1R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        Color2R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]));
                        Color3R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 10]));
                        Color4R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 13]));
                        Color5R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 16]));
                        Color6R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 19]));
                        Color7R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 22]));
                        Color8R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 25]));
                        Color9R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 28]));
                        Color10R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 31]));
                        Color11R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 34]));
                        Color12R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 37]));

                        // CC1 to CC12 receive the same twelve colours as opaque Color values
                        // (alpha 0xFF), set separately from the swatch brushes.
                        CC1.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]);
                        CC2.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]);
                        CC3.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 10]);
                        CC4.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 13]);
                        CC5.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 16]);
                        CC6.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 19]);
                        CC7.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 22]);
                        CC8.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 25]);
                        CC9.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 28]);
                        CC10.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 31]);
                        CC11.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 34]);
                        CC12.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 37]);
                        // Toggling Color1R off and on raises its Checked event even if it was
                        // already checked, so colour one becomes the selected entry again.
                        Color1R.IsChecked = false;
                        Color1R.IsChecked = true;

                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // A logo mode of 14 while sync is off triggers a temporary sync.
                        // LEDDSYNC's handlers are detached and LEDDSYNC is set true. The combo box
                        // then goes to index 4, and the wheel and button zones get mode 5. Finally
                        // LEDDSYNC is cleared and the handlers restored.
                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] == 14)
                        {
                            // Detaching first keeps the two IsChecked changes below from running
                            // LEDDSYNC_Checked and LEDDSYNC_Unchecked.
                            LEDDSYNC.Checked -= new System.Windows.RoutedEventHandler(LEDDSYNC_Checked);
                            LEDDSYNC.Unchecked -= new System.Windows.RoutedEventHandler(LEDDSYNC_Unchecked);
                            LEDDSYNC.IsChecked = true;
                            // While LEDDSYNC reads as checked, any code run by the combo box's
                            // selection change and reading LEDDSYNC sees sync mode on.
                            Cycling_ComBOX.SelectedIndex = 4;
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 5;

                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 5;
                            // LEDDSYNC returns to false before the handlers are reattached. They
                            // never observe this toggle, and the checkbox ends where it started.
                            LEDDSYNC.IsChecked = false;
                            LEDDSYNC.Checked += new System.Windows.RoutedEventHandler(LEDDSYNC_Checked);
                            LEDDSYNC.Unchecked += new System.Windows.RoutedEventHandler(LEDDSYNC_Unchecked);
                        }
                        // The logo mode byte is written only after the 14 test above, so that test
                        // reads the previous mode.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 5;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                        }
                        // The swatches and CC values use the same twelve-triplet layout as the
                        // sync branch, read from the logo block at 93.
                        Color1R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        Color2R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]));
                        Color3R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 10]));
                        Color4R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 13]));
                        Color5R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 16]));
                        Color6R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 19]));
                        Color7R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 22]));
                        Color8R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 25]));
                        Color9R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 28]));
                        Color10R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 31]));
                        Color11R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 34]));
                        Color12R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 37]));

                        CC1.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]);
                        CC2.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7]);
                        CC3.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 10]);
                        CC4.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 13]);
                        CC5.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 16]);
                        CC6.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 19]);
                        CC7.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 22]);
                        CC8.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 25]);
                        CC9.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 28]);
                        CC10.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 31]);
                        CC11.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 34]);
                        CC12.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 37]);
                        // Color1R is reselected so that colour one is the active entry.
                        Color1R.IsChecked = false;
                        Color1R.IsChecked = true;
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        // This is the wheel version of the mode 14 check. It forces the logo and
                        // button zones to mode 5 while sync is temporarily on.
                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] == 14)
                        {
                            LEDDSYNC.Checked -= new System.Windows.RoutedEventHandler(LEDDSYNC_Checked);
                            LEDDSYNC.Unchecked -= new System.Windows.RoutedEventHandler(LEDDSYNC_Unchecked);
                            LEDDSYNC.IsChecked = true;
                            Cycling_ComBOX.SelectedIndex = 4;
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 5;

                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 5;
                            LEDDSYNC.IsChecked = false;
                            LEDDSYNC.Checked += new System.Windows.RoutedEventHandler(LEDDSYNC_Checked);
                            LEDDSYNC.Unchecked += new System.Windows.RoutedEventHandler(LEDDSYNC_Unchecked);
                        }
                        // The wheel mode byte becomes 5 after the test, and LEDData reloads from
                        // 57.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 5;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                        }
                        // The swatches read the wheel block: Color1R uses 57 to 59 and Color12R
                        // uses 90 to 92, the byte just before the wheel's brightness neighbour at
                        // 93.
                        Color1R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                        Color2R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7]));
                        Color3R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 10]));
                        Color4R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 13]));
                        Color5R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 16]));
                        Color6R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 19]));
                        Color7R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 22]));
                        Color8R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 25]));
                        Color9R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 28]));
                        Color10R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 31]));
                        Color11R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 34]));
                        Color12R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 37]));

                        // CC1 to CC12 take the wheel's twelve colours with full alpha.
                        CC1.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]);
                        CC2.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7]);
                        CC3.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 10]);
                        CC4.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 13]);
                        CC5.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 16]);
                        CC6.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 19]);
                        CC7.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 22]);
                        CC8.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 25]);
                        CC9.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 28]);
                        CC10.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 31]);
                        CC11.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 34]);
                        CC12.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 37]);
                        // Color1R is reselected to make colour one active.
                        Color1R.IsChecked = false;
                        Color1R.IsChecked = true;
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        // This is the button-zone version of the mode 14 check. Here the zones
                        // forced to 5 are the wheel and the logo.
                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] == 14)
                        {
                            LEDDSYNC.Checked -= new System.Windows.RoutedEventHandler(LEDDSYNC_Checked);
                            LEDDSYNC.Unchecked -= new System.Windows.RoutedEventHandler(LEDDSYNC_Unchecked);
                            LEDDSYNC.IsChecked = true;
                            Cycling_ComBOX.SelectedIndex = 4;
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 5;
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 5;

                            LEDDSYNC.IsChecked = false;
                            LEDDSYNC.Checked += new System.Windows.RoutedEventHandler(LEDDSYNC_Checked);
                            LEDDSYNC.Unchecked += new System.Windows.RoutedEventHandler(LEDDSYNC_Unchecked);
                        }

                        // The button mode byte becomes 5, and LEDData reloads from 19.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 5;
                        for (int i = 0; i < LEDData.Length; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                        }
                        // The swatches read the button block: Color1R uses 19 to 21 and Color12R
                        // uses 52 to 54.
                        Color1R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                        Color2R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7]));
                        Color3R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 10]));
                        Color4R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 13]));
                        Color5R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 16]));
                        Color6R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 19]));
                        Color7R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 22]));
                        Color8R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 25]));
                        Color9R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 28]));
                        Color10R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 31]));
                        Color11R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 34]));
                        Color12R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 37]));

                        // CC1 to CC12 take the button zone's twelve colours with full alpha.
                        CC1.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]);
                        CC2.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7]);
                        CC3.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 10]);
                        CC4.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 13]);
                        CC5.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 16]);
                        CC6.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 19]);
                        CC7.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 22]);
                        CC8.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 25]);
                        CC9.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 28]);
                        CC10.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 31]);
                        CC11.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 34]);
                        CC12.Color = System.Windows.Media.Color.FromArgb(0xFF, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 37]);
                        // Color1R is reselected to make colour one active.
                        Color1R.IsChecked = false;
                        Color1R.IsChecked = true;
                    }
                }
                else if (R.Name == "RF")
                {
                    // RF stops all preview timers and starts none.
                    Breathy.Stop();
                    cycling.Stop();
                    random.Stop();
                    if (LEDDSYNC.IsChecked.Value)
                    {

                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        // Mode 12 is the value the zone switches map back to RF. In sync mode all
                        // three zones get it, but only TopColor is repainted.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 12;


                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 12;


                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 12;
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // Each single-zone case repaints that zone's swatch from colour one and
                        // writes 12 to that zone's mode byte only.
                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 12;
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 12;
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4]));
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 12;
                    }
                    // Like static colour, this mode edits only colour one. Color1C is selected and
                    // both selectors are hidden, leaving Color_Grid as the only visible colour
                    // panel.
                    Color1C.IsChecked = true;
                    Color1C.Visibility = Visibility.Hidden;
                    _1.Visibility = Visibility.Hidden;
                    Color2C.Visibility = Visibility.Hidden;
                    _2.Visibility = Visibility.Hidden;
                    Write.IsEnabled = true;
                    Color_Grid.Visibility = Visibility.Visible;
                    Cycling_Grid.Visibility = Visibility.Hidden;
                    BatteryMode.Visibility = Visibility.Hidden;
                }
                else if (R.Name == "Random")
                {
                    // Random stops all three timers before starting its own below.
                    Breathy.Stop();
                    cycling.Stop();
                    random.Stop();
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        // Mode 6 is the value the zone switches map back to Random. No swatch is
                        // painted from stored bytes in any case here.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 6;
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 6;
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 6;
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93] = 6;
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55] = 6;
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17] = 6;
                    }
                    // Count is reset to 1, 0, 0 immediately before random starts, so each start
                    // begins from the same counter state.
                    Count[0] = 1;
                    Count[1] = 0;
                    Count[2] = 0;
                    random.Start();
                    // All three mode panels are hidden. This branch does not change the visibility
                    // of Color1C, Color2C or their labels.
                    Color_Grid.Visibility = Visibility.Hidden;
                    Cycling_Grid.Visibility = Visibility.Hidden;
                    BatteryMode.Visibility = Visibility.Hidden;
                    // Write is enabled because a mode byte may have changed.
                    Write.IsEnabled = true;
                }
                else if (R.Name == "Color1C")
                {
                    // The handler is detached so the three boxes can be filled without
                    // RGBColor_TextChanged running for each assignment.
                    RT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // In sync mode the boxes are written three times: logo, then wheel, then
                    // button. Only the last write stays, so they end with the button zone's colour
                    // one from 19 to 21.
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4].ToString();
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4].ToString();
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4].ToString();
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // Logo only: colour one from 95 to 97.
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4].ToString();
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        // Wheel only: colour one from 57 to 59.
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4].ToString();
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        // Button only: colour one from 19 to 21. If no zone or sync is checked,
                        // the boxes keep their old text.
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4].ToString();
                    }
                    // The handler is reattached before RGBT is rebuilt, so user edits are tracked
                    // again.
                    RT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // RGBT mirrors the boxes as six hex digits; for example, 0, 128 and 255 give
                    // "0080FF".
                    RGBT.Text = string.Format("{0:X2}", Convert.ToByte(RT.Text)) + string.Format("{0:X2}", Convert.ToByte(GT.Text)) + string.Format("{0:X2}", Convert.ToByte(BT.Text));
                }
                else if (R.Name == "Color2C")
                {
                    // Same detach-before-fill for colour two.
                    RT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // Colour two is the triplet at base+5 to base+7. In sync mode the button
                    // zone's 22 to 24 are what remain after the three overwrites.
                    if (LEDDSYNC.IsChecked.Value)
                    {
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7].ToString();
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7].ToString();
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7].ToString();
                    }
                    else if (CLOGO.IsChecked.Value)
                    {
                        // Logo colour two is at 98 to 100.
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7].ToString();
                    }
                    else if (CROLL.IsChecked.Value)
                    {
                        // Wheel colour two is at 60 to 62.
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7].ToString();
                    }
                    else if (CBUTTON.IsChecked.Value)
                    {
                        // Button colour two is at 22 to 24.
                        RT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5].ToString();
                        GT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6].ToString();
                        BT.Text = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7].ToString();
                    }
                    // The handler is reattached after all three boxes are set.
                    RT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    GT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    BT.TextChanged += new System.Windows.Controls.TextChangedEventHandler(RGBColor_TextChanged);
                    // RGBT is rebuilt from the boxes, as for colour one.
                    RGBT.Text = string.Format("{0:X2}", Convert.ToByte(RT.Text)) + string.Format("{0:X2}", Convert.ToByte(GT.Text)) + string.Format("{0:X2}", Convert.ToByte(BT.Text));
                }
                else if (R.Name == "PS")
                {
                    // Shows the preset surface list and selects the entry that matches the stored
                    // surface byte at offset 208.
                    PresetSurfaces.Visibility = Visibility.Visible;
                    try
                    {
                        // Clearing to -1 first makes the assignment below a change even when the
                        // target index is unchanged, so SelectionChanged fires.
                        SURList.SelectedIndex = -1;
                        // Stored values 2 to 8 map to list indexes 0 to 6; for example, 5 gives 3.
                        // Anything above 8 or below 2, including the 1 written by the MC branch,
                        // falls back to index 0.
                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] > 8)
                        {
                            SURList.SelectedIndex = 0;
                        }
                        else if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] < 2)
                        {
                            SURList.SelectedIndex = 0;
                        }
                        else
                        {
                            // The subtraction of 2 is the mapping from the stored surface code to
                            // the list position.
                            SURList.SelectedIndex = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] - 2;
                        }
                    }
                    catch (Exception)
                    {
                        // If any step above throws, the list is reset the same way, through -1 to
                        // entry 0, so a selection change still fires.
                        SURList.SelectedIndex = -1;
                        SURList.SelectedIndex = 0;
                    }
                }
                else if (R.Name == "MC")
                {
                    // Hides the preset list. When calload is set, that is all this branch does.
                    PresetSurfaces.Visibility = Visibility.Hidden;
                    if (!calload)
                    {
                        // PopMessageSur is shown modally with this window as owner, so the code
                        // below waits until it closes.
                        Window popSur = new ChildUI.PopMessageSur();
                        popSur.Owner = this;
                        popSur.ShowDialog();
                        // DialogResult is a nullable bool. If the dialog closes without setting
                        // it, .Value throws InvalidOperationException, which the outer catch
                        // absorbs before anything is sent or written.
                        if (popSur.DialogResult.Value)
                        {
                            // Two feature reports go to the device at DevicePath, with
                            // DelayTime(7000) between them. They differ only in the fourth byte, 0
                            // then 1, and neither touches the profile bytes.
                            SPATHAHID.Functions.SetFeature(new byte[] { 12, 196, 4, 0, 0, 0 }, DevicePath);
                            SPATHAHID.Functions.DelayTime(7000);
                            SPATHAHID.Functions.SetFeature(new byte[] { 12, 196, 4, 1, 0, 0 }, DevicePath);
                            // Surface byte 1 lies outside the 2 to 8 preset range. If PS is chosen
                            // later, its branch maps this value to index 0.
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] = 1;
                            // Liftslider is reset to its minimum after the reports are sent.
                            Liftslider.Value = Liftslider.Minimum;
                            // Write is enabled because byte 208 of the profile changed in memory.
                            Write.IsEnabled = true;
                            // A modal message using Lan.Language.Text584 follows the reports.
                            Window pop = new ChildUI.PopMessage(Lan.Language.Text584);
                            pop.Owner = this;
                            pop.ShowDialog();
                        }
                        else
                        {
                            // On cancel PS is set checked. If it was not already checked, its
                            // Checked event runs the PS branch, which shows the preset list again.
                            PS.IsChecked = true;
                        }
                    }
                }
            }
            catch (System.SystemException)
            {
            }
        }
    }
}
