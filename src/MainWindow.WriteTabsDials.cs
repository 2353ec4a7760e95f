/*
 * Handles the end of the load and write background work, the worker that writes edited profile
 * bytes to the device as HID feature reports, window open and close, tab switching and the two DPI
 * dials. LoadProgressComplete either shows the no-device screen or restores profile links from
 * settings, checks the current profile's radio button, fills the pages and sends a fixed series of
 * reports before starting BatteryCheck and LinkToProgram. WriteDataProgress runs on the Load
 * worker. It sends 105 fixed profile bytes, then every byte of ProfileData that differs from
 * ProfileDataTemp. It reports progress for WriteProgressChanged and ends with a bool Result that
 * WriteProgressComplete reads. The dial handlers turn the pointer angle into an index shown as
 * index × 50, store it in the 256-byte block of NowProfile and enable Write. DevicePath,
 * NowProfile, uiload and the two EEPROM arrays are the state these parts share.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SPATHAHID;
using Macro;
using System.Windows.Threading;
using System.Security.Cryptography;
using ChildUI;
using SPATHAMouseFirmwareUpdate;
using SPATHAReceiverFirmwareUpdate;

namespace SPATHA
{
	/// <summary>
	/// MainWindow.xaml 的互動邏輯
	/// </summary>
	public partial class MainWindow : Window
	{
		#region Thread
		/// <summary>
		/// Runs when the load work ends. A false Result shows the no-device screen. If the work
		/// threw, reading Result raises TargetInvocationException and the window closes. Otherwise
		/// it rebuilds the UI from settings and profile bytes and sends a fixed series of feature
		/// reports.
		/// </summary>
		private void LoadProgressComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			ReadwriteImg.Stop();
            try
            {
                if (false == (bool)e.Result)
                {
                    try
                    {
                        Wireless = false;
                        Main.IsEnabled = true;
                        nodevice.Visibility = Visibility.Visible;
                        LoadBar.Visibility = Visibility.Hidden;
                        Main.Visibility = Visibility.Hidden;
                        Background = null;
                        Opacity = 100.0d;

                        // This is the same 0x14 report that is sent after the fixed series below
                        // and at the end of a write. Its reply is not checked.
                        Functions.SetFeature(new byte[6] { 0x0c, 0xc4, 0x14, 0x00, 0x01, 0x01 }, DevicePath);
                        // uiload becomes true only at the very end of a successful load, so Ch is
                        // invoked here only if no load has succeeded yet.
                        if (!uiload)
                        {
                            Ch.Invoke(Load.IsBusy);
                        }
                        return;
                    }
                    catch (Exception)
                    {
                        // If the UI updates or the report throw, Ch still gets the busy state, and
                        // the method returns without loading anything.
                        if (!uiload)
                        {
                            Ch.Invoke(Load.IsBusy);
                        }
                    }
                    return;      
                }
		    }
            catch (System.Reflection.TargetInvocationException)
            {
                // Reading e.Result throws this when the worker threw. The window is then closed
                // instead of showing the no-device screen.
                if (!uiload)
                {
                    Ch.Invoke(Load.IsBusy);
                }
                Close();
                return;
            }
            // Setting names count from 0 while link fields count from 1, so Profile0Link* fills
            // Profile1Link. Index 1 holds the name and index 0 the path. Only the exact string
            // TRUE enables a button, and links that are off are not cleared or hidden here.
            if (GetRegSetting("Profile0LinkON") == "TRUE")
            {
                EEPROM.EEPROMAddress.Profile1Link[1] = GetRegSetting("Profile0LinkName");
                EEPROM.EEPROMAddress.Profile1Link[0] = GetRegSetting("Profile0LinkPath");
                P1.IsEnabled = true;
                P1.Visibility = Visibility.Visible;
            }
            if (GetRegSetting("Profile1LinkON") == "TRUE")
            {
                EEPROM.EEPROMAddress.Profile2Link[1] = GetRegSetting("Profile1LinkName");
                EEPROM.EEPROMAddress.Profile2Link[0] = GetRegSetting("Profile1LinkPath");
                P2.IsEnabled = true;
                P2.Visibility = Visibility.Visible;
            }
            if (GetRegSetting("Profile2LinkON") == "TRUE")
            {
                EEPROM.EEPROMAddress.Profile3Link[1] = GetRegSetting("Profile2LinkName");
                EEPROM.EEPROMAddress.Profile3Link[0] = GetRegSetting("Profile2LinkPath");
                P3.IsEnabled = true;
                P3.Visibility = Visibility.Visible;
            }
            if (GetRegSetting("Profile3LinkON") == "TRUE")
            {
                EEPROM.EEPROMAddress.Profile4Link[1] = GetRegSetting("Profile3LinkName");
                EEPROM.EEPROMAddress.Profile4Link[0] = GetRegSetting("Profile3LinkPath");
                P4.IsEnabled = true;
                P4.Visibility = Visibility.Visible;
            }
            if (GetRegSetting("Profile4LinkON") == "TRUE")
            {
                EEPROM.EEPROMAddress.Profile5Link[1] = GetRegSetting("Profile4LinkName");
                EEPROM.EEPROMAddress.Profile5Link[0] = GetRegSetting("Profile4LinkPath");
                P5.IsEnabled = true;
                P5.Visibility = Visibility.Visible;
            }
            if (GetRegSetting("Profile5LinkON") == "TRUE")
            {
                EEPROM.EEPROMAddress.Profile6Link[1] = GetRegSetting("Profile5LinkName");
                EEPROM.EEPROMAddress.Profile6Link[0] = GetRegSetting("Profile5LinkPath");
                P6.IsEnabled = true;
                P6.Visibility = Visibility.Visible;
            }
            // NowProfile 0 to 4 selects Profile1 to Profile5. Any other value, including
            // out-of-range ones, selects Profile6.
            switch (NowProfile)
			{
				case 0:
					Profile1.Style = (Style)FindResource("ProfileRadioButtonIII");
					Profile1.IsChecked = true;
					break;
				case 1:
					Profile2.Style = (Style)FindResource("ProfileRadioButtonIII");
					Profile2.IsChecked = true;
					break;
				case 2:
					Profile3.Style = (Style)FindResource("ProfileRadioButtonIII");
					Profile3.IsChecked = true;
					break;
				case 3:
					Profile4.Style = (Style)FindResource("ProfileRadioButtonIII");
					Profile4.IsChecked = true;
					break;
				case 4:
					Profile5.Style = (Style)FindResource("ProfileRadioButtonIII");
					Profile5.IsChecked = true;
					break;
				default:
					Profile6.Style = (Style)FindResource("ProfileRadioButtonIII");
					Profile6.IsChecked = true;
					break;
			}
			LoadProfileName();
			LoadCalPage();
			LoadPerformancePage();
			LoadPowerPage();

			LoadBar.Visibility = Visibility.Hidden;
			Main.IsEnabled = true;
			Main.Visibility = Visibility.Visible;
			// Write starts disabled after a load. The dial handlers in this file enable it again
			// when a value is edited.
			Write.IsEnabled = false;
            // These reports go out in this order with a DelayTime(50) pause after each. The bytes
            // are fixed, and SetFeature gives no reply to check.
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xd6, 0x00, 0x56, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xd7, 0x00, 0xff, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xd8, 0x00, 0x00, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xd9, 0x00, 0x00, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xda, 0x00, 0xff, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xdb, 0x00, 0x36, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xdc, 0x00, 0x00, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xdd, 0x00, 0x00, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xde, 0x00, 0xff, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xdf, 0x00, 0x00, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xe7, 0x00, 0x0e, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[7] { 0x0c, 0xde, 0xe8, 0x00, 0x27, 0x00, 0x00 }, DevicePath);
            Functions.DelayTime(50);
            Functions.SetFeature(new byte[6] { 0x0C, 0xc4, 0x14, 0x00, 0x01, 0x01 }, DevicePath);
            Functions.DelayTime(50);
            // HIDSetFeature returns the device reply, which is ignored here.
            Functions.HIDSetFeature(new byte[5] { 0x0c, 0xc4, 0x00, 0x00, 0x00 }, DevicePath, 0x0C, 0, Delay);
            MainPage.LabelSet.BackGround(this, new Uri("pack://application:,,,/SPATHA;component/Resources/STATUS_GridBG.png", UriKind.Absolute));
            
            LoadDone =true;
            // TimeSpan(0, 0, 0, 0, 1) is one millisecond, so the first battery check runs almost
            // at once after Start.
            BatteryCheck.Interval = new TimeSpan(0, 0, 0, 0, 1);
            BatteryCheck.Start();
			if (!uiload)
			{
				// Checking Buttons raises Tab_Checked, which loads the button page and polls the
				// device. This happens only on the first successful load.
				Buttons.IsChecked = true;
				Ch.Invoke(Load.IsBusy);
			}
			LinkToProgram.Start();
			// It is set last so that every branch above still sees the first-load state.
			uiload = true;
		}

		/// <summary>
		/// Runs on the UI thread for each ReportProgress call. The label shows the bare number
		/// without a percent sign.
		/// </summary>
		private void WriteProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			Loadper.Content = e.ProgressPercentage;
		}

		/// <summary>
		/// Runs on the Load worker thread. Each byte is sent as a five-byte 0xDE report carrying
		/// the low address byte, the high address byte and the value. It is retried until the
		/// device accepts it. Result is true only when every write succeeds. Cancellation, an empty
		/// reply or a refused byte end the work with false.
		/// </summary>
		private void WriteDataProgress(object sender, DoWorkEventArgs e)
		{
            #region 縮短寫EEPROM的時間
            // This is sent before any write. The completion handler and the empty-reply path of
            // the second pass send the same report ending in 0x01, 0x01 instead of 0x02, 0x00.
            Functions.SetFeature(new byte[6] { 0x0c, 0xc4, 0x14, 0x00, 0x02, 0x00 }, DevicePath);
            ImgCount = 0;
            ReadwriteImg.Start();
            Load.ReportProgress(0);
            byte[] buffer;
            // The two counting loops compare all 32256 entries. Example: 45 changed bytes plus the
            // 105 fixed writes give ALL = 150.
            int ALL = 0;//要寫入的資料的數量 才能換算百分比%
            int n;
            int m;
            //筆數換算%數        
            for (int i = 0; i < 1536; i++)
            {
                if (EEPROM.EEPROMAddress.ProfileDataTemp[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    ALL = ALL + 1;
                }
            }
            for (int i = 1536; i < 32256; i++)
            {
                if (EEPROM.EEPROMAddress.ProfileDataTemp[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    ALL = ALL + 1;
                }
            }
            //寫入
            n = 0;
            m = 0;
            // 75 + 30 equals the 105 fixed writes of the three blocks below: five profiles times
            // seven bytes, three times. Because of it, ALL is never zero in the divisions.
            ALL = ALL + 75 + 30;
            // First fixed block. For i from 1 to 5, j 0..5 send data offsets 19..24 and j = 6
            // sends offset 17 of the block 256 × (i − 1), so only the first five profile blocks
            // are covered. The device address is the data index plus 256. Example: i = 1, j = 0
            // sends ProfileData[19] to 0x0113, so the low byte is 0x13 and the high byte 0x01.
            // These bytes are sent whether they changed or not, and ProfileDataTemp is not updated
            // for them.
            for (int i = 1; i < 6; i++)
            {
                n = 0;
                for (int j = 0; j < 7; j++)
                {
                    n = 0;
                    if(j == 6)
                    {
                        // Each byte gets at most 1000 attempts, and a cancel request is checked
                        // before every attempt. A write is done when the reply starts with 0xB0
                        // and echoes the address behind 0xC1, at [2] and [3], as the 0xDF reads
                        // echo it behind 0xC0. An empty reply ends the attempts.
                        do
                        {
                            if (Load.CancellationPending)
                            {
                                e.Result = false;
                                return;
                            }
                            n = n + 1;
                            buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((256 * i + 17) % 256), (byte)((256 * i + 17) / 256), EEPROM.EEPROMAddress.ProfileData[256 * (i - 1) + 17] }, DevicePath, 0x0C, 0, Delay);
                        } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((256 * i + 17) % 256) || buffer[3] != ((256 * i + 17) / 256)));
                    }
                    else
                    {
                        do
                        {
                            if (Load.CancellationPending)
                            {
                                e.Result = false;
                                return;
                            }
                            n = n + 1;
                            buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((256 * i + 19 + j) % 256), (byte)((256 * i + 19 + j) / 256), EEPROM.EEPROMAddress.ProfileData[256 * (i - 1) + 19 + j] }, DevicePath, 0x0C, 0, Delay);
                        } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((256 * i + 19 + j) % 256) || buffer[3] != ((256 * i + 19 + j) / 256)));
                    }
                    // An empty reply cancels, and a failed byte ends the whole write with Result
                    // false. Bytes already sent stay written on the device.
                    if (buffer.Length == 0)
                    {
                        Load.CancelAsync();
                        e.Result = false;
                        return;
                    }
                    if (buffer[0] != 0xB0)
                    {
                        e.Result = false;
                        return;
                    }
                    m = m + 1;
                    // After the three fixed blocks m reaches 105. With ALL = 150 that reports (105
                    // × 100) / 150 = 70 percent.
                    Load.ReportProgress((m * 100) / ALL);
                }
            }
            // Second fixed block. It follows the same pattern with offsets 57..62 for j 0..5 and
            // offset 55 for j = 6.
            for (int i = 1; i < 6; i++)
            {
                n = 0;
                for (int j = 0; j < 7; j++)
                {
                    n = 0;
                    if (j == 6)
                    {
                        do
                        {
                            if (Load.CancellationPending)
                            {
                                e.Result = false;
                                return;
                            }
                            n = n + 1;
                            buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((256 * (i) + 55) % 256), (byte)((256 * (i) + 55) / 256), EEPROM.EEPROMAddress.ProfileData[256 * (i - 1) + 55] }, DevicePath, 0x0C, 0, Delay);
                        } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((256 * i + 55) % 256) || buffer[3] != ((256 * i + 55) / 256)));
                    }
                    else
                    {
                        do
                        {
                            if (Load.CancellationPending)
                            {
                                e.Result = false;
                                return;
                            }
                            n = n + 1;
                            buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((256 * (i) + 57 + j) % 256), (byte)((256 * (i) + 57 + j) / 256), EEPROM.EEPROMAddress.ProfileData[256 * (i - 1) + 57 + j] }, DevicePath, 0x0C, 0, Delay);
                        } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((256 * i + 57 + j) % 256) || buffer[3] != ((256 * i + 57 + j) / 256)));
                    }
                    if (buffer.Length == 0)
                    {
                        Load.CancelAsync();
                        e.Result = false;
                        return;
                    }
                    if (buffer[0] != 0xB0)
                    {
                        e.Result = false;
                        return;
                    }
                    m = m + 1;
                    Load.ReportProgress((m * 100) / ALL);
                }
            }
            // Third fixed block. It uses offsets 95..100 for j 0..5 and offset 93 for j = 6.
            for (int i = 1; i < 6; i++)
            {
                n = 0;
                for (int j = 0; j < 7; j++)
                {
                    n = 0;
                    if (j == 6)
                    {
                        do
                        {
                            if (Load.CancellationPending)
                            {
                                e.Result = false;
                                return;
                            }
                            n = n + 1;
                            buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((256 * (i) + 93) % 256), (byte)((256 * (i) + 93) / 256), EEPROM.EEPROMAddress.ProfileData[256 * (i - 1) + 93] }, DevicePath, 0x0C, 0, Delay);
                        } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((256 * i + 93) % 256) || buffer[3] != ((256 * i + 93) / 256)));
                    }
                    else
                    {
                        do
                        {
                            if (Load.CancellationPending)
                            {
                                e.Result = false;
                                return;
                            }
                            n = n + 1;
                            buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((256 * (i) + 95 + j) % 256), (byte)((256 * (i) + 95 + j) / 256), EEPROM.EEPROMAddress.ProfileData[256 * (i - 1) + 95 + j] }, DevicePath, 0x0C, 0, Delay);
                        } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((256 * i + 95 + j) % 256) || buffer[3] != ((256 * i + 95 + j) / 256)));
                    }
                    if (buffer.Length == 0)
                    {
                        Load.CancelAsync();
                        e.Result = false;
                        return;
                    }
                    if (buffer[0] != 0xB0)
                    {
                        e.Result = false;
                        return;
                    }
                    m = m + 1;
                    Load.ReportProgress((m * 100) / ALL);
                }
            }
            // The first changed-byte pass covers indexes 0..1535 at device address 0x100 plus the
            // index, up to 0x6FF. As in the fixed blocks, a reply must echo that address at [2]
            // and [3].
            for (int i = 0; i < 1536; i++)
            {
                n = 0;
                if (EEPROM.EEPROMAddress.ProfileDataTemp[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    // Temp takes the new value before the write is confirmed. After a failed or
                    // cancelled write, the two arrays already agree at this index.
                    EEPROM.EEPROMAddress.ProfileDataTemp[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    do
                    {
                        if (Load.CancellationPending)
                        {
                            e.Result = false;
                            return;
                        }
                        n = n + 1;
                        buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((0x100 + i) % 256), (byte)((0x100 + i) / 256), EEPROM.EEPROMAddress.ProfileData[i] }, DevicePath, 0x0C, 0, Delay);
                    } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[2] != ((0x100 + i) % 256) || buffer[3] != ((0x100 + i) / 256)));
                    if (buffer.Length == 0)
                    {
                        Load.CancelAsync();
                        e.Result = false;
                        return;
                    }
                    if (buffer[0] != 0xB0 || buffer[2] != ((0x100 + i) % 256) || buffer[3] != ((0x100 + i) / 256))
                    {
                        e.Result = false;
                        return;
                    }
                    else
                    {
                        m = m + 1;
                        Load.ReportProgress((m * 100) / ALL);
                    }
                }
            }
            // The second pass uses an offset of 0x200, so addresses run from 0x0800 at i = 1536 to
            // 0x7FFF at i = 32255, and the high byte still fits. Here a reply is accepted on 0xB0
            // followed by 0xC1 at [1], with no address echo check.
            for (int i = 1536; i < 32256; i++)
            {
                n = 0;
                if (EEPROM.EEPROMAddress.ProfileDataTemp[i] != EEPROM.EEPROMAddress.ProfileData[i])
                {
                    EEPROM.EEPROMAddress.ProfileDataTemp[i] = EEPROM.EEPROMAddress.ProfileData[i];
                    do
                    {
                        if (Load.CancellationPending)
                        {
                            e.Result = false;
                            return;
                        }
                        n = n + 1;
                        buffer = Functions.HIDSetFeature(new byte[5] { 0x0c, 0xde, (byte)((0x200 + i) % 256), (byte)((0x200 + i) / 256), EEPROM.EEPROMAddress.ProfileData[i] }, DevicePath, 0x0C, 0, Delay);
                    } while (n != 1000 && buffer.Length != 0 && (buffer[0] != 0xB0 || buffer[1] != 0xc1));
                    if (buffer.Length == 0)
                    {
                        // Unlike the other empty-reply exits, this one also sends the closing 0x14
                        // report before cancelling.
                        Functions.SetFeature(new byte[6] { 0x0c, 0xc4, 0x14, 0x00, 0x01, 0x01 }, DevicePath);
                        Load.CancelAsync();
                        e.Result = false;
                        return;
                    }
                    if (buffer[0] != 0xB0 || buffer[1] != 0xc1)
                    {
                        e.Result = false;
                        return;
                    }
                    else
                    {
                        m = m + 1;
                        Load.ReportProgress((m * 100) / ALL);
                    }
                }
            }
            // Only reached after both passes have finished without an early return.
            e.Result = true;
            return;
            #endregion
        }

		/// <summary>
		/// Runs on the UI thread when the write work ends. On success it calls ENSPATHASetting,
		/// reapplies language 0 to the texts of Main's children, hides the load bar and restarts
		/// BatteryCheck.
		/// </summary>
		private void WriteProgressComplete(object sender, RunWorkerCompletedEventArgs e)
		{
            
            ReadwriteImg.Stop();
			// A false result covers device failure and cancellation alike, and a worker that threw
			// has no result to read. All of them show the no-device screen instead of the main page.
			if (e.Error != null || false == (bool)e.Result)
			{
				try
				{
					Wireless = false;
					Main.IsEnabled = true;
					nodevice.Visibility = Visibility.Visible;
					LoadBar.Visibility = Visibility.Hidden;
					Main.Visibility = Visibility.Hidden;
					Background = null;
					Opacity = 100.0d;
					Functions.SetFeature(new byte[6] { 0x0c, 0xc4, 0x14, 0x00, 0x01, 0x01 }, DevicePath);
				}
				catch (Exception)
				{

				}
				return;
			}

			// This runs only after every byte has been accepted, because any failure returned
			// above.
			Functions.ENSPATHASetting(DevicePath);
			Lan.Language.LanguageSelect(0, true);
			Lan.Language.SetText(Main.Children);
			Lan.Language.PathText();
			LoadBar.Visibility = Visibility.Hidden;
			LoadDone = true;
		    Main.IsEnabled = true;
   		    // This is the same one-millisecond first interval as after a load.
   		    BatteryCheck.Interval = new TimeSpan(0, 0, 0, 0, 1);
            Functions.SetFeature(new byte[6] { 0x0c, 0xc4, 0x14, 0x00, 0x01, 0x01 }, DevicePath);
		    BatteryCheck.Start();
		}
		#endregion

		#region window event
		/// <summary>
		/// CancelAsync is only a request. The worker sees it at its next CancellationPending check,
		/// and closing does not wait for it. Errors from closing owned windows are swallowed, and
		/// e.Cancel is never set, so the main window closes anyway.
		/// </summary>
		private void MWindow_Closing(object sender, CancelEventArgs e)
		{
			if (Load.IsBusy)
			{
				Load.CancelAsync();
			}
			BatteryCheck.Stop();
			try
			{
				WindowCollection Windows = OwnedWindows;
				for (int i = 0; i < Windows.Count; i++)
				{
					Windows[i].Close();
				}
			}
			catch (Exception)
			{

			}
			return;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The window starts fully transparent. The failure path of LoadProgressComplete sets
			// Opacity directly.
			Opacity = 0.0d;
			UIStart.Start();
		}
		#endregion

		#region tab event
		/// <summary>
		/// Tab names are matched as strings, including the spelling Performace, so they must match
		/// the control names exactly. Exactly one of the five grids is left enabled and visible.
		/// The Lighting, Calibration and Performace branches only switch grids, while Buttons and
		/// Power also reload their page.
		/// </summary>
		private void Tab_Checked(object sender, RoutedEventArgs e)
		{
			((RadioButton)(sender)).Foreground = Color6;
			if ((sender as RadioButton).Name == "Buttons")
			{
				// The button page is reloaded every time its tab is chosen, and the power page
				// likewise in the Power branch below.
				LoadButtonPage();
				SetGridENVi(ButtonsGrid, true, Visibility.Visible);
				SetGridENVi(PerformanceGrid, false, Visibility.Hidden);
				SetGridENVi(PowerGrid, false, Visibility.Hidden);
				SetGridENVi(LightingGrid, false, Visibility.Hidden);
				SetGridENVi(CalibrationGrid, false, Visibility.Hidden);
            }
            else if ((sender as RadioButton).Name == "Performace")
			{
				SetGridENVi(ButtonsGrid, false, Visibility.Hidden);
				SetGridENVi(PerformanceGrid, true, Visibility.Visible);
				SetGridENVi(PowerGrid, false, Visibility.Hidden);
				SetGridENVi(LightingGrid, false, Visibility.Hidden);
				SetGridENVi(CalibrationGrid, false, Visibility.Hidden);
            }
			else if ((sender as RadioButton).Name == "Lighting")
			{
				SetGridENVi(ButtonsGrid, false, Visibility.Hidden);
				SetGridENVi(PerformanceGrid, false, Visibility.Hidden);
				SetGridENVi(PowerGrid, false, Visibility.Hidden);
				SetGridENVi(LightingGrid, true, Visibility.Visible);
				SetGridENVi(CalibrationGrid, false, Visibility.Hidden);
			}
			else if ((sender as RadioButton).Name == "Calibration")
            {
				SetGridENVi(ButtonsGrid, false, Visibility.Hidden);
				SetGridENVi(PerformanceGrid, false, Visibility.Hidden);
				SetGridENVi(PowerGrid, false, Visibility.Hidden);
				SetGridENVi(LightingGrid, false, Visibility.Hidden);
				SetGridENVi(CalibrationGrid, true, Visibility.Visible);
            }
			else if ((sender as RadioButton).Name == "Power")
			{
				SetGridENVi(ButtonsGrid, false, Visibility.Hidden);
				SetGridENVi(PerformanceGrid, false, Visibility.Hidden);
				SetGridENVi(PowerGrid, true, Visibility.Visible);
				SetGridENVi(LightingGrid, false, Visibility.Hidden);
				SetGridENVi(CalibrationGrid, false, Visibility.Hidden);
				LoadPowerPage();
			}
			// Sends the request and reads the reply up to 200 times, stopping at the first reply
			// that starts with 0xB0. After 200 failures the last reply is still used below.
			int i = 0;
			byte[] buffer;
			do
			{
				i++;
				Functions.SetFeature(new byte[5] { 0x0C, 0xC4, 0x06, 0x02, 0x02 }, DevicePath);
				buffer = Functions.GetFeature(0x0C, DevicePath, 0x0805);
			} while (i != 200 && buffer[0] != 0xB0);
            
            
            // With Profile6 checked, Lightmask is always hidden. For any other profile, it is
            // shown only when byte [2] of the reply is 0x01.
            if (Profile6.IsChecked == false)
			{
				if (buffer[0x02] == 0x01)
				{
					Lightmask.Visibility = Visibility.Visible;
				}
				else
				{
					Lightmask.Visibility = Visibility.Hidden;
                }
            }
			else
			{
				Lightmask.Visibility = Visibility.Hidden;
			}
            
        }

		private void Tab_UnChecked(object sender, RoutedEventArgs e)
		{
			((RadioButton)(sender)).Foreground = Color13;
		}
		#endregion

		#region Button Page
		/// <summary>
		/// The top and side button grids exclude each other: each handler shows one and hides the
		/// other.
		/// </summary>
		private void Button_Top_Checked(object sender, RoutedEventArgs e)
		{
			SetGridENVi(ButtonsTop, true, Visibility.Visible);
			SetGridENVi(ButtonsSide, false, Visibility.Hidden);
		}

		private void Button_Side_Checked(object sender, RoutedEventArgs e)
		{
			SetGridENVi(ButtonsSide, true, Visibility.Visible);
			SetGridENVi(ButtonsTop, false, Visibility.Hidden);
		}
		#endregion

		#region Performance Page
		private void Image_MouseEnter(object sender, MouseEventArgs e)
		{
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
		}

		/// <summary>
		/// Leaving the image ends any drag, so a button released outside the image does not leave
		/// DPImouseisdown set.
		/// </summary>
		private void Image_MouseLeave(object sender, MouseEventArgs e)
		{
			Mouse.OverrideCursor = null;
			DPImouseisdown = false;
		}

		private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Only sets the flag. The MouseMove handlers of DPI1BG and DPI2BG do the work while it
			// is true.
			DPImouseisdown = true;
		}

		private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Image tmp = (Image)sender;
			//↓背後的數學 是使用三角公式 tan@=y/x，先自訂一個原點，這邊是以旋轉鈕底部的背景圓圈的中點為原點(81,72)，循環取得滑鼠及旋轉鈕的座標，
            //再利用 Math.Atan2(y,x) 結合三角函數取得旋轉角度 "弧度"，最後透過弧度轉成角度的公式  弧度*180/Pi=角度
			if (tmp.Name == "DPI1BG")
			{
				DPImouseisdown = false;
				Point mouseposition = Mouse.GetPosition(DPI1BG);
				// The code takes the centre as X 72, Y 81. Atan2 returns −180..180, so degree runs
				// from 90 to 450. Values from 90 to 150 move to 450..510, so the dial keeps rising
				// past the lower right instead of jumping back.
				double degree = (Math.Atan2(81d - mouseposition.Y, 72d - mouseposition.X)) / Math.PI * 180d + 270.0d;
				if (90.0d <= degree && degree <= 150.0d)
				{
					degree = degree + 360.0d;
				}
				// Example: a pointer straight above the centre gives Atan2 = 90 and degree 360.
				// The index is (360 − 219) / 1.7073170731707317 ≈ 82.59, which rounds to 83 and
				// shows 4150. Straight left gives 270, index 30, shown as 1500. Below, around
				// degree 180, the value is rejected. The limits allow indexes 1 to 164, shown as
				// 50 to 8200.
				if (220 >= degree || degree >= 499.5 )
				{
					return;
				}
				// An angle above 360 draws the same as that angle less 360.
				RotateTransform rotatetransform = new RotateTransform(degree);
				DPI1Slider.RenderTransform = rotatetransform;
				DPI1Text.Text = ((Convert.ToInt16((degree - 219) / 1.7073170731707317))*50).ToString();
				// A click stores the index in the profile bytes, as a drag does in the MouseMove
				// handlers.
				EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] = Convert.ToByte((degree - 219) / 1.7073170731707317);
				// Both bytes of the pair take the same index. Convert.ToByte and Convert.ToInt16
				// round the same way, so the stored byte matches the text.
				EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] = Convert.ToByte((degree - 219) / 1.7073170731707317);
				PathDPIBG(DPI1BG, Convert.ToInt16((degree - 219) / 1.7073170731707317));
			}
			else if (tmp.Name == "DPI2BG")
            {
				DPImouseisdown = false;
				Point mouseposition = Mouse.GetPosition(DPI2BG);
				double degree = (Math.Atan2(81d - mouseposition.Y, 72d - mouseposition.X)) / Math.PI * 180d + 270.0d;
				if (90.0d <= degree && degree <= 150.0d)
				{
					degree = degree + 360.0d;
				}
				if (220 >= degree || degree >= 499.5)
				{
					return;
				}
				RotateTransform rotatetransform = new RotateTransform(degree);
				DPI2Slider.RenderTransform = rotatetransform;
				DPI2Text.Text = ((Convert.ToInt16((degree - 219) / 1.7073170731707317)) * 50).ToString();
				// DPI2 uses offsets 5 and 4 of the profile block, where DPI1 uses 7 and 6.
				EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] = Convert.ToByte((degree - 219) / 1.7073170731707317);
				EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] = Convert.ToByte((degree - 219) / 1.7073170731707317);
				PathDPIBG(DPI2BG, Convert.ToInt16((degree - 219) / 1.7073170731707317));
            }
			else if (tmp.Name == "DPI1Slider" || tmp.Name == "DPI2Slider")
			{
				// Releasing the button on the slider image itself only ends the drag.
				DPImouseisdown = false;
			}
            // This is also reached for slider releases and for any other sender. An out-of-range
            // dial click returns earlier and leaves Write as it was.
            Write.IsEnabled = true;
        }

		/// <summary>
		/// While dragging, the limits are slightly narrower than for a click: 220.5 and 499.0. The
		/// index still stays within 1..164, since a degree just under 499 gives just under 164.
		/// </summary>
		private void DPI1BG_MouseMove(object sender, MouseEventArgs e)
		{
			if (DPImouseisdown)
			{
				Point mouseposition = Mouse.GetPosition(DPI1BG);
				double degree = (Math.Atan2(81d - mouseposition.Y, 72d - mouseposition.X)) / Math.PI * 180d + 270.0d;
				if (90 <= degree && degree <= 150.0d)
				{
					degree = degree + 360.0d;
				}
				if (220.5 >= degree || degree >= 499.0)
				{
					return;
				}
				RotateTransform rotatetransform = new RotateTransform(degree);
				DPI1Slider.RenderTransform = rotatetransform;
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] = Convert.ToByte((degree - 219) / 1.7073170731707317);
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] = Convert.ToByte((degree - 219) / 1.7073170731707317);
                DPI1Text.Text= ((Convert.ToInt16((degree - 219) / 1.7073170731707317)) * 50).ToString();
				PathDPIBG(DPI1BG, Convert.ToInt16((degree - 219) / 1.7073170731707317));
                //都是除上1.7073170731707317
                Write.IsEnabled = true;
            }
		}

		/// <summary>
		/// Same as DPI1BG_MouseMove, but it writes offsets 5 and 4 and updates the DPI2 controls.
		/// </summary>
		private void DPI2BG_MouseMove(object sender, MouseEventArgs e)
		{
			if (DPImouseisdown)
			{
				Point mouseposition = Mouse.GetPosition(DPI2BG);
				double degree = (Math.Atan2(81d - mouseposition.Y, 72d - mouseposition.X)) / Math.PI * 180d + 270.0d;
				if (90.0d <= degree && degree <= 150.0d)
				{
					degree = degree + 360.0d;
				}
				if (220.5 >= degree || degree >= 499.0)
				{
					return;
				}
				RotateTransform rotatetransform = new RotateTransform(degree);
				DPI2Slider.RenderTransform = rotatetransform;
				DPI2Text.Text = ((Convert.ToInt16((degree - 219) / 1.7073170731707317)) * 50).ToString();
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] = Convert.ToByte((degree - 219) / 1.7073170731707317);
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] = Convert.ToByte((degree - 219) / 1.7073170731707317);
                PathDPIBG(DPI2BG, Convert.ToInt16((degree - 219) / 1.7073170731707317));
                Write.IsEnabled = true;
            }
		}
		#endregion
	}
}
