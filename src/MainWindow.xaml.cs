/*
 * Fills the window's controls from the byte array EEPROM.EEPROMAddress.ProfileData, where each
 * profile takes a 256-byte block and the active block starts at 256 * NowProfile. The loaders
 * cover profile names, button assignments, performance sliders, lighting and calibration, so
 * NowProfile must be set and the array filled before they run. Several loaders set a checkbox to
 * false and then true, so WPF raises its Checked event even when it was already checked. The class
 * also reads and writes string values under one per-user registry key, and shows or hides a
 * masking overlay with a message.
 */
using ChildUI;
using Lan;
using Microsoft.Expression.Shapes;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SPATHA
{
	public partial class MainWindow : Window
	{
		private const byte mouseFW = 69;

		private const byte dongleFW = 32;

		private bool DPImouseisdown;

		private double TopW;

		private double LeftW;

		private string DevicePath;

		private string DevicePath2;

		private byte NowProfile;

		private byte ProfileEN;

		private int ImgCount;

		private bool LoadDone;

		private bool Wireless;

		private CheckLoading Ch;

		private bool uiload;

		private bool calload;

		private byte BAnimeCount;

		private byte APPLYAnimeCount;

		private bool _contentLoaded;

		/// <summary>
		/// Clearing Ch first means that after the call it holds only C, not C added to earlier
		/// callbacks.
		/// </summary>
		private void setcallback(CheckLoading C)
		{
			Ch = null;
			Ch += C;
		}

		/// <summary>
		/// With mask true, the overlay maskG is shown with the given text. With mask false, the
		/// text is cleared and the overlay is Hidden, which keeps its layout space.
		/// </summary>
		public void MaskUI(bool mask, string text)
		{
			if (mask)
			{
				MaskUIText.Text = text;
				maskG.Visibility = Visibility.Visible;
			}
			else
			{
				MaskUIText.Text = string.Empty;
				maskG.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Returns true once the value is written as a string, or false if any step throws a
		/// SystemException. A null key from OpenSubKey causes a NullReferenceException, which is
		/// caught here too.
		/// </summary>
		private bool SetRegSetting(string Key, string Value)
		{
			try
			{
				// Each call builds HKCU\Software\BRIVERIA\ROG Armoury\SPATHA one level at a time.
				// CreateSubKey opens a key that already exists, so repeated calls do not fail.
				Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("BRIVERIA");
				Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("BRIVERIA", true).CreateSubKey("ROG Armoury");
				Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("BRIVERIA", true).OpenSubKey("ROG Armoury", true).CreateSubKey("SPATHA");
				Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("BRIVERIA", true).OpenSubKey("ROG Armoury", true).OpenSubKey("SPATHA", true)
					.SetValue(Key, Value);
				return true;
			}
			catch (SystemException)
			{
				return false;
			}
		}

		/// <summary>
		/// The same key chain is created before reading, so a first read on a new account does not
		/// fail on a missing path. If the value is absent, GetValue returns null and ToString
		/// throws, so "" means either missing or failed.
		/// </summary>
		private string GetRegSetting(string Key)
		{
			try
			{
				Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("BRIVERIA");
				Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("BRIVERIA", true).CreateSubKey("ROG Armoury");
				Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("BRIVERIA", true).OpenSubKey("ROG Armoury", true).CreateSubKey("SPATHA");
				return Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("BRIVERIA", true).OpenSubKey("ROG Armoury", true).OpenSubKey("SPATHA", true)
					.GetValue(Key)
					.ToString();
			}
			catch (SystemException)
			{
				return "";
			}
		}

		/// <summary>
		/// Each name is UTF-16 text in 46 bytes (23 chars) at 210 + 256 * k. The byte just before
		/// it holds the name's length in bytes, which halved gives the char count.
		/// </summary>
		private void LoadProfileName()
		{
			// One buffer is reused for all five profiles; each loop overwrites all 46 bytes.
			byte[] nameBytes = new byte[46];
			for (int i = 0; i < 46; i++)
			{
				nameBytes[i] = EEPROM.EEPROMAddress.ProfileData[210 + i];
			}
			try
			{
				// Example: a length byte of 16 keeps the first 8 chars. A length byte above 46
				// makes Remove throw ArgumentOutOfRangeException, which is caught, and the label
				// keeps its earlier content.
				Profile1.Content = Encoding.Unicode.GetString(nameBytes).Remove(EEPROM.EEPROMAddress.ProfileData[209] / 2);
				// The stored upper-case default name is shown in mixed case, while the tooltip is
				// always the fixed profile name.
				if (Profile1.Content.ToString() == "PROFILE1")
				{
					Profile1.Content = "Profile1";
				}
				Profile1.ToolTip = "Profile1";
			}
			catch (Exception)
			{
			}
			// Profile 2: same layout shifted by 256, length at 465 and text at 466.
			for (int i = 0; i < 46; i++)
			{
				nameBytes[i] = EEPROM.EEPROMAddress.ProfileData[466 + i];
			}
			try
			{
				Profile2.Content = Encoding.Unicode.GetString(nameBytes).Remove(EEPROM.EEPROMAddress.ProfileData[465] / 2);
				if (Profile2.Content.ToString() == "PROFILE2")
				{
					Profile2.Content = "Profile2";
				}
				Profile2.ToolTip = "Profile2";
			}
			catch (Exception)
			{
			}
			// Profile 3 block: length at 721, text at 722.
			for (int i = 0; i < 46; i++)
			{
				nameBytes[i] = EEPROM.EEPROMAddress.ProfileData[722 + i];
			}
			try
			{
				Profile3.Content = Encoding.Unicode.GetString(nameBytes).Remove(EEPROM.EEPROMAddress.ProfileData[721] / 2);
				if (Profile3.Content.ToString() == "PROFILE3")
				{
					Profile3.Content = "Profile3";
				}
				Profile3.ToolTip = "Profile3";
			}
			catch (Exception)
			{
			}
			// Profile 4 block: length at 977, text at 978.
			for (int i = 0; i < 46; i++)
			{
				nameBytes[i] = EEPROM.EEPROMAddress.ProfileData[978 + i];
			}
			try
			{
				Profile4.Content = Encoding.Unicode.GetString(nameBytes).Remove(EEPROM.EEPROMAddress.ProfileData[977] / 2);
				if (Profile4.Content.ToString() == "PROFILE4")
				{
					Profile4.Content = "Profile4";
				}
				Profile4.ToolTip = "Profile4";
			}
			catch (Exception)
			{
			}
			// Profile 5 block: length at 1233, text at 1234.
			for (int i = 0; i < 46; i++)
			{
				nameBytes[i] = EEPROM.EEPROMAddress.ProfileData[1234 + i];
			}
			try
			{
				Profile5.Content = Encoding.Unicode.GetString(nameBytes).Remove(EEPROM.EEPROMAddress.ProfileData[1233] / 2);
				if (Profile5.Content.ToString() == "PROFILE5")
				{
					Profile5.Content = "Profile5";
				}
				Profile5.ToolTip = "Profile5";
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Each control receives the LoadKey result for five bytes. The five offsets come from one
		/// array and are shifted by 256 * NowProfile into the active profile. In every row the
		/// final number is one less than the array's number, for example B7 with 6.
		/// </summary>
		private void LoadButtonPage()
		{
			TopB1.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B1[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B1[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B1[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B1[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B1[4] + 256 * NowProfile], 0);
			TopB2.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B2[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B2[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B2[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B2[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B2[4] + 256 * NowProfile], 1);
			TopB3.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B3[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B3[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B3[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B3[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B3[4] + 256 * NowProfile], 2);
			TopB4.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B4[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B4[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B4[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B4[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B4[4] + 256 * NowProfile], 3);
			TopB5.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B5[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B5[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B5[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B5[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B5[4] + 256 * NowProfile], 4);
			TopB6.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B6[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B6[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B6[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B6[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B6[4] + 256 * NowProfile], 5);
			// The top row continues with B13 and B14, so the numbers jump from 5 to 12.
			TopB7.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B13[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B13[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B13[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B13[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B13[4] + 256 * NowProfile], 12);
			TopB8.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B14[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B14[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B14[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B14[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B14[4] + 256 * NowProfile], 13);
			// The side buttons are not in array order: SideB2 uses B9, SideB5 uses B10 and SideB6
			// uses B8.
			SideB1.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B7[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B7[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B7[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B7[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B7[4] + 256 * NowProfile], 6);
			SideB2.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B9[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B9[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B9[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B9[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B9[4] + 256 * NowProfile], 8);
			SideB3.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B11[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B11[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B11[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B11[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B11[4] + 256 * NowProfile], 10);
			SideB4.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B12[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B12[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B12[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B12[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B12[4] + 256 * NowProfile], 11);
			SideB5.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B10[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B10[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B10[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B10[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B10[4] + 256 * NowProfile], 9);
			SideB6.Content = LoadKey(EEPROM.EEPROMAddress.ProfileData[B8[0] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B8[1] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B8[2] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B8[3] + 256 * NowProfile], EEPROM.EEPROMAddress.ProfileData[B8[4] + 256 * NowProfile], 7);
		}

		private void LoadPerformancePage()
		{
			// Codes map to slider steps: 8→1, 4→2, 2→3, 1→4, 16→5, 0→6. Any other byte leaves the
			// slider at its previous value.
			switch (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile])
			{
			case 8:
				Pslider.Value = 1.0;
				break;
			case 4:
				Pslider.Value = 2.0;
				break;
			case 2:
				Pslider.Value = 3.0;
				break;
			case 1:
				Pslider.Value = 4.0;
				break;
			case 16:
				Pslider.Value = 5.0;
				break;
			case 0:
				Pslider.Value = 6.0;
				break;
			}
			// Byte 204 of the profile uses the same code-to-step map for WPslider.
			switch (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204])
			{
			case 8:
				WPslider.Value = 1.0;
				break;
			case 4:
				WPslider.Value = 2.0;
				break;
			case 2:
				WPslider.Value = 3.0;
				break;
			case 1:
				WPslider.Value = 4.0;
				break;
			case 16:
				WPslider.Value = 5.0;
				break;
			case 0:
				WPslider.Value = 6.0;
				break;
			}
			try
			{
				// The byte is stored offset by 128, so 128 shows as 0 and 131 as 3.
				ASlider.Value = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 1] - 128;
			}
			catch (Exception)
			{
			}
			try
			{
				// One byte holds two 4-bit values. The low hex digit goes to AcSlider and the high
				// digit to DeSlider. Example: 0x3A formats as "3A", so AcSlider gets A = 10 and
				// DeSlider gets 3.
				byte accelDecel = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 12];
				AcSlider.Value = Convert.ToInt32(string.Format("{0:X2}", accelDecel).Substring(1, 1), 16);
				DeSlider.Value = Convert.ToInt32(string.Format("{0:X2}", accelDecel).Substring(0, 1), 16);
			}
			catch (Exception)
			{
			}
			// Bytes 6 and 7 being equal means a single shared value. Checking and then unchecking
			// makes sure an Unchecked event is raised even when the box was already clear.
			if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] == EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6])
			{
				DPI1ENXY.IsChecked = true;
				DPI1ENXY.IsChecked = false;
			}
			else
			{
				DPI1ENXY.IsChecked = true;
			}
			// Same rule for the pair at bytes 4 and 5, driving DPI2ENXY.
			if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] == EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4])
			{
				DPI2ENXY.IsChecked = true;
				DPI2ENXY.IsChecked = false;
			}
			else
			{
				DPI2ENXY.IsChecked = true;
			}
			// Steps of 8 from 16 to 64 map to slider values 1 to 7, that is byte / 8 - 1, so 40
			// gives 4. Other values leave BSlider unchanged.
			switch (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 201])
			{
			case 16:
				BSlider.Value = 1.0;
				break;
			case 24:
				BSlider.Value = 2.0;
				break;
			case 32:
				BSlider.Value = 3.0;
				break;
			case 40:
				BSlider.Value = 4.0;
				break;
			case 48:
				BSlider.Value = 5.0;
				break;
			case 56:
				BSlider.Value = 6.0;
				break;
			case 64:
				BSlider.Value = 7.0;
				break;
			}
		}

		private void LoadLightPage()
		{
			try
			{
				// Byte 208 is shared with LoadCalPage; only zero here checks LEDDSYNC.
				if (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] == 0)
				{
					LEDDSYNC.IsChecked = true;
				}
				else
				{
					LEDDSYNC.IsChecked = false;
				}
				// Whichever of the three zone boxes is checked is re-checked, so its Checked event
				// fires again; CLOGO wins when sync is on or none is checked. IsChecked.Value
				// throws if a box is null, which the catch absorbs.
				if (LEDDSYNC.IsChecked.Value)
				{
					CLOGO.IsChecked = false;
					CLOGO.IsChecked = true;
				}
				else if (CBUTTON.IsChecked.Value)
				{
					CBUTTON.IsChecked = false;
					CBUTTON.IsChecked = true;
				}
				else if (CROLL.IsChecked.Value)
				{
					CROLL.IsChecked = false;
					CROLL.IsChecked = true;
				}
				else if (CLOGO.IsChecked.Value)
				{
					CLOGO.IsChecked = false;
					CLOGO.IsChecked = true;
				}
				else
				{
					CLOGO.IsChecked = false;
					CLOGO.IsChecked = true;
				}
			}
			catch (Exception)
			{
			}
			// This sits outside the try, so Color1C is checked even if the block above threw.
			Color1C.IsChecked = true;
		}

		private void LoadCalPage()
		{
			// calload is true only from here to the last statement of the method.
			calload = true;
			// Mode 1 hides PresetSurfaces and also re-checks MC; modes 2 to 8 re-check only
			// CalONCheck; any other value clears both boxes.
			byte calibrationMode = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208];
			if (calibrationMode == 1)
			{
				PresetSurfaces.Visibility = Visibility.Hidden;
				// Clearing CalONCheck first lets the later true assignment raise Checked, with the
				// slider already set by then.
				if (CalONCheck.IsChecked.Value)
				{
					CalONCheck.IsChecked = false;
				}
				// Integer division truncates toward zero: 141 gives 2, 136 gives 0 and 130 gives
				// -1.
				Liftslider.Value = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 2] - 135) / 3;
				CalONCheck.IsChecked = true;
				if (MC.IsChecked.Value)
				{
					MC.IsChecked = false;
				}
				MC.IsChecked = true;
			}
			else if (calibrationMode >= 2 && calibrationMode <= 8)
			{
				// This branch leaves PresetSurfaces' visibility as it was.
				if (CalONCheck.IsChecked.Value)
				{
					CalONCheck.IsChecked = false;
				}
				Liftslider.Value = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 2] - 135) / 3;
				CalONCheck.IsChecked = true;
			}
			else
			{
				CalONCheck.IsChecked = false;
				MC.IsChecked = false;
			}
			// Reached only if nothing above threw; otherwise calload stays true.
			calload = false;
		}
	}
}
