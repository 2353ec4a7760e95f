/*
 * Fills the power page and the key and ring displays of the main window from the per-profile byte
 * image in EEPROM.EEPROMAddress.ProfileData, indexed with the shared NowProfile field: settings
 * sit at 0x100 bytes per profile and macro headers at 0x1800 bytes per profile. LoadPowerPage
 * turns BatteryLevel into a rounded percentage, a battery picture and checked radio buttons.
 * CheckLeftButton scans fourteen button slots and returns false if another slot holds the 0x01
 * pair, otherwise it shows a modal message and returns true. LoadKey decodes a stored assignment
 * into display text; when a macro header is still 0xFF locally, it reads the header from the
 * device over HID feature reports and caches it in ProfileData and ProfileDataTemp. PathDPIBG
 * picks a ring bitmap for a value from 1 to 164.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SPATHAHID;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ChildUI;
using MainPage;
using Lan;
using Macro;

namespace SPATHA
{ 
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Must run with BatteryLevel, BatteryFullLevel and NowProfile already set, since every
        /// control it touches is derived from them; it only ever sets radio buttons to checked and
        /// never clears one.
        /// </summary>
        private void LoadPowerPage()
        {
            
            // Rounds up to the next multiple of 5: a level of 73 gives 73 / 5 = 14.6, Math.Ceiling
            // makes 15, times 5 is 75, shown as "75%"; 0 stays 0 and anything that rounds above
            // 100 is clamped to 100.
            double x = BatteryLevel / 5d;
            x = Math.Ceiling(x) * 5;
            if (x > 100) { x = 100; }
             BatteryT.Content = x + "%";

            // The static picture is set only while BatteryAnime is disabled, so while it is
            // enabled batteryImg is left as it is.
            if (BatteryAnime.IsEnabled == false)
            {
                // The thresholds use the raw BatteryLevel, not the rounded text: 73 shows "75%"
                // but picks the 40_79 picture, not the one for 75 and above. A negative level
                // matches no branch and leaves the picture unchanged.
                if (BatteryLevel >= 75)
                {
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/80_99/99_5.png", UriKind.Absolute), Color11);
                }
                else if (BatteryLevel >= 40)
                {
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/40_79/79_4.png", UriKind.Absolute), Color11);
                }
                else if (BatteryLevel >= 14)
                {
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/20_39/39_3.png", UriKind.Absolute), Color11);
                }
                else if (BatteryLevel >= 5)
                {
                    // Levels 5 to 13 and 0 to 4 both draw from the 0_19 folder but use two
                    // different pictures.
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/0_19/19_2.png", UriKind.Absolute), Color11);
                }
                else if (BatteryLevel >= 0)
                {
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/0_19/19_1.png", UriKind.Absolute), Color11);
                }

            }


            // Byte 0xCA of the current profile's 0x100-byte block selects one of the min* radio
            // buttons: 1, 2 and 3 map one-to-one, 4 to 5 map to min5, 6 to 10 map to min10 and 11
            // to 255 map to minm, while 0 checks none of them.
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] == 1) min1.IsChecked = true; ;
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] == 2) min2.IsChecked = true;
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] == 3) min3.IsChecked = true;
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] >= 4 && EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] <= 5) min5.IsChecked = true;
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] > 5 && EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] <= 10) min10.IsChecked = true;
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] > 10 && EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCA] <= 0xff) minm.IsChecked = true;

            // Byte 0xCB is tested in order against a code from 0x54 to 0x59, the percentage scaled
            // by BatteryFullLevel / 100 and cast to byte, or the plain percentage; the first
            // branch that matches wins and any other value falls back to per20. With
            // BatteryFullLevel 80, byte 8 matches the 10 case because (byte)(10 * 0.8) is 8; with
            // 90, 15 * 0.9 = 13.5 truncates to 13.
            if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 0x54 || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == ((byte)(5 * (BatteryFullLevel / 100d)))) per20.IsChecked = true;
            else if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 0x55 || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == ((byte)(10 * (BatteryFullLevel / 100d))) || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 10) per10.IsChecked = true;
            else if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 0x56 || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == ((byte)(15 * (BatteryFullLevel / 100d))) || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 15) per15.IsChecked = true;
            else if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 0x57 || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == ((byte)(20 * (BatteryFullLevel / 100d))) || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 20) per20.IsChecked = true;
            else if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 0x58 || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == ((byte)(25 * (BatteryFullLevel / 100d))) || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 25) per25.IsChecked = true;
            else if (EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 0x59 || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == ((byte)(30 * (BatteryFullLevel / 100d))) || EEPROM.EEPROMAddress.ProfileData[0X0100 * NowProfile + 0xCB] == 30) per30.IsChecked = true;
            else per20.IsChecked = true;

        }


        #region 按鍵設置

        /// <summary>
        /// Returns false as soon as any of the fourteen slots B1 to B14 has both of its bytes equal
        /// to 0x01 in the current profile, unless that slot belongs to the control named by Name,
        /// so the caller's own slot never blocks itself. Only when no other slot matches does it
        /// show the Text553 message and then return true.
        /// </summary>
        private bool CheckLeftButton(string function, string Name)
        {
            // Each Bn array holds two offsets into the profile's 0x100-byte block. Example: if
            // B3's two bytes are 0x01 and Name is "TopB1", the third check returns false with no
            // dialog; with Name "TopB3" that check is passed over and scanning continues.
            if (EEPROM.EEPROMAddress.ProfileData[B1[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B1[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB1") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B2[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B2[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB2") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B3[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B3[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB3") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B4[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B4[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB4") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B5[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B5[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB5") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B6[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B6[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB6") { return false; }
            // The slot-to-name pairing stops being sequential here: B7 pairs with SideB1, B8 with
            // SideB6, B9 with SideB2, B10 with SideB5, B11 with SideB3 and B12 with SideB4, so
            // this table must stay in step with the control names when a slot is added.
            if (EEPROM.EEPROMAddress.ProfileData[B7[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B7[1] + 0x0100 * NowProfile] == 0x01 && Name != "SideB1") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B8[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B8[1] + 0x0100 * NowProfile] == 0x01 && Name != "SideB6") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B9[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B9[1] + 0x0100 * NowProfile] == 0x01 && Name != "SideB2") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B10[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B10[1] + 0x0100 * NowProfile] == 0x01 && Name != "SideB5") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B11[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B11[1] + 0x0100 * NowProfile] == 0x01 && Name != "SideB3") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B12[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B12[1] + 0x0100 * NowProfile] == 0x01 && Name != "SideB4") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B13[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B13[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB7") { return false; }
            if (EEPROM.EEPROMAddress.ProfileData[B14[0] + 0x0100 * NowProfile] == 0x01 && EEPROM.EEPROMAddress.ProfileData[B14[1] + 0x0100 * NowProfile] == 0x01 && Name != "TopB8") { return false; }


            // ShowDialog blocks until the message is closed, and setting Owner ties it to this
            // window; the true result is returned only after that.
            PopMessage popmessage = new PopMessage(Lan.Language.Text553);
            popmessage.Owner = this;
            popmessage.ShowDialog();

            return true;
        }

        /// <summary>
        /// Turns one stored assignment into the label shown for a button: Data1 picks the category,
        /// Data2 and Data3 refine it, and Num selects the macro slot for category 0x06. Unknown
        /// sub-codes inside a known category leave the empty string; only a Data1 above 0x15 gives
        /// Text656. It also returns "" after closing the window if the device does not answer a
        /// macro read.
        /// </summary>
        private string LoadKey(byte Data1, byte Data2, byte Data3, byte Data4, byte Data5, byte Num)
        {
            string text = "";
            switch (Data1)
            {
                //系統設置
                case 0x00:
                    switch (Data2)
                    {
                        case 0x00: text = Lan.Language.Text627; break;
                        case 0x01: text = Lan.Language.Text628; break;
                    }
                    break;
                //滑鼠功能
                case 0x01:
                    // Data2 must be exactly one of the single-bit values 1, 2, 4, 8 or 16; a
                    // combination such as 3 yields the empty string.
                    switch (Data2)
                    {
                        case 1: text = Lan.Language.Text630; break;
                        case 2: text = Lan.Language.Text631; break;
                        case 4: text = Lan.Language.Text632; break;
                        case 8: text = Lan.Language.Text633; break;
                        case 16: text = Lan.Language.Text634; break;
                    }
                    break;
                //鍵盤組合鍵
                case 0x02:
                    // Data2 is a modifier bit mask (bit 0 Ctrl, bit 1 Shift, bit 2 Alt, bit 3 Win)
                    // and Data3 is the key passed to Macro.GetKeyData, whose first string is
                    // appended. Example: Data2 0x05, bits 0 and 2, gives "Ctrl+Alt+" followed by
                    // that string. A Data2 above 0x0F leaves the label empty.
                    switch (Data2)
                    {
                        // With no modifier bits the label is just the key name from GetKeyData.
                        case 0x00:
                            text = Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        // For the single modifiers Ctrl, Shift, Alt and Win, Data3 0 shows the
                        // bare modifier name and a few listed Data3 values show a localized text
                        // instead; the multi-modifier cases have no such exceptions and always
                        // append the key name, even for Data3 0.
                        case 0x01:
                            switch (Data3)
                            {
                                case 27: text = Lan.Language.Text662; break;
                                case 06: text = Lan.Language.Text663; break;
                                case 25: text = Lan.Language.Text664; break;
                                case 29: text = Lan.Language.Text665; break;
                                case 0x00: text = "Ctrl"; break;
                                default: text = "Ctrl+" + Macro.Macro.GetKeyData(Data3)[0]; break;
                            }
                            break;
                        case 0x02:
                            if (Data3 == 0x00) text = "Shift";
                            else text = "Shift+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x03:
                            text = "Ctrl+Shift+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x04:
                            if (Data3 == 0x00) text = "Alt";
                            else if (Data3 == 0x3d) text = Lan.Language.Text659;
                            else text = "Alt+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x05:
                            text = "Ctrl+Alt+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x06:
                            text = "Shift+Alt+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x07:
                            text = "Ctrl+Shift+Alt+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x08:
                            switch (Data3)
                            {
                                case 0x07: text = Lan.Language.Text660; break;
                                case 0x51: text = Lan.Language.Text661; break;
                                case 0x00: text = "Win"; break;
                                default: text = "Win+" + Macro.Macro.GetKeyData(Data3)[0]; break;
                            }
                            break;
                        case 0x09:
                            text = "Ctrl+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x0A:
                            text = "Shift+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x0B:
                            text = "Ctrl+Shift+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x0C:
                            text = "Alt+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x0D:
                            text = "Ctrl+Alt+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x0E:
                            text = "Shift+Alt+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;
                        case 0x0F:
                            text = "Ctrl+Shift+Alt+Win+" + Macro.Macro.GetKeyData(Data3)[0];
                            break;

                    }
                    break;
                //多媒體
                case 0x03:
                    // Data2 is matched against fixed codes; for 0x92, 0x94, 0x8A and 0x83 Data3
                    // must also be 0x01, and for 0x23 it must be 0x02, otherwise the label is
                    // empty.
                    switch (Data2)
                    {
                        case 0xE9: text = Lan.Language.Text667; break;
                        case 0xEA: text = Lan.Language.Text668; break;
                        case 0xE2: text = Lan.Language.Text669; break;
                        case 0xCD: text = Lan.Language.Text674; break;
                        case 0xB6: text = Lan.Language.Text675; break;
                        case 0xB5: text = Lan.Language.Text676; break;
                        case 0xB0: text = Lan.Language.Text682; break;
                        case 0xB7: text = Lan.Language.Text683; break;
                        case 0x92: if (Data3 == 0x01) text = Lan.Language.Text677; else text = ""; break;
                        case 0x94: if (Data3 == 0x01) text = Lan.Language.Text678; else text = ""; break;
                        case 0x8A: if (Data3 == 0x01) text = Lan.Language.Text680; else text = ""; break;
                        case 0x83: if (Data3 == 0x01) text = Lan.Language.Text681; else text = ""; break;
                        case 0x23: if (Data3 == 0x02) text = Lan.Language.Text679; else text = ""; break;
                    }
                    break;
                //巨集編輯器
                case 0x04:
                    text = Lan.Language.Text638;
                    break;
                //Profile設置
                case 0x05:

                    // Category 0x05 leaves the label empty, as do 0x09, 0x0A, 0x0C and 0x0E to
                    // 0x15 below.
                    break;
                //宣告巨集
                case 0x06:
                    // Reads the macro header for slot Num. For profiles other than 5, a first byte
                    // of 0xFF in the local copy means the header has not been fetched yet, so it
                    // is read from the device; profile 5 is always decoded from the local copy.
                    if (NowProfile != 5)
                    {
                        // The local header index is 0x600 + 0x1800 × NowProfile + 512 × Num; with
                        // NowProfile 1 and Num 2 that is 0x1E00.
                        if (EEPROM.EEPROMAddress.ProfileData[0x600 + 0x1800 * NowProfile + 512 * Num] == 0xff)
                        {
                            // The 56-byte header arrives in two 28-byte halves: the first request
                            // addresses the header start and the second one 28 bytes further on.
                            byte[] buffer = new byte[56];
                            int count = 0;
                            byte[] back;
                            do
                            {
                                // The device address is 0x200 above the local index: for
                                // NowProfile 1 and Num 2 it is 0x2000, sent low byte first as 0x00
                                // then 0x20 after the 0x0C 0xDB prefix. The request repeats until
                                // the reply starts with 0xB0, at most 51 times, because the loop
                                // test compares count++ with 50.
                                back = Functions.HIDSetFeature(new byte[] { 0x0c, 0xdb, (byte)((0x0800 + 0x1800 * NowProfile + 512 * Num) % 256), (byte)((0x0800 + 0x1800 * NowProfile + 512 * Num) / 256), 0 }, DevicePath, 0x10, 0, Delay);
                            } while (count++ != 50 && back[0] != 0xb0);
                            // If no valid reply came, the window is closed and an empty label
                            // returned; nothing has been written to ProfileData, so a later call
                            // tries the device again.
                            if (back[0] != 0xb0) { Close(); return ""; }
                            // The payload starts at reply byte 4; bytes 4 to 31 become
                            // buffer[0..27].
                            for (int ix = 0; 28 > ix; ix++) buffer[ix] = back[ix + 4];
                            count = 0;
                            do
                            {
                                back = Functions.HIDSetFeature(new byte[] { 0x0c, 0xdb, (byte)((0x0800 + 0x1800 * NowProfile + 512 * Num + 28) % 256), (byte)((0x0800 + 0x1800 * NowProfile + 512 * Num) / 256), 0 }, DevicePath, 0x10, 0, Delay);
                            } while (count++ != 50 && back[0] != 0xb0);
                            if (back[0] != 0xb0) { Close(); return ""; }
                            // The second reply fills buffer[28..55] the same way.
                            for (int ix = 0; 28 > ix; ix++) buffer[ix + 28] = back[ix + 4];
                            // ProfileData and ProfileDataTemp receive the same 56 bytes, so unless
                            // the device itself returned 0xFF as the first byte, later calls take
                            // the local path.
                            for (int ix = 0; 56 > ix; ix++)
                            {
                                EEPROM.EEPROMAddress.ProfileData[0x0600 + 0x1800 * NowProfile + 512 * Num + ix] = buffer[ix];
                                EEPROM.EEPROMAddress.ProfileDataTemp[0x0600 + 0x1800 * NowProfile + 512 * Num + ix] = buffer[ix];
                            }
                            // Bytes 6 to 39 of the header hold the name as UTF-16 little-endian
                            // text, 34 bytes or 17 characters, and byte 5 gives its length in
                            // bytes; a length byte up to 35 fits, since 35 / 2 is 17 in integer
                            // division.
                            back = new byte[34];
                            for (int ix = 0; 34 > ix; ix++) back[ix] = buffer[ix + 6];
                            try
                            {
                                // Substring keeps the first length/2 characters, so a length byte of
                                // 10 keeps 5. A length that points past the decoded characters
                                // throws, and Text640 is shown instead.
                                text = System.Text.Encoding.Unicode.GetString(back).Substring(0, buffer[5] / 2);
                            }
                            catch (Exception) { text = Lan.Language.Text640; }
                        }
                        else
                        {
                            // Cached path: the same name bytes and length byte are taken straight
                            // from ProfileData, with no device traffic.
                            byte[] buffer = new byte[34];
                            for (int ix = 0; 34 > ix; ix++) buffer[ix] = EEPROM.EEPROMAddress.ProfileData[0X0600 + 0x1800 * NowProfile + 512 * Num + ix + 0x06];
                            try
                            {
                                text = System.Text.Encoding.Unicode.GetString(buffer).Substring(0, EEPROM.EEPROMAddress.ProfileData[0X0600 + 0x1800 * NowProfile + 512 * Num + 5] / 2);
                            }
                            catch (Exception) { text = Lan.Language.Text640; }
                        }
                    }
                    else
                    {
                        // Profile 5 skips the 0xFF check and the device read and decodes whatever
                        // the local copy holds; an unfetched header with length byte 0xFF asks for
                        // 127 characters and ends in the Text640 catch.
                        byte[] buffer = new byte[34];
                        for (int ix = 0; 34 > ix; ix++) buffer[ix] = EEPROM.EEPROMAddress.ProfileData[0X0600 + 0x1800 * NowProfile + 512 * Num + ix + 0x06];
                        try
                        {
                            text = System.Text.Encoding.Unicode.GetString(buffer).Substring(0, EEPROM.EEPROMAddress.ProfileData[0X0600 + 0x1800 * NowProfile + 512 * Num + 5] / 2);
                        }
                        catch (Exception) { text = Lan.Language.Text640; }
                    }
                    break;
                //壓力感測組合鍵
                case 0x07:
                    text = Lan.Language.Text641;
                    break;
                //壓感延遲鍵
                case 0x08:
                    text = Lan.Language.Text642;
                    break;

                case 0x09:

                    break;

                case 0x0A:

                    break;

                case 0x0B:

                    text = Lan.Language.Text755;
                    break;

                case 0x0C:

                    break;

                case 0x0D:

                    text = Lan.Language.Text740;
                    break;

                case 0x0E:

                    break;

                case 0x0F:

                    break;

                case 0x10:

                    break;

                case 0x11:

                    break;

                case 0x12:

                    break;

                case 0x13:

                    break;

                case 0x14:

                    break;

                case 0x15:

                    break;

                // Every Data1 from 0x16 upward lands here.
                default:
                    text = Lan.Language.Text656;
                    break;
            }
            return text;

        }


        #endregion

        #region 環綠光--------------------
        /// <summary>
        /// Sets X to one of the circle_redline bitmaps according to Data, which must lie between 1
        /// and 164; any other value leaves X with no image. Values 1 to 9 use circle_redline27,
        /// then each band of six steps one index down, so for 10 to 159 the index is 26 − (Data −
        /// 10) / 6: Data 100 gives 26 − 15 = 11, circle_redline11. 160 alone uses circle_redline1
        /// and 161 to 164 use circle_redline.
        /// </summary>
        private void PathDPIBG(Image X, int Data)
        {

            // Clearing first is what leaves the image empty when Data matches no case.
            X.Source = null;
            // The 1×1 bitmap keeps bp non-null, so the Dispose at the end has an object to act on
            // when no case matched.
            System.Drawing.Bitmap bp = new System.Drawing.Bitmap(1, 1);
            switch (Data)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    bp = SPATHA.Properties.Resources.circle_redline27;
                    X.Source = Source(bp);
                    break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    bp = SPATHA.Properties.Resources.circle_redline26;
                    X.Source = Source(bp);
                    break;
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                    bp = SPATHA.Properties.Resources.circle_redline25;
                    X.Source = Source(bp);
                    break;
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                    bp = SPATHA.Properties.Resources.circle_redline24;
                    X.Source = Source(bp);
                    break;
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                    bp = SPATHA.Properties.Resources.circle_redline23;
                    X.Source = Source(bp);
                    break;
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                    bp = SPATHA.Properties.Resources.circle_redline22;
                    X.Source = Source(bp);
                    break;
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                    bp = SPATHA.Properties.Resources.circle_redline21;
                    X.Source = Source(bp);
                    break;
                case 46:
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                    bp = SPATHA.Properties.Resources.circle_redline20;
                    X.Source = Source(bp);
                    break;
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                    bp = SPATHA.Properties.Resources.circle_redline19;
                    X.Source = Source(bp);
                    break;
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63:
                    bp = SPATHA.Properties.Resources.circle_redline18;
                    X.Source = Source(bp);
                    break;
                case 64:
                case 65:
                case 66:
                case 67:
                case 68:
                case 69:
                    bp = SPATHA.Properties.Resources.circle_redline17;
                    X.Source = Source(bp);
                    break;
                case 70:
                case 71:
                case 72:
                case 73:
                case 74:
                case 75:
                    bp = SPATHA.Properties.Resources.circle_redline16;
                    X.Source = Source(bp);
                    break;
                case 76:
                case 77:
                case 78:
                case 79:
                case 80:
                case 81:
                    bp = SPATHA.Properties.Resources.circle_redline15;
                    X.Source = Source(bp);
                    break;
                case 82:
                case 83:
                case 84:
                case 85:
                case 86:
                case 87:
                    bp = SPATHA.Properties.Resources.circle_redline14;
                    X.Source = Source(bp);
                    break;
                case 88:
                case 89:
                case 90:
                case 91:
                case 92:
                case 93:
                    bp = SPATHA.Properties.Resources.circle_redline13;
                    X.Source = Source(bp);
                    break;
                case 94:
                case 95:
                case 96:
                case 97:
                case 98:
                case 99:
                    bp = SPATHA.Properties.Resources.circle_redline12;
                    X.Source = Source(bp);
                    break;
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                    bp = SPATHA.Properties.Resources.circle_redline11;
                    X.Source = Source(bp);
                    break;
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                    bp = SPATHA.Properties.Resources.circle_redline10;
                    X.Source = Source(bp);
                    break;
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                    bp = SPATHA.Properties.Resources.circle_redline9;
                    X.Source = Source(bp);
                    break;
                case 118:
                case 119:
                case 120:
                case 121:
                case 122:
                case 123:
                    bp = SPATHA.Properties.Resources.circle_redline8;
                    X.Source = Source(bp);
                    break;
                case 124:
                case 125:
                case 126:
                case 127:
                case 128:
                case 129:
                    bp = SPATHA.Properties.Resources.circle_redline7;
                    X.Source = Source(bp);
                    break;
                case 130:
                case 131:
                case 132:
                case 133:
                case 134:
                case 135:
                    bp = SPATHA.Properties.Resources.circle_redline6;
                    X.Source = Source(bp);
                    break;
                case 136:
                case 137:
                case 138:
                case 139:
                case 140:
                case 141:
                    bp = SPATHA.Properties.Resources.circle_redline5;
                    X.Source = Source(bp);
                    break;
                case 142:
                case 143:
                case 144:
                case 145:
                case 146:
                case 147:
                    bp = SPATHA.Properties.Resources.circle_redline4;
                    X.Source = Source(bp);
                    break;
                case 148:
                case 149:
                case 150:
                case 151:
                case 152:
                case 153:
                    bp = SPATHA.Properties.Resources.circle_redline3;
                    X.Source = Source(bp);
                    break;
                case 154:
                case 155:
                case 156:
                case 157:
                case 158:
                case 159:
                    bp = SPATHA.Properties.Resources.circle_redline2;
                    X.Source = Source(bp);
                    break;
                case 160:
                    bp = SPATHA.Properties.Resources.circle_redline1;
                    X.Source = Source(bp);
                    break;
                case 161:
                case 162:
                case 163:
                case 164:
                    bp = SPATHA.Properties.Resources.circle_redline;
                    X.Source = Source(bp);
                    break;
            }
            // This runs after Source(bp) has already built and assigned X.Source, so the image
            // shown was produced before the bitmap is released.
            bp.Dispose();
            bp = null;
        }

        #endregion

       


        private void SetGridENVi(Grid CTL, Boolean T, System.Windows.Visibility V)
        {
            CTL.Visibility = V;
        }

        #region 旋鈕
        /// <summary>
        /// Fires whenever the sender's IsEnabled changes in either direction and moves keyboard
        /// focus to Rename; in WPF, Focus has no effect if Rename cannot take focus at that moment.
        /// </summary>
        private void TextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Rename.Focus();
        }

        #endregion
    }
}
