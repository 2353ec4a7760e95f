/*
 * Edits the shared EEPROM.EEPROMAddress.ProfileData buffer for the slot held in NowProfile from
 * the profile, power, colour and DPI controls, enabling Write after each change. Checking a
 * profile radio sets NowProfile, polls the device through SPATHAHID, restyles the six slot buttons
 * and reloads every page from the buffer. Dropping a stored profile's entry on a slot fills that
 * slot's part of the buffer from its .SPAPF file, then checks the slot so the same reload runs.
 * The RGB boxes, hex box and step buttons keep each other in step and repaint via PathColor; DPI
 * boxes and dial drags both store DPI/50 as one byte.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SPATHA
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared Checked handler for the power radio buttons. Each slot owns a 256-byte block at
        /// 256 * NowProfile, so for slot index 2 the writes land at 714 or 715. The min* buttons
        /// set byte 202 of that block and the per* buttons set byte 203; the byte is the number in
        /// the button's name, except minm, which stores 255.
        /// </summary>
        private void PowerRadio_Checked(object sender, RoutedEventArgs e)
        {
            // Checks raised while the window is not the active window change nothing and leave
            // Write as it is.
            if (IsActive)
            {
                RadioButton PowerRB = (RadioButton)sender;
                if (PowerRB.Name == "min1") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 202] = 1;
                else if (PowerRB.Name == "min2") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 202] = 2;
                else if (PowerRB.Name == "min3") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 202] = 3;
                else if (PowerRB.Name == "min5") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 202] = 5;
                else if (PowerRB.Name == "min10") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 202] = 10;
                else if (PowerRB.Name == "minm") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 202] = 255;
                else if (PowerRB.Name == "per5") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 203] = 5;
                else if (PowerRB.Name == "per10") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 203] = 10;
                else if (PowerRB.Name == "per15") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 203] = 15;
                else if (PowerRB.Name == "per20") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 203] = 20;
                else if (PowerRB.Name == "per25") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 203] = 25;
                else if (PowerRB.Name == "per30") EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 203] = 30;
                // Reached even when the sender's name matches none of the buttons, so Write is
                // enabled without a byte being changed.
                Write.IsEnabled = true;
            }
        }

        /// <summary>
        /// Imports a stored profile into the slot it is dropped on. The file's first line is read
        /// as comma-separated hex fields. Fields 0..255 fill the slot's 256-byte block, and fields
        /// 256..6399 fill its 6144-byte block at 1536 + 6144 * NowProfile. Field 6400 is the link
        /// path and field 6401 is the link name. The import then re-checks the target so that every
        /// page reloads.
        /// </summary>
        private void ProfileRadio_Drop(object sender, DragEventArgs e)
        {
            RadioButton RadioBtnFr = e.Data.GetData(typeof(RadioButton)) as RadioButton;
            // Only a stored profile's entry is imported; anything else, such as a file, is not.
            if (RadioBtnFr == null) return;
            // An empty slot carries the ProfileAddRadioButton style. Style checks compare by
            // reference, so they rely on FindResource handing back the same shared Style instance
            // each time.
            RadioButton RadioBtnTo = (RadioButton)sender;
            // Only an empty slot becomes occupied and gets the enable byte rewritten. Dropping
            // onto an occupied slot overwrites its data and leaves ProfileEN as it was.
            if (RadioBtnTo.Style == (Style)FindResource("ProfileAddRadioButton"))
            {
                // The target is restyled before the five checks below, so the slot being filled
                // already counts as occupied in the enable byte.
                RadioBtnTo.Style = (Style)FindResource("ProfileRadioButtonII");
                // The bit string is most-significant first. Bit 5 stays set, and
                // Profile1..Profile5 write the characters for bits 0..4, so Profile1 edits the
                // last character and Profile5 edits index 3.
                string enableBits = "00100000";
                if (Profile1.Style == FindResource("ProfileRadioButton") || Profile1.Style == FindResource("ProfileRadioButtonII") || Profile1.Style == FindResource("ProfileRadioButtonIII")) enableBits = enableBits.Substring(0, 7) + "1";
                else enableBits = enableBits.Substring(0, 7) + "0";
                if (Profile2.Style == FindResource("ProfileRadioButton") || Profile2.Style == FindResource("ProfileRadioButtonII") || Profile2.Style == FindResource("ProfileRadioButtonIII")) enableBits = enableBits.Substring(0, 6) + "1" + enableBits.Substring(7, 1);
                else enableBits = enableBits.Substring(0, 6) + "0" + enableBits.Substring(7, 1);
                if (Profile3.Style == FindResource("ProfileRadioButton") || Profile3.Style == FindResource("ProfileRadioButtonII") || Profile3.Style == FindResource("ProfileRadioButtonIII")) enableBits = enableBits.Substring(0, 5) + "1" + enableBits.Substring(6, 2);
                else enableBits = enableBits.Substring(0, 5) + "0" + enableBits.Substring(6, 2);
                if (Profile4.Style == FindResource("ProfileRadioButton") || Profile4.Style == FindResource("ProfileRadioButtonII") || Profile4.Style == FindResource("ProfileRadioButtonIII")) enableBits = enableBits.Substring(0, 4) + "1" + enableBits.Substring(5, 3);
                else enableBits = enableBits.Substring(0, 4) + "0" + enableBits.Substring(5, 3);
                if (Profile5.Style == FindResource("ProfileRadioButton") || Profile5.Style == FindResource("ProfileRadioButtonII") || Profile5.Style == FindResource("ProfileRadioButtonIII")) enableBits = enableBits.Substring(0, 3) + "1" + enableBits.Substring(4, 4);
                else enableBits = enableBits.Substring(0, 3) + "0" + enableBits.Substring(4, 4);
                // Example: if only Profile1 and Profile3 are occupied, enableBits is "00100101", so
                // ProfileEN is 0x25 (37). The same byte goes straight to the device.
                ProfileEN = Convert.ToByte(enableBits,2);
                SPATHAHID.Functions.WriteProfileEN(DevicePath, Convert.ToByte(enableBits, 2));
            }
            // A target not named Profile1..Profile5 leaves NowProfile at its previous value.
            if (RadioBtnTo.Name == "Profile1") NowProfile = 0;
            else if (RadioBtnTo.Name == "Profile2") NowProfile = 1;
            else if (RadioBtnTo.Name == "Profile3") NowProfile = 2;
            else if (RadioBtnTo.Name == "Profile4") NowProfile = 3;
            else if (RadioBtnTo.Name == "Profile5") NowProfile = 4;
            string[] data;
            // The file name is the dragged entry's Content plus the .SPAPF extension, inside
            // ProfileFolder.
            data = File.ReadAllLines(ProfileFolder + RadioBtnFr.Content + ".SPAPF");
            // The rest of the code indexes up to field 6401, so the first line must hold at least
            // 6402 fields.
            data = data[0].Split(',');   // CSV to string
            // The entry's name replaces the one stored in the file. Field 209 takes the UTF-16
            // byte count and fields 210 onward take the bytes, so a four-character name gives "08"
            // followed by eight hex fields.
            Byte[] ASC = Encoding.Unicode.GetBytes(RadioBtnFr.Content.ToString());
            data[209] = String.Format("{0:X2}", ASC.Length);
            for (int i = 0; i < ASC.Length; i++) data[210 + i] = String.Format("{0:X2}", ASC[i]);
            // Each field is parsed as hex, so a field that is not hex throws FormatException here.
            // Example: for NowProfile 1, fields 0..255 go to bytes 256..511.
            for (int i = 0; i < 256; i++) EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + i] = Convert.ToByte(data[i], 16);  // string(hex) to byte 
            // The 1536 base equals 6 * 256, which places these blocks after six 256-byte blocks.
            // Example: for NowProfile 1, fields 256..6399 go to bytes 7680..13823.
            for (int i = 0; i < 6144; i++) EEPROM.EEPROMAddress.ProfileData[1536 + 6144 * NowProfile + i] = Convert.ToByte(data[256 + i], 16);  // string(hex) to byte 
            // Settings keys use the zero-based slot index, so a drop on Profile3 writes
            // Profile2LinkName and Profile2LinkPath.
            SetRegSetting("Profile" + NowProfile + "LinkName", data[6401]);
            SetRegSetting("Profile" + NowProfile + "LinkPath", data[6400]);
            // An empty link path turns the link off and hides the slot's P1..P5 link indicator.
            if (data[6400] == "")
            {
                SetRegSetting("Profile" + NowProfile + "LinkON", "FALSE");
                switch (NowProfile)
                {
                    case 0: EEPROM.EEPROMAddress.Profile1Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile1Link[0] = data[6400]; P1.IsEnabled = false; P1.Visibility = Visibility.Hidden; break;
                    case 1: EEPROM.EEPROMAddress.Profile2Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile2Link[0] = data[6400]; P2.IsEnabled = false; P2.Visibility = Visibility.Hidden; break;
                    case 2: EEPROM.EEPROMAddress.Profile3Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile3Link[0] = data[6400]; P3.IsEnabled = false; P3.Visibility = Visibility.Hidden; break;
                    case 3: EEPROM.EEPROMAddress.Profile4Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile4Link[0] = data[6400]; P4.IsEnabled = false; P4.Visibility = Visibility.Hidden; break;
                    case 4: EEPROM.EEPROMAddress.Profile5Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile5Link[0] = data[6400]; P5.IsEnabled = false; P5.Visibility = Visibility.Hidden; break;
                }
            }
            else
            {
                SetRegSetting("Profile" + NowProfile + "LinkON", "TRUE");
                switch (NowProfile)
                {
                    case 0: EEPROM.EEPROMAddress.Profile1Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile1Link[0] = data[6400]; P1.IsEnabled = true; P1.Visibility = Visibility.Visible; break;
                    case 1: EEPROM.EEPROMAddress.Profile2Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile2Link[0] = data[6400]; P2.IsEnabled = true; P2.Visibility = Visibility.Visible; break;
                    case 2: EEPROM.EEPROMAddress.Profile3Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile3Link[0] = data[6400]; P3.IsEnabled = true; P3.Visibility = Visibility.Visible; break;
                    case 3: EEPROM.EEPROMAddress.Profile4Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile4Link[0] = data[6400]; P4.IsEnabled = true; P4.Visibility = Visibility.Visible; break;
                    case 4: EEPROM.EEPROMAddress.Profile5Link[1] = data[6401]; EEPROM.EEPROMAddress.Profile5Link[0] = data[6400]; P5.IsEnabled = true; P5.Visibility = Visibility.Visible; break;
                }
            }
            // These are re-enabled here and again by ProfileRadio_Checked. A drop onto Profile1..5
            // never disables them, unlike the Profile6 case.
            TabGrid.IsEnabled = true;
            ButtonsGrid.IsEnabled = true;
            Default.IsEnabled = true;
            // Called after the buffer is filled, so it sees the name just written into fields 209
            // onward.
            LoadProfileName();
            // Checking the target raises ProfileRadio_Checked, which reloads every page from the
            // imported data; a target that was already checked is unchecked first so it fires.
            RadioBtnTo.IsChecked = false;
            RadioBtnTo.IsChecked = true;
            // Set after the reload, because ProfileRadio_Checked puts Write back to the value it
            // had before loading. The import therefore stays marked for writing.
            Write.IsEnabled = true;
        }

        /// <summary>
        /// Runs whenever a profile slot becomes checked. It first unlocks the editing grids, sets
        /// NowProfile and picks the mouse picture. Profile6 is index 5, and it relocks the grids
        /// and shows defaultmask.
        /// </summary>
        private void ProfileRadio_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton ProfileRB = (RadioButton)sender;
            defaultmask.Visibility = Visibility.Hidden;
            ButtonsGrid.IsEnabled = true;
            PerformanceGrid.IsEnabled = true;
            PowerGrid.IsEnabled = true;
            LightingGrid.IsEnabled = true;
            CalibrationGrid.IsEnabled = true;
            TabGrid.IsEnabled = true;
            Default.IsEnabled = true;
            if (ProfileRB.Name == "Profile1")
            {
                NowProfile = 0;
                shut.Source = new BitmapImage(new Uri(@"pack://application:,,,/SPATHA;component/Resources/mouse_B7.png", UriKind.Absolute));
            }
            else if (ProfileRB.Name == "Profile2")
            {
                NowProfile = 1;
                shut.Source = new BitmapImage(new Uri(@"pack://application:,,,/SPATHA;component/Resources/mouse_B9.png", UriKind.Absolute));
            }
            else if (ProfileRB.Name == "Profile3")
            {
                NowProfile = 2;
                shut.Source = new BitmapImage(new Uri(@"pack://application:,,,/SPATHA;component/Resources/mouse_B12.png", UriKind.Absolute));
            }
            else if (ProfileRB.Name == "Profile4")
            {
                NowProfile = 3;
                shut.Source = new BitmapImage(new Uri(@"pack://application:,,,/SPATHA;component/Resources/mouse_B11.png", UriKind.Absolute));
            }
            else if (ProfileRB.Name == "Profile5")
            {
                NowProfile = 4;
                shut.Source = new BitmapImage(new Uri(@"pack://application:,,,/SPATHA;component/Resources/mouse_B10.png", UriKind.Absolute));
            }
            else if (ProfileRB.Name == "Profile6")
            {
                NowProfile = 5;
                shut.Source = new BitmapImage(new Uri(@"pack://application:,,,/SPATHA;component/Resources/mouse_Default.png", UriKind.Absolute));
                ButtonsGrid.IsEnabled = false;
                PerformanceGrid.IsEnabled = false;
                PowerGrid.IsEnabled = false;
                LightingGrid.IsEnabled = false;
                CalibrationGrid.IsEnabled = false;
                Default.IsEnabled = false;
                defaultmask.Visibility = Visibility.Visible;
            }
            // Sends the same five-byte feature report and reads a 2053-byte feature report back.
            // It repeats until the first reply byte is 176 or 200 attempts have been made. After
            // 200 failures, Polling holds the last reply.
            int Retry = 0;
            Byte[] Polling;
            do
            {
                Retry = Retry + 1;
                SPATHAHID.Functions.SetFeature(new byte[] { 12, 196, 6, 2, 2 }, DevicePath);
                Polling = SPATHAHID.Functions.GetFeature(12, DevicePath, 2053);
            } while (Retry != 200 && Polling[0] != 176);
            // The lighting mask follows the third reply byte, but is always hidden for Profile6.
            if (Profile6.IsChecked == false)
            {
                if (Polling[2] == 1) Lightmask.Visibility = Visibility.Visible;
                else Lightmask.Visibility = Visibility.Hidden;
            }
            else Lightmask.Visibility = Visibility.Hidden;

            // Only the checked slot gets ProfileRadioButtonIII. Every other slot is set to
            // ProfileRadioButton.
            if (Profile1.IsChecked == true)
            {
                Profile1.Style = (Style)FindResource("ProfileRadioButtonIII");
                Profile2.Style = (Style)FindResource("ProfileRadioButton");
                Profile3.Style = (Style)FindResource("ProfileRadioButton");
                Profile4.Style = (Style)FindResource("ProfileRadioButton");
                Profile5.Style = (Style)FindResource("ProfileRadioButton");
                Profile6.Style = (Style)FindResource("ProfileRadioButton");
            }
            else if (Profile2.IsChecked == true)
            {
                Profile2.Style = (Style)FindResource("ProfileRadioButtonIII");
                Profile1.Style = (Style)FindResource("ProfileRadioButton");
                Profile3.Style = (Style)FindResource("ProfileRadioButton");
                Profile4.Style = (Style)FindResource("ProfileRadioButton");
                Profile5.Style = (Style)FindResource("ProfileRadioButton");
                Profile6.Style = (Style)FindResource("ProfileRadioButton");
            }
            else if (Profile3.IsChecked == true)
            {
                Profile3.Style = (Style)FindResource("ProfileRadioButtonIII");
                Profile2.Style = (Style)FindResource("ProfileRadioButton");
                Profile1.Style = (Style)FindResource("ProfileRadioButton");
                Profile4.Style = (Style)FindResource("ProfileRadioButton");
                Profile5.Style = (Style)FindResource("ProfileRadioButton");
                Profile6.Style = (Style)FindResource("ProfileRadioButton");
            }
            else if (Profile4.IsChecked == true)
            {
                Profile4.Style = (Style)FindResource("ProfileRadioButtonIII");
                Profile2.Style = (Style)FindResource("ProfileRadioButton");
                Profile3.Style = (Style)FindResource("ProfileRadioButton");
                Profile1.Style = (Style)FindResource("ProfileRadioButton");
                Profile5.Style = (Style)FindResource("ProfileRadioButton");
                Profile6.Style = (Style)FindResource("ProfileRadioButton");
            }
            else if (Profile5.IsChecked == true)
            {
                Profile5.Style = (Style)FindResource("ProfileRadioButtonIII");
                Profile2.Style = (Style)FindResource("ProfileRadioButton");
                Profile3.Style = (Style)FindResource("ProfileRadioButton");
                Profile4.Style = (Style)FindResource("ProfileRadioButton");
                Profile1.Style = (Style)FindResource("ProfileRadioButton");
                Profile6.Style = (Style)FindResource("ProfileRadioButton");
            }
            else if (Profile6.IsChecked == true)
            {
                Profile6.Style = (Style)FindResource("ProfileRadioButtonIII");
                Profile5.Style = (Style)FindResource("ProfileRadioButton");
                Profile2.Style = (Style)FindResource("ProfileRadioButton");
                Profile3.Style = (Style)FindResource("ProfileRadioButton");
                Profile4.Style = (Style)FindResource("ProfileRadioButton");
                Profile1.Style = (Style)FindResource("ProfileRadioButton");
            }
            // The device is told to switch profiles only when the check happens with the pointer
            // over the button. A check set from code while the pointer is elsewhere only reloads
            // the pages.
            if (ProfileRB.IsMouseOver) SPATHAHID.Functions.ChangeProfile(DevicePath, NowProfile, Delay);
            // The page loaders may enable Write, for example through change handlers they trigger
            // while filling controls. Saving and restoring Write means a reload alone never marks
            // the profile as changed.
            Boolean LOADINGER = Write.IsEnabled;
            LoadButtonPage();
            LoadCalPage();
            LoadLightPage();
            LoadPerformancePage();
            LoadPowerPage();
            Write.IsEnabled = LOADINGER;
        }

        /// <summary>
        /// Drops a slot back to the plain style when it loses its check. Empty slots and the
        /// ProfileRadioButtonIII slot are left alone, because ProfileRadio_Checked restyles all six
        /// slots.
        /// </summary>
        private void ProfileRadio_UnChecked(object sender, RoutedEventArgs e)
        {
            if (IsActive)
            {
                RadioButton ProfileRB = (RadioButton)sender;
                if (ProfileRB.Style == (Style)FindResource("ProfileAddRadioButton")) return;
                if (ProfileRB.Style != (Style)FindResource("ProfileRadioButtonIII"))
                {
                    ProfileRB.Style = (Style)FindResource("ProfileRadioButton");
                }
            }
        }

        /// <summary>
        /// Steps one colour channel by 1. Convert.ToByte throws OverflowException outside 0..255,
        /// so 255 + 1 is caught and becomes "255", and 0 - 1 becomes "0". Text that is not a number
        /// also ends up at the limit for that direction.
        /// </summary>
        private void RGBColor_Click(object sender, RoutedEventArgs e)
        {
            Button RGBBTN = (Button)sender;
            if (RGBBTN.Name == "RU")
            {
                try { RT.Text = Convert.ToByte(Convert.ToByte(RT.Text) + 1).ToString(); } catch (Exception) { RT.Text = "255"; }
            }
            else if (RGBBTN.Name == "RD")
            {
                try { RT.Text = Convert.ToByte(Convert.ToByte(RT.Text) - 1).ToString(); } catch (Exception) { RT.Text = "0"; }
            }
            else if (RGBBTN.Name == "GU")
            {
                try { GT.Text = Convert.ToByte(Convert.ToByte(GT.Text) + 1).ToString(); } catch (Exception) { GT.Text = "255"; }
            }
            else if (RGBBTN.Name == "GD")
            {
                try { GT.Text = Convert.ToByte(Convert.ToByte(GT.Text) - 1).ToString(); } catch (Exception) { GT.Text = "0"; }
            }
            else if (RGBBTN.Name == "BU")
            {
                try { BT.Text = Convert.ToByte(Convert.ToByte(BT.Text) + 1).ToString(); } catch (Exception) { BT.Text = "255"; }
            }
            else if (RGBBTN.Name == "BD")
            {
                try { BT.Text = Convert.ToByte(Convert.ToByte(BT.Text) - 1).ToString(); } catch (Exception) { BT.Text = "0"; }
            }
            // Repaints with the new channel values. This throws if another channel box does not
            // hold a valid byte.
            PathColor(Convert.ToByte(RT.Text), Convert.ToByte(GT.Text), Convert.ToByte(BT.Text)); 
        }

        /// <summary>
        /// Shared handler for the R, G and B boxes. It is ignored until LoadDone is set.
        /// </summary>
        private void RGBColor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (LoadDone)
            {
                Regex regex = new Regex(@"[^0-9]");
                TextBox RGBText = (TextBox)sender;
                try 
                {
                    // Setting Text to the stripped value raises this handler again with digits
                    // only. The first pass then goes on using the stripped text.
                    RGBText.Text = regex.Replace(RGBText.Text, "");
                    // A value above 255, such as "300", makes Convert.ToByte throw, and the box is
                    // reset to "0".
                    PathColor(Convert.ToByte(RT.Text), Convert.ToByte(GT.Text), Convert.ToByte(BT.Text));
                    RGBT.Text = String.Format("{0:X2}", Convert.ToByte(RT.Text)) + String.Format("{0:X2}", Convert.ToByte(GT.Text)) + String.Format("{0:X2}", Convert.ToByte(BT.Text));
                }
                catch (Exception) { RGBText.Text = "0"; }
                // Runs after the try as well, so the hex box also reflects a channel reset by the
                // catch. Example: 255, 128, 0 gives "FF8000".
                RGBT.Text = String.Format("{0:X2}", Convert.ToByte(RT.Text)) + String.Format("{0:X2}", Convert.ToByte(GT.Text)) + String.Format("{0:X2}", Convert.ToByte(BT.Text));
            }
        }

        /// <summary>
        /// Parses the six-digit hex box back into the three decimal channel boxes. It is ignored
        /// until LoadDone is set.
        /// </summary>
        private void RGBHexColor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (LoadDone)
            {
                Regex regex = new Regex(@"[^A-Fa-f0-9]");
                TextBox RGBText = (TextBox)sender;
                try
                {
                    RGBText.Text = regex.Replace(RGBText.Text, "");
                    // Detaching RGBColor_TextChanged stops the three channel writes from
                    // re-entering it. Otherwise it would rewrite the hex box while that box is
                    // still being parsed.
                    RT.TextChanged -= RGBColor_TextChanged;
                    GT.TextChanged -= RGBColor_TextChanged;
                    BT.TextChanged -= RGBColor_TextChanged;
                    // Each pair is parsed on its own, and a pair past the end of the text falls
                    // back to "0". Example: "FF80" gives R 255, G 128, B 0, because Substring(4,
                    // 2) throws.
                    try { RT.Text = Convert.ToByte(RGBText.Text.Substring(0, 2), 16).ToString(); } catch (Exception) { RT.Text = "0"; }
                    try { GT.Text = Convert.ToByte(RGBText.Text.Substring(2, 2), 16).ToString(); } catch (Exception) { GT.Text = "0"; }
                    try { BT.Text = Convert.ToByte(RGBText.Text.Substring(4, 2), 16).ToString(); } catch (Exception) { BT.Text = "0"; }
                    // Reattached before repainting, so later edits to the channel boxes update the
                    // hex box again.
                    RT.TextChanged += RGBColor_TextChanged;
                    GT.TextChanged += RGBColor_TextChanged;
                    BT.TextChanged += RGBColor_TextChanged;
                    PathColor(Convert.ToByte(RT.Text), Convert.ToByte(GT.Text), Convert.ToByte(BT.Text));
                }
                catch (Exception) { RGBText.Text = "000000"; }
            }
        }

        /// <summary>
        /// Shared handler for the six DPI boxes. It stores DPI/50 as one byte, so 1000 stores 20
        /// and the maximum 8200 stores 164, which fits a byte.
        /// </summary>
        private void DPITEXT_TextChanged(object sender, TextChangedEventArgs e)
        {
            Regex regex = new Regex(@"[^0-9]");
            TextBox DPIText = (TextBox)sender;
            try
            {
                // Non-digits are stripped. Empty or unparsable text falls to the catch, which sets
                // "50".
                DPIText.Text = regex.Replace(DPIText.Text, "");
                // An over-limit value is replaced with "8200" and the handler returns. The Text
                // change raises this handler again, and that pass stores 164.
                if (Convert.ToInt32(Convert.ToInt32(DPIText.Text)) > 8200)
                {
                    DPIText.Text = "8200";
                    return;
                }
                Byte x = (Byte)(Convert.ToInt32(DPIText.Text) / 50);
                // Values under 50 would store 0, so they are raised to 1, which is 50 DPI. For
                // example, "30" stores 1.
                if (x < 1) x = 1;
                // DPI1Text and DPI2Text set both axes at once: offsets 7 and 6 for DPI1, and 5 and
                // 4 for DPI2. The XT and YT boxes each set a single offset.
                if (DPIText.Name == "DPI1Text")
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] = x;
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7];
                    PathDPIBG(DPI1BG, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6]);
                    // The dial angle is -140 degrees plus the stored byte times the step. For
                    // example, a byte of 20 gives about -105.9 degrees.
                    RotateTransform rtc = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 1.707317073170731707317073170731707317073170731707317);
                    DPI1Slider.RenderTransform = rtc;
                    Write.IsEnabled = true;
                }
                else if (DPIText.Name == "DPI2Text")
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] = x;
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5];
                    PathDPIBG(DPI2BG, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4]);
                    RotateTransform rtc = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 1.707317073170731707317073170731707317073170731707317);
                    DPI2Slider.RenderTransform = rtc;
                    Write.IsEnabled = true;
                }
                else if (DPIText.Name == "DPI1XT")
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] = x;
                    RotateTransform rtc = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] * 1.707317073170731707317073170731707317073170731707317);
                    DPI1SliderX.RenderTransform = rtc;
                    // The arc's start angle follows the slider, so the arc and the knob stay
                    // aligned.
                    dpi1out.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] * 1.707317073170731707317073170731707317073170731707317;
                    Write.IsEnabled = true;
                }
                else if (DPIText.Name == "DPI1YT")
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] = x;
                    RotateTransform rtc = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 1.707317073170731707317073170731707317073170731707317);
                    DPI1SliderY.RenderTransform = rtc;
                    dpi1in.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 1.707317073170731707317073170731707317073170731707317;
                    Write.IsEnabled = true;
                }
                else if (DPIText.Name == "DPI2XT")
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] = x;
                    RotateTransform rtc = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] * 1.707317073170731707317073170731707317073170731707317);
                    DPI2SliderX.RenderTransform = rtc;
                    dpi2out.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] * 1.707317073170731707317073170731707317073170731707317;
                    Write.IsEnabled = true;
                }
                else if (DPIText.Name == "DPI2YT")
                {
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] = x;
                    RotateTransform rtc = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 1.707317073170731707317073170731707317073170731707317);
                    DPI2SliderY.RenderTransform = rtc;
                    dpi2in.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 1.707317073170731707317073170731707317073170731707317;
                    Write.IsEnabled = true;
                }
            }
            catch (Exception) { DPIText.Text = "50"; }
        }

        /// <summary>
        /// When focus leaves a DPI box, its text is snapped to a multiple of 50. For example,
        /// "1234" becomes "1200". Anything under 50, or text that cannot be parsed, becomes "50".
        /// </summary>
        private void DPITEXT_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Regex regex = new Regex(@"[^0-9]");
            TextBox DPIText = (TextBox)sender;
            try 
            { 
                DPIText.Text = regex.Replace(DPIText.Text, "");
                if (Convert.ToInt32(Convert.ToInt32(DPIText.Text)) < 50)
                {
                    DPIText.Text = "50";
                    return;
                }
                // Integer division truncates. Changing Text raises DPITEXT_TextChanged, which
                // stores the snapped value.
                DPIText.Text = (Convert.ToInt32(DPIText.Text) / 50 * 50).ToString();
            }
            catch (Exception) { DPIText.Text = "50"; }
        }

        private void ImageXY_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
        }

        /// <summary>
        /// Leaving the dial also ends a drag, even if the button is still held. Later moves
        /// therefore do not turn the knob until the next button press.
        /// </summary>
        private void ImageXY_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            // DPImouseisdown is the drag flag read by DPI1XYBG_MouseMove. Only the dial's
            // button-down and button-up handlers and this leave handler change it.
            DPImouseisdown = false;
        }

        private void ImageXY_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DPImouseisdown = true;
        }

        private void ImageXY_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DPImouseisdown = false;
        }

        /// <summary>
        /// Drags whichever DPI1 knob is under the pointer around the centre point (72, 81) of
        /// DPI1XYBG.
        /// </summary>
        private void DPI1XYBG_MouseMove(object sender, MouseEventArgs e)
        {
            if (DPImouseisdown && DPI1SliderX.IsMouseOver)
            {
                Point p = Mouse.GetPosition(DPI1XYBG);
                // Atan2 gives the direction from the pointer to the centre. Adding 270 turns it
                // into the knob's rotation angle in degrees.
                double angleRadians = Math.Atan2(81 - p.Y, 72 - p.X);
                double angleDegrees = (angleRadians / Math.PI) * 180 + 270;
                // Angles from 90 to 150 are moved up by 360, so the dial's range is one continuous
                // span from just above 220.5 to 499.
                if (angleDegrees >= 90 && angleDegrees <= 150) angleDegrees = angleDegrees + 360;
                // Angles outside this span are ignored. Just above 220.5 stores round(0.88) = 1,
                // which is 50 DPI. Just below 499 stores round(164) = 164, which is 8200 DPI.
                if (angleDegrees > 220.5 && angleDegrees < 499)
                {
                    RotateTransform rtc = new RotateTransform(angleDegrees);
                    DPI1SliderX.RenderTransform = rtc;
                    // Convert.ToInt16 rounds to the nearest step. For example, 253.15 degrees
                    // gives (253.15 - 219) / 1.7073, about 20, shown as 1000.
                    DPI1XT.Text = (Convert.ToInt16((angleDegrees - 219) / 1.707317073170731707317073170731707317073170731707317) * 50).ToString();
                    dpi1out.StartAngle = angleDegrees;
                    // Stores the same rounded step that is shown in the text box, as the X byte at
                    // offset 7.
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] = Convert.ToByte((angleDegrees - 219) / 1.707317073170731707317073170731707317073170731707317);
                    Write.IsEnabled = true;
                }
            }
            else if (DPImouseisdown && DPI1SliderY.IsMouseOver)
            {
                Point p = Mouse.GetPosition(DPI1XYBG);
                double angleRadians = Math.Atan2(81 - p.Y, 72 - p.X);
                double angleDegrees = (angleRadians / Math.PI) * 180 + 270;
                if (angleDegrees >= 90 && angleDegrees <= 150) angleDegrees = angleDegrees + 360;
                if (angleDegrees > 220.5 && angleDegrees < 499)
                {
                    RotateTransform rtc = new RotateTransform(angleDegrees);
                    DPI1SliderY.RenderTransform = rtc;
                    DPI1YT.Text = (Convert.ToInt16((angleDegrees - 219) / 1.707317073170731707317073170731707317073170731707317) * 50).ToString();
                    dpi1in.StartAngle = angleDegrees;
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] = Convert.ToByte((angleDegrees - 219) / 1.707317073170731707317073170731707317073170731707317);
                    Write.IsEnabled = true;
                }
            }
        }
    }
}
