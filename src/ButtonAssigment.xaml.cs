/*
 * Lets the user reassign one button of one profile and writes the choice into the shared
 * EEPROM.EEPROMAddress.ProfileData buffer. The constructor stores the button, the profile and the
 * current assignment text. The Loaded handler centers the window and preselects the Type box and
 * the matching item from that text. Type_SelectionChanged shows either one of four combo boxes or
 * the KeyboardL label, and captured keys arrive through GetKey, which keeps the modifier flags and
 * the last key. On OK, Button_Click builds a keyboard record itself or calls FunctionS, which maps
 * the selection to a five-byte record through SaveKey, copies a macro image built by
 * loadmacrofile, and then lets CheckLeftButton force a fallback assignment.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using ChildUI;
using MainPage;
using Macro;

namespace SPATHA
{
    public partial class ButtonAssigment : Window
    {
        /// <summary>
        /// Full paths of the macro files found by the last ListMacro call.
        /// </summary>
        private string[] ProfileFilePath;
        /// <summary>
        /// Folder searched for .GMAC macro files, under the user's documents folder. Its trailing
        /// backslash lets file names be appended directly and lets ListMacro strip the prefix from
        /// found paths.
        /// </summary>
        private string MacroFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\BRIVERIA\ROG\ROG Armoury\Common\Macro\";
        /// <summary>
        /// KName and Kcode hold the last non-modifier key captured by GetKey: the name, and its
        /// code parsed from hexadecimal. Both are reset whenever a modifier rebuilds the label.
        /// </summary>
        private string KName = "";
        private SolidColorBrush Color1 = new SolidColorBrush(Color.FromRgb(141, 141, 141));
        private bool bw, ctrl, shift, alt, win;
        private int Kcode;
        /// <summary>
        /// Text of the button's current assignment, compared with localized texts in the Loaded
        /// handler to preselect the controls.
        /// </summary>
        private string ButtonFunction;
        /// <summary>
        /// Category code of the current assignment; the values 2 or 3, and 6, choose different
        /// restore branches in the Loaded handler.
        /// </summary>
        private byte BFunction;
        /// <summary>
        /// Profile and button indexes that SaveKey, CheckLeftButton and FunctionS use to address
        /// ProfileData.
        /// </summary>
        private byte NowProfile;
        private byte ButtonNum;
        /// <summary>
        /// LX and TY are the point on which the Loaded handler centers the window.
        /// </summary>
        private double LX;
        private double TY;
        /// <summary>
        /// Combo box that last raised a selection change; FunctionS reads the chosen item from it.
        /// </summary>
        private object SelectedBox;

        /// <summary>
        /// Builds the byte image of a macro file: a 40-byte header followed by the encoded events.
        /// The file's last line is read as a number, and every earlier line is read as one event of
        /// comma-separated fields, with Delay, Press or Release first. FunctionS copies the result
        /// into the button's macro slot.
        /// </summary>
        internal static byte[] loadmacrofile(string fileName, string MacroFolder)
        {
            string[] lines = File.ReadAllLines(MacroFolder + fileName);
            ArrayList data = new ArrayList();
            try
            {
                // The last line selects the first two header bytes. A value of 0 gives 0 then
                // 0xFF, and a value n gives 0 then n - 1, so a last line of 3 yields 0, 2.
                if (Convert.ToInt32(lines[lines.Length - 1]) == 0)
                {
                    data.Add((byte)0);
                    data.Add((byte)0xff);
                }
                else
                {
                    data.Add((byte)0);
                    data.Add((byte)(Convert.ToInt32(lines[lines.Length - 1]) - 1));
                }
            }
            catch (Exception)
            {
                // Reached when the last line is not a number or the file has no lines at all; the
                // header then starts 1, 0. With no lines, the counting loop below runs zero times,
                // so the image is the header alone.
                data.Add((byte)1);
                data.Add((byte)0x00);
            }
            // The third header byte is always zero; the next two hold the event byte count, low
            // byte first.
            data.Add((byte)0);
            int length = 0;
            // The length must equal the number of bytes the event loop below writes: three for a
            // Delay line and one for a Press or Release line. Keep these two loops in step. The
            // image must fit the button's 512-byte macro slot, so only the events that fit in the
            // 472 bytes after the 40-byte header are counted, and the event loop stops at the same
            // line.
            int events = 0;
            for (int i = 0; lines.Length - 1 > i && 472 >= length + (lines[i].Contains("Delay") ? 3 : 1); i++)
            {
                if (lines[i].Contains("Delay"))
                {
                    length += 3;
                }
                else
                {
                    length++;
                }
                events++;
            }
            // Example: Press, Delay, Release gives 1 + 3 + 1 = 5, stored as 5 then 0. A count of
            // 472 would be stored as 216 then 1.
            data.Add((byte)(length % 256));
            data.Add((byte)(length / 256));

            // fileName can still carry a subfolder prefix, because ListMacro also lists files found
            // in subfolders.
            fileName = fileName.Replace(".GMAC", "");
            // The name is stored as UTF-16 little-endian bytes, two per character, in a 34-byte
            // field preceded by its length byte. This field completes the 40-byte header: 2 + 1 +
            // 2 + 1 + 34.
            byte[] nameBytes = Encoding.Unicode.GetBytes(fileName);

            // Names longer than 17 characters are cut to their first 34 bytes, and the length byte
            // says 34.
            if (nameBytes.Length > 34)
            {
                data.Add((byte)34);
                for (int i = 0; i < 34; i++)
                {
                    data.Add(nameBytes[i]);
                }
            }
            else
            {
                // Shorter names keep their own length and are padded with zeros to 34 bytes. For
                // example, "Test" gives length 8, then 8 name bytes, then 26 zeros.
                data.Add((byte)(fileName.Length * 2));
                for (int i = 0; nameBytes.Length > i; i++)
                {
                    data.Add(nameBytes[i]);
                }
                if (nameBytes.Length < 34)
                {
                    for (int i = 0; (34 - nameBytes.Length) > i; i++)
                    {
                        data.Add((byte)0);
                    }
                }
            }

            for (int i = 0; events > i; i++)
            {
                string[] fields = lines[i].Split(',');
                // A Press or Release of the comma key splits into five fields, with two empty ones
                // where the key name stood. The fields are shifted back so that fields[1] holds
                // "," and fields[2] the value that follows.
                if (fields.Length == 5)
                {
                    fields[1] = ",";
                    fields[2] = fields[3];
                    fields[3] = fields[4];
                }
                if (fields[0] == "Delay")
                {
                    data.Add((byte)1);
                    // A Delay takes a marker byte 1, then its millisecond value low byte first,
                    // with the "ms" suffix removed. For example, "Delay,300ms" becomes 1, 44, 1.
                    data.Add((byte)(Convert.ToInt32(fields[1].Replace("ms", "")) % 256));
                    data.Add((byte)(Convert.ToInt32(fields[1].Replace("ms", "")) / 256));
                }
                else if (fields[0] == "Press" || fields[0] == "Release")
                {
                    // Press and Release each become a single byte from Macro.Macro.GetKeyScanCode.
                    // It is given the key name, the action, and the third field read as a decimal
                    // integer.
                    byte ScanCode = Macro.Macro.GetKeyScanCode(fields[1], fields[0], Convert.ToInt32(fields[2]));
                    data.Add(ScanCode);
                }
            }

            // The ArrayList holds boxed bytes, so each one is converted back into a plain byte
            // array.
            byte[] result = new byte[data.Count];
            for (int i = 0; data.Count > i; i++)
            {
                result[i] = Convert.ToByte(data[i]);
            }
            return result;
        }
        /// <summary>
        /// Reports whether the key in KeyData is a modifier, that is, the first entry of BE0 to
        /// BE7, taken in pairs as Ctrl, Shift, Alt and Win. Only when the action equals
        /// Macro.Macro.S75 does it also set the matching flag and rebuild KeyboardL. Any other
        /// action is classified without touching the flags, so a modifier stays in the combination
        /// once set. KeyData holds the button name, action, delay and code, in the order GetKey
        /// builds it.
        /// </summary>
        private bool checkmodifykey(string[] KeyData)
        {
            bool isModifier = false;
            if (KeyData[1] == Macro.Macro.S75)
            {
                if (KeyData[0] == Macro.Macro.BE0[0] || KeyData[0] == Macro.Macro.BE4[0])
                {
                    ctrl = true;
                    isModifier = true;
                }
                if (KeyData[0] == Macro.Macro.BE1[0] || KeyData[0] == Macro.Macro.BE5[0])
                {
                    shift = true;
                    isModifier = true;
                }
                if (KeyData[0] == Macro.Macro.BE2[0] || KeyData[0] == Macro.Macro.BE6[0])
                {
                    alt = true;
                    isModifier = true;
                }
                if (KeyData[0] == Macro.Macro.BE3[0] || KeyData[0] == Macro.Macro.BE7[0])
                {
                    win = true;
                    isModifier = true;
                }

                // The label is rebuilt in the fixed order Ctrl, Shift, Alt, Win, whatever order
                // the keys were pressed in; Alt then Ctrl shows "Ctrl+Alt". The rebuild also drops
                // any non-modifier key that was shown before, its name and its code.
                KeyboardL.Content = "";
                KName = "";
                Kcode = 0;
                if (ctrl) { KeyboardL.Content = "Ctrl"; }
                if (shift)
                {
                    // Shift starts the label when Ctrl is not set; otherwise it is appended after
                    // a '+'. Alt and Win follow the same rule below.
                    if (KeyboardL.Content.ToString() == "" || KeyboardL.Content.ToString() == "Shift")
                    {
                        KeyboardL.Content = "Shift";
                    }
                    else
                    {
                        KeyboardL.Content += "+Shift";
                    }
                }
                if (alt)
                {
                    if (KeyboardL.Content.ToString() == "" || KeyboardL.Content.ToString() == "Alt")
                    {
                        KeyboardL.Content = "Alt";
                    }
                    else
                    {
                        KeyboardL.Content += "+Alt";
                    }
                }
                if (win)
                {
                    if (KeyboardL.Content.ToString() == "" || KeyboardL.Content.ToString() == "Win")
                    {
                        KeyboardL.Content = "Win";
                    }
                    else
                    {
                        KeyboardL.Content += "+Win";
                    }
                }
            }
            else
            {
                if (KeyData[0] == Macro.Macro.BE0[0] || KeyData[0] == Macro.Macro.BE4[0])
                {
                    isModifier = true;
                }
                if (KeyData[0] == Macro.Macro.BE1[0] || KeyData[0] == Macro.Macro.BE5[0])
                {
                    isModifier = true;
                }
                if (KeyData[0] == Macro.Macro.BE2[0] || KeyData[0] == Macro.Macro.BE6[0])
                {
                    isModifier = true;
                }
                if (KeyData[0] == Macro.Macro.BE3[0] || KeyData[0] == Macro.Macro.BE7[0])
                {
                    isModifier = true;
                }
            }

            return isModifier;
        }
        /// <summary>
        /// Receives each captured key event, and every event enables OK. A non-modifier key whose
        /// action equals Macro.Macro.S75 either starts the label or is appended after a '+'. KName
        /// and Kcode keep only the latest such key, with Kcode parsed from hexadecimal. Example:
        /// Ctrl then A shows "Ctrl+A" with KName "A". Pressing Shift afterwards rebuilds the label
        /// to "Ctrl+Shift" and clears KName.
        /// </summary>
        public void GetKey(Macro.Macro.Macrox Key)
        {
            OK.IsEnabled = true;
            string[] keyData = { Key.Button, Key.Action, Key.Delay, Key.Kcode };
            if (!checkmodifykey(keyData))
            {
                if (keyData[1] == Macro.Macro.S75 && KeyboardL.Content.ToString() == "")
                {
                    KeyboardL.Content = keyData[0];
                    KName = keyData[0];
                    Kcode = Convert.ToInt32(keyData[3], 16);
                }
                else if (keyData[1] == Macro.Macro.S75 && KeyboardL.Content.ToString() != "")
                {
                    KeyboardL.Content = KeyboardL.Content + "+" + keyData[0];
                    KName = keyData[0];
                    Kcode = Convert.ToInt32(keyData[3], 16);
                }
            }

        }
        /// <summary>
        /// Message hook added by the Loaded handler. It returns zero and leaves handled false, so
        /// every message continues to normal WPF processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Refills Function_3 with every .GMAC file under MacroFolder, subfolders included, and
        /// keeps the full paths in ProfileFilePath. Each item's text and tooltip are the path
        /// relative to MacroFolder without the extension; for example, MacroFolder +
        /// "Games\Jump.GMAC" shows as "Games\Jump". FunctionS turns that text back into a file
        /// name, and the Loaded handler matches it against ButtonFunction.
        /// </summary>
        private void ListMacro()
        {
            Function_3.Items.Clear();
            ProfileFilePath = Directory.GetFiles(MacroFolder, "*.GMAC", SearchOption.AllDirectories);
            for (int i = 0; ProfileFilePath.Length > i; i++)
            {
                ComboBoxItem Profile2 = new ComboBoxItem();
                Function_3.Style = (Style)TryFindResource("ComboBoxII");
                Profile2.Style = (Style)TryFindResource("ComboBoxItemII");
                Profile2.Margin = new Thickness(1, 1, 0, 0);
                Profile2.Width = 178;
                Profile2.Height = 24;
                Profile2.VerticalAlignment = VerticalAlignment.Center;
                Profile2.HorizontalAlignment = HorizontalAlignment.Left;
                Profile2.Foreground = Color1;
                // The hover handlers set the application-wide cursor override to a hand and clear
                // it again on leave.
                Profile2.MouseEnter += Arrow_MouseEnter;
                Profile2.MouseLeave += Arrow_B_MouseLeave;
                Profile2.FontFamily = new FontFamily("Arial");
                Profile2.FontSize = 13.5;
                // Doubled backslashes are collapsed before the MacroFolder prefix is removed, so
                // that the prefix can match the found path.
                Profile2.Content = ProfileFilePath[i].Replace(@"\\", @"\").Replace(MacroFolder, "").Replace(".GMAC", "");
                Profile2.ToolTip = ProfileFilePath[i].Replace(@"\\", @"\").Replace(MacroFolder, "").Replace(".GMAC", "");

                Function_3.Items.Add(Profile2);
                Profile2 = null;
            }

        }
        /// <summary>
        /// Passes the children of Main to Lan.Language.SetText. The constructor and the Loaded
        /// handler call this around their language changes.
        /// </summary>
        private void PathUIString()
        {
            Lan.Language.SetText(Main.Children);
        }
        /// <summary>
        /// X and Y give the point the window is centered on once loaded. Profile and Num select the
        /// record that SaveKey writes. Function is the current assignment text, and MFunction is
        /// the category code the Loaded handler tests.
        /// </summary>
        public ButtonAssigment(double X, double Y, byte Profile, byte Num, string Function, byte MFunction)
        {
            InitializeComponent();
            LX = X;
            TY = Y;
            NowProfile = Profile;
            ButtonNum = Num;
            ButtonFunction = Function;
            BFunction = MFunction;

            // Num is remapped only for the displayed button number. ButtonNum already holds the
            // raw value, so records are written at the unmapped position. Example: Num 6 matches
            // case 7, becomes 8, and the title reads "Button 9".
            switch (Num + 1)
            {
                case 7: Num = 8; break;
                case 8: Num = 11; break;
                case 9: Num = 7; break;
                case 10: Num = 10; break;
                case 11: Num = 6; break;
                case 12: Num = 9; break;
            }
            // The language is switched, the controls are passed through PathUIString and PathText,
            // and the language is switched again before the title texts are built. text1 is then
            // rebuilt from TitleName, so its second assignment is the one displayed.
            Lan.Language.LanguageSelect(1033, false);
            PathUIString();
            Lan.Language.PathText();
            Lan.Language.LanguageSelect(0, true);
            text1.Content = Lan.Language.SetText("Button") + " " + (Num + 1) + " " + Lan.Language.SetText("change to be:");
            TitleName.Content = Lan.Language.SetText("Button") + " " + (Num + 1);
            PathUIString();
            text1.Content = TitleName.Content + " " + Lan.Language.SetText("change to be:");
            Lan.Language.PathText();
            // The remap only yields values from 6 to 11, so display numbers 13 and up come only
            // from raw values of 12 or more. MacroItem is hidden for those buttons.
            if (Num >= 12)
            {
                MacroItem.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Centers the window on the constructor's point, hooks WndProc, and restores the button's
        /// current assignment in the controls. The assignment text is compared with localized texts
        /// to choose the Type index and the matching item in Function, Function_1 or Function_2. A
        /// macro assignment, BFunction 6, is looked up by name in the freshly listed macros.
        /// </summary>
        private void ButtonAssigment_P_Loaded(object sender, RoutedEventArgs e)
        {
            // Left = LX - Width / 2, so LX 800 with Width 400 gives Left 600, putting the window's
            // center at 800; Top follows the same rule.
            Top = TY - Height / 2;
            Left = LX - Width / 2;

            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(hwnd).AddHook(new HwndSourceHook(WndProc));

            // Selecting type 0 first shows the Function box, so a button whose text matches none
            // of the branches below still opens with a visible list.
            Type.SelectedIndex = 0;
            PathUIString();
            if(ButtonFunction == Lan.Language.Text656 || ButtonFunction == Lan.Language.Text755 || ButtonFunction == Lan.Language.Text641 || ButtonFunction == Lan.Language.Text642 || ButtonFunction == Lan.Language.Text627 ||
                ButtonFunction == Lan.Language.Text628 || ButtonFunction == Lan.Language.Text630 || ButtonFunction == Lan.Language.Text631 || ButtonFunction == Lan.Language.Text632 || ButtonFunction == Lan.Language.Text633 ||
                ButtonFunction == Lan.Language.Text634 || ButtonFunction == Lan.Language.Text638)
            {
                Type.SelectedIndex = 0;
                if (ButtonFunction == Lan.Language.Text656)
                {
                    Function.SelectedIndex = 11;
                }
                else if (ButtonFunction == Lan.Language.Text638)
                {
                    Function.SelectedIndex = 6;
                }
                else if (ButtonFunction == Lan.Language.Text755)
                {
                    Function.SelectedIndex = 5;
                }
                else if (ButtonFunction == Lan.Language.Text641)
                {
                    Function.SelectedIndex = 9;
                }
                else if (ButtonFunction == Lan.Language.Text642)
                {
                    Function.SelectedIndex = 10;
                }
                else if (ButtonFunction == Lan.Language.Text627)
                {
                    Function.SelectedIndex = 7;
                }
                else if (ButtonFunction == Lan.Language.Text628)
                {
                    Function.SelectedIndex = 8;
                }
                else if (ButtonFunction == Lan.Language.Text630)
                {
                    Function.SelectedIndex = 0;
                }
                else if (ButtonFunction == Lan.Language.Text631)
                {
                    Function.SelectedIndex = 1;
                }
                else if (ButtonFunction == Lan.Language.Text632)
                {
                    Function.SelectedIndex = 2;
                }
                else if (ButtonFunction == Lan.Language.Text633)
                {
                    Function.SelectedIndex = 3;
                }
                else if (ButtonFunction == Lan.Language.Text634)
                {
                    Function.SelectedIndex = 4;
                }
                // The preselection raises selection changes that enable OK, so OK is disabled
                // again afterwards. It stays disabled until a later selection or key event enables
                // it.
                OK.IsEnabled = false;
            }
            else if (ButtonFunction == Lan.Language.Text659 || ButtonFunction == Lan.Language.Text660 || ButtonFunction == Lan.Language.Text662 || ButtonFunction == Lan.Language.Text663 ||
                ButtonFunction == Lan.Language.Text664 || ButtonFunction == Lan.Language.Text665)
            {
                Type.SelectedIndex = 1;
                if (ButtonFunction == Lan.Language.Text659)
                {
                    Function_1.SelectedIndex = 0;
                }
                else if (ButtonFunction == Lan.Language.Text660)
                {
                    Function_1.SelectedIndex = 1;
                }
                else if (ButtonFunction == Lan.Language.Text662)
                {
                    Function_1.SelectedIndex = 2;
                }
                else if (ButtonFunction == Lan.Language.Text663)
                {
                    Function_1.SelectedIndex = 3;
                }
                else if (ButtonFunction == Lan.Language.Text664)
                {
                    Function_1.SelectedIndex = 4;
                }
                else if (ButtonFunction == Lan.Language.Text665)
                {
                    Function_1.SelectedIndex = 5;
                }
                OK.IsEnabled = false;
            }
            else if (BFunction == 2 || BFunction == 3)
            {
                if (ButtonFunction == Lan.Language.Text667)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 0;
                }
                else if (ButtonFunction == Lan.Language.Text668)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 1;
                }
                else if (ButtonFunction == Lan.Language.Text669)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 2;
                }
                else if (ButtonFunction == Lan.Language.Text674)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 3;
                }
                else if (ButtonFunction == Lan.Language.Text675)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 4;
                }
                else if (ButtonFunction == Lan.Language.Text676)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 5;
                }
                else if (ButtonFunction == Lan.Language.Text683)
                {
                    Type.SelectedIndex = 2;
                    Function_2.SelectedIndex = 6;
                }
                else
                {
                    // Any other text, such as a keyboard record's (BFunction 2), is shown as a
                    // captured key combination. Selecting type 4 clears KeyboardL, so its content
                    // has to be set after the Type change.
                    Type.SelectedIndex = 4;
                    // Type_SelectionChanged has already run for index 4 at this point, so this
                    // text stays in the label.
                    KeyboardL.Content = ButtonFunction;
                }
                OK.IsEnabled = false;
            }
            else if (BFunction == 6)
            {
                // Index 3 runs ListMacro through Type_SelectionChanged, so Function_3 is filled
                // before it is searched. The file check uses the same relative name, so a macro
                // that is not found on disk leaves no item selected.
                Type.SelectedIndex = 3;
                if (File.Exists(MacroFolder + ButtonFunction + ".GMAC"))
                {
                    for (int i = 0; Function_3.Items.Count > i; i++)
                    {
                        if (((ComboBoxItem)Function_3.Items[i]).Content.ToString() == ButtonFunction)
                        {
                            Function_3.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }


        }
        private void openpop()
        {
  
        }
        /// <summary>
        /// Hides and disables all four lists and the key label, then shows only the input for the
        /// new Type index, with its background image set through LabelSet.BackGround. OK is
        /// enabled, and KeyboardL's text and all four modifier flags are cleared, so an earlier
        /// combination is not carried into the next one. An index of -1, which CheckLeftButton sets
        /// briefly, leaves every input hidden.
        /// </summary>
        private void Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Function.Visibility = Visibility.Hidden;
            Function_1.Visibility = Visibility.Hidden;
            Function_2.Visibility = Visibility.Hidden;
            Function_3.Visibility = Visibility.Hidden;
            KeyboardL.Visibility = Visibility.Hidden;

            Function.IsEnabled = false;
            Function_1.IsEnabled = false;
            Function_2.IsEnabled = false;
            Function_3.IsEnabled = false;
            KeyboardL.IsEnabled = false;
            OK.IsEnabled = true;

            KeyboardL.Content = "";
            ctrl = false; shift = false; win = false; alt = false;

            switch (Type.SelectedIndex)
            {
                case 0:
                    LabelSet.BackGround(Type, new Uri( "pack://application:,,,/SPATHA;component/Resources/mouse_n.png", UriKind.Absolute));
                    Function.Visibility = Visibility.Visible;
                    Function.IsEnabled = true;
                    break;
                case 1:
                    LabelSet.BackGround(Type, new Uri("pack://application:,,,/SPATHA;component/Resources/windows_n.png", UriKind.Absolute));
                    Function_1.Visibility = Visibility.Visible;
                    Function_1.IsEnabled = true;
                    break;
                case 2:
                    LabelSet.BackGround(Type, new Uri("pack://application:,,,/SPATHA;component/Resources/media_n.png", UriKind.Absolute));
                    Function_2.Visibility = Visibility.Visible;
                    Function_2.IsEnabled = true;
                    break;
                case 3:
                    LabelSet.BackGround(Type, new Uri("pack://application:,,,/SPATHA;component/Resources/macros_n.png", UriKind.Absolute));
                    // The macro list is rebuilt on every visit to this type, so files added since
                    // the window opened appear.
                    ListMacro();
                    Function_3.Visibility = Visibility.Visible;
                    Function_3.IsEnabled = true;
                    break;
                case 4:
                    LabelSet.BackGround(Type, new Uri("pack://application:,,,/SPATHA;component/Resources/keyboard_n.png", UriKind.Absolute));
                    KeyboardL.Visibility = Visibility.Visible;
                    KeyboardL.IsEnabled = true;
                    break;
            }
        }
        /// <summary>
        /// Writes a five-byte record at 256 * NowProfile + 131 + 5 * ButtonNum: each profile has a
        /// 256-byte block, and each button has its own record inside that block. Example: profile
        /// 1, button 2 is written at bytes 397 through 401. Data needs at least five elements.
        /// </summary>
        private void SaveKey(byte[] Data)
        {
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 5 * ButtonNum] = Data[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 5 * ButtonNum] = Data[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 133 + 5 * ButtonNum] = Data[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 134 + 5 * ButtonNum] = Data[3];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 135 + 5 * ButtonNum] = Data[4];
        }
        /// <summary>
        /// Checks whether any of the first fourteen button records of the current profile starts
        /// with the bytes 1, 1, which is the record FunctionS writes for Text630. If none does, the
        /// current button is switched to type 0 with Function at index 0, the index the Loaded
        /// handler uses for Text630, and true is returned so that FunctionS saves that item. On the
        /// second pass the record is found, false is returned, and the recursion ends.
        /// </summary>
        private bool CheckLeftButton()
        {
            if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132] != 1)
            {
                if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 5] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 5] != 1)
                {
                    if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 10] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 10] != 1)
                    {
                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 15] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 15] != 1)
                        {
                            if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 20] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 20] != 1)
                            {
                                if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 25] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 25] != 1)
                                {
                                    if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 30] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 30] != 1)
                                    {
                                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 35] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 35] != 1)
                                        {
                                            if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 40] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 40] != 1)
                                            {
                                                if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 45] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 45] != 1)
                                                {
                                                    if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 50] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 50] != 1)
                                                    {
                                                        if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 55] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 55] != 1)
                                                        {
                                                            if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 60] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 60] != 1)
                                                            {
                                                                if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 131 + 65] != 1 || EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 132 + 65] != 1)
                                                                {
                                                                    openpop();
                                                                    // Going through -1 makes both boxes raise a
                                                                    // selection change even when they already sat at 0.
                                                                    // Type_SelectionChanged then shows Function again,
                                                                    // and the recursive FunctionS reads SelectedBox,
                                                                    // which Function_SelectionChanged sets to the box
                                                                    // raising a change.
                                                                    Type.SelectedIndex = -1;
                                                                    Type.SelectedIndex = 0;
                                                                    Function.SelectedIndex = -1;
                                                                    Function.SelectedIndex = 0;
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the item selected in SelectedBox into a record for SaveKey. The table is chosen by
        /// the Type index, and the entry by comparing the item's text with localized strings; an
        /// item matching no string writes nothing. Type 3 writes a macro record and copies the
        /// selected macro file's image. Every call ends with CheckLeftButton, which may call
        /// FunctionS once more.
        /// </summary>
        private void FunctionS()
        {
            // SelectedValue is cast to ComboBoxItem, so the lists hold ComboBoxItem entries, like
            // the ones ListMacro creates.
            ComboBoxItem ComboBoxItemTmp = (ComboBoxItem)((ComboBox)SelectedBox).SelectedValue;
            switch (Type.SelectedIndex)
            {
                case 0:
                    if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text630)
                    {
                        SaveKey(new byte[] { 0x01, 0x01, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text631)
                    {
                        SaveKey(new byte[] { 0x01, 0x02, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text632)
                    {
                        SaveKey(new byte[] { 0x01, 0x04, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text633)
                    {
                        SaveKey(new byte[] { 0x01, 0x08, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text634)
                    {
                        SaveKey(new byte[] { 0x01, 0x10, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text755)
                    {
                        SaveKey(new byte[] { 0x0B, 0x00, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text627)
                    {
                        SaveKey(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text628)
                    {
                        SaveKey(new byte[] { 0x00, 0x01, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text638)
                    {
                        SaveKey(new byte[] { 0x04, 0x01, 0x02, 0x03, 0x03 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text641)
                    {
                        SaveKey(new byte[] { 0x07, 0x00, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text642)
                    {
                        SaveKey(new byte[] { 0x08, 0x00, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text656)
                    {
                        SaveKey(new byte[] { 0xFF, 0x00, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text740)
                    {
                        SaveKey(new byte[] { 0x0D, 0x00, 0x00, 0x00, 0x00 });
                    }
                    break;
                case 1:
                    if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text659)
                    {
                        SaveKey(new byte[] { 0x02, 0x04, 0x3D, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text660)
                    {
                        SaveKey(new byte[] { 0x02, 0x08, 0x07, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text661)
                    {
                        SaveKey(new byte[] { 0x02, 0x08, 0x51, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text662)
                    {
                        SaveKey(new byte[] { 0x02, 0x01, 0x1B, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text663)
                    {
                        SaveKey(new byte[] { 0x02, 0x01, 0x06, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text664)
                    {
                        SaveKey(new byte[] { 0x02, 0x01, 0x19, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text665)
                    {
                        SaveKey(new byte[] { 0x02, 0x01, 0x1D, 0x00, 0x00 });
                    }
                    break;
                case 2:
                    if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text667)
                    {
                        SaveKey(new byte[] { 0x03, 0xE9, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text668)
                    {
                        SaveKey(new byte[] { 0x03, 0xEA, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text669)
                    {
                        SaveKey(new byte[] { 0x03, 0xE2, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text674)
                    {
                        SaveKey(new byte[] { 0x03, 0xCD, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text675)
                    {
                        SaveKey(new byte[] { 0x03, 0xB6, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text676)
                    {
                        SaveKey(new byte[] { 0x03, 0xB5, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text677)
                    {
                        SaveKey(new byte[] { 0x03, 0x92, 0x01, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text678)
                    {
                        SaveKey(new byte[] { 0x03, 0x94, 0x01, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text679)
                    {
                        SaveKey(new byte[] { 0x03, 0x23, 0x02, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text680)
                    {
                        SaveKey(new byte[] { 0x03, 0x8A, 0x01, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text681)
                    {
                        SaveKey(new byte[] { 0x03, 0x83, 0x01, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text682)
                    {
                        SaveKey(new byte[] { 0x03, 0xB0, 0x00, 0x00, 0x00 });
                    }
                    else if (ComboBoxItemTmp.Content.ToString() == Lan.Language.Text683)
                    {
                        SaveKey(new byte[] { 0x03, 0xB7, 0x00, 0x00, 0x00 });
                    }
                    break;
                case 3:
                    // With no macro selected, both the record and the macro slot are left as they
                    // were.
                    if (ComboBoxItemTmp != null)
                    {
                        SaveKey(new byte[] { 0x06, 0x00, 0x00, 0x00, 0x00 });
                        // The item text is the path relative to MacroFolder, so adding the
                        // extension gives the name loadmacrofile opens, subfolder included.
                        byte[] macroData = loadmacrofile(ComboBoxItemTmp.Content.ToString() + ".GMAC", MacroFolder);
                        for (int i = 0; macroData.Length > i; i++)
                        {
                            // Each button owns a 512-byte macro slot, which loadmacrofile's image
                            // fits, and each profile owns 12 such slots (6144 bytes) starting at
                            // offset 1536. For example, profile 1, button 2 begins at 1536 + 6144
                            // + 1024 = 8704. WriteDataProgress sends only the bytes that differ from
                            // ProfileDataTemp, whose macro area is a guess at the mouse's memory, so
                            // each ProfileDataTemp byte is set unlike the image byte and the next
                            // Write sends the whole image.
                            EEPROM.EEPROMAddress.ProfileData[1536 + 6144 * NowProfile + (512 * ButtonNum) + i] = macroData[i];
                            EEPROM.EEPROMAddress.ProfileDataTemp[1536 + 6144 * NowProfile + (512 * ButtonNum) + i] = (byte)~macroData[i];
                        }
                    }
                    break;
            }
            if (CheckLeftButton() == true)
            {
                FunctionS();
            }
        }
        /// <summary>
        /// Enables OK and remembers which list raised the change, since FunctionS reads the
        /// selection from that box.
        /// </summary>
        private void Function_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OK.IsEnabled = true;
            SelectedBox = sender;
        }

        private void ButtonAssigment_P_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        private void ButtonAssigment_P_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void Arrow_MouseEnter(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Hand;
        }
        private void Arrow_B_MouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Handles the close, Cancel and OK buttons by their Name. Setting DialogResult closes a
        /// window shown with ShowDialog: false for close and Cancel, true after a record is saved.
        /// For OK with nothing chosen, only openpop is called, and the window stays open.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button ColorS = (Button)sender;
            if (ColorS.Name == "MainClose" || ColorS.Name == "Cancel")
            {
                DialogResult = false;
            }
            else if (ColorS.Name == "OK")
            {
                switch (Type.SelectedIndex)
                {
                    case 0:
                        if (Function.SelectedIndex != -1)
                        {
                            FunctionS();
                            DialogResult = true;
                        }
                        else
                        {
                            openpop();
                        }
                        break;
                    case 1:
                        if (Function_1.SelectedIndex != -1)
                        {
                            FunctionS();
                            DialogResult = true;
                        }
                        else
                        {
                            openpop();
                        }
                        break;
                    case 2:
                        if (Function_2.SelectedIndex != -1)
                        {
                            FunctionS();
                            DialogResult = true;
                        }
                        else
                        {
                            openpop();
                        }
                        break;
                    case 3:
                        if (Function_3.SelectedIndex != -1)
                        {
                            FunctionS();
                            DialogResult = true;
                        }
                        else
                        {
                            openpop();
                        }
                        break;
                    case 4:
                        if (KeyboardL.Content.ToString() != "")
                        {
                            // The modifier byte packs four flags into its low bits, from high to
                            // low Win, Alt, Shift, Ctrl. Example: Ctrl+Shift gives "00000011",
                            // which is byte 3, and Win alone gives "00001000", which is byte 8.
                            string bit = "0000";
                            if (win) { bit += "1"; }
                            else { bit += "0"; }
                            if (alt) { bit += "1"; }
                            else { bit += "0"; }
                            if (shift) { bit += "1"; }
                            else { bit += "0"; }
                            if (ctrl) { bit += "1"; }
                            else { bit += "0"; }
                            // The key byte comes from GetKeyScanCode for a Press of KName with the
                            // captured code. For a combination of modifiers alone, KName is empty
                            // and Kcode is 0, as checkmodifykey left them.
                            SaveKey(new byte[] { 0x02, Convert.ToByte(bit, 2), Macro.Macro.GetKeyScanCode(KName, "Press", Kcode), 0x00, 0x00 });
                            DialogResult = true;
                        }
                        else
                        {
                            openpop();
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// Marks every key event that reaches this handler as handled, Alt and Space included, so
        /// later handlers of the routed event do not act on it.
        /// </summary>
        private void ButtonAssigment_P_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                e.Handled = true;
            }
            if (e.SystemKey == Key.Space)
            {
                e.Handled = true;
            }
            e.Handled = true;
        }
    }
}
