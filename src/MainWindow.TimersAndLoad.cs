/*
 * Drives the main window's timed behaviour and its handling of device messages. Two lighting ticks
 * animate a preview panel from colors in LEDData, the battery ticks poll the device's power status
 * to set BatteryLevel and the battery icon, and a link tick starts the background load or tears
 * the view down. WndProc takes message 0xff: it relays codes 1 and 2 to owned windows and, for
 * code 4, unpacks lParam to switch profiles, pin the battery at 100 or run the link tick. The load
 * worker reads the profile block into EEPROM.EEPROMAddress.ProfileData, the active profile into
 * NowProfile and the full-charge level into BatteryFullLevel, which the battery code later uses to
 * scale readings. The two lighting ticks use the shared Count slots in different ways, so running
 * them together would mix their state. Most device requests are retried until the reply starts
 * with 0xB0.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Shell;

using SPATHAHID;
using ChildUI;
using MainPage;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;

namespace SPATHA
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 初始化
        /// <summary>
        /// Each tick moves the preview color one step toward a target color. It fades from the
        /// color in cycleRGB toward the next of 12 colors, stored three bytes apiece in LEDData.
        /// Count[0] counts steps within the fade, and Count[3] picks the target color.
        /// </summary>
        private void cycling_Tick(object sender, EventArgs e)
        {
            // s is the number of steps per fade. The Count[0] == 64 check further down must match
            // it, or the fade would overshoot or stop short of its target.
            byte r = 0, g = 0, b = 0, s = 64;
            // The step is advanced before it is used, so the first tick of a fade already shows
            // step 1 and not the start color.
            Count[0]++;
            // There are three cases per channel. If the target is zero, the value drops by
            // division. If the target is lower or equal, the value falls linearly toward it. If
            // the target is higher, the value climbs from zero toward the target, but it is held
            // at the start value until the climb passes it. Example with start 200 and target 40:
            // after 32 steps red is 200 - 160/64*32 = 120, and after 64 steps it is 40.
            if (cycleRGB[0] >= LEDData[Count[3] * 3])
            {
                // For a zero target, the start value is divided by a divisor that grows with the
                // step, so the channel drops off sharply. When that divisor works out to zero, the
                // catch yields 0.
                if (LEDData[Count[3] * 3] == 0)
                {
                    try
                    {
                        r = (byte)(cycleRGB[0] / ((cycleRGB[0] / s) * Count[0]));
                    }
                    catch (DivideByZeroException)
                    {
                        r = 0;
                    }
                }
                else r = (byte)(cycleRGB[0] - ((double)(cycleRGB[0] - LEDData[Count[3] * 3]) / s) * Count[0]);
            }
            else if ((Count[0] * LEDData[Count[3] * 3] / s) < cycleRGB[0])
                r = cycleRGB[0];
            else r = (byte)(Count[0] * LEDData[Count[3] * 3] / s);
            // Green follows the same rules as red. Example of the rising case with start 100 and
            // target 200: at step 32 the ramp 32*200/64 equals 100, which is not below the start,
            // so 100 is shown. At step 40 the ramp gives 125.
            if (cycleRGB[1] >= LEDData[Count[3] * 3 + 1])
            {
                if (LEDData[Count[3] * 3 + 1] == 0)
                {
                    try
                    {
                        g = (byte)(cycleRGB[1] / ((cycleRGB[1] / s) * Count[0]));
                    }
                    catch (DivideByZeroException)
                    {
                        g = 0;
                    }
                }
                else g = (byte)(cycleRGB[1] - ((double)(cycleRGB[1] - LEDData[Count[3] * 3 + 1]) / s) * Count[0]);
            }
            else if ((Count[0] * LEDData[Count[3] * 3 + 1] / s) < cycleRGB[1])
                g = cycleRGB[1];
            else g = (byte)(Count[0] * LEDData[Count[3] * 3 + 1] / s);
            // Blue follows the same three cases, reading the third byte of the target color.
            if (cycleRGB[2] >= LEDData[Count[3] * 3 + 2])
            {
                if (LEDData[Count[3] * 3 + 2] == 0)
                {
                    try
                    {
                        b = (byte)(cycleRGB[2] / ((cycleRGB[2] / s) * Count[0]));
                    }
                    catch (DivideByZeroException)
                    {
                        b = 0;
                    }
                }
                else b = (byte)(cycleRGB[2] - ((double)(cycleRGB[2] - LEDData[Count[3] * 3 + 2]) / s) * Count[0]);
            }
            else if ((Count[0] * LEDData[Count[3] * 3 + 2] / s) < cycleRGB[2])
                b = cycleRGB[2];
            else b = (byte)(Count[0] * LEDData[Count[3] * 3 + 2] / s);
            // After the 64th step the shown color equals the target. It becomes the start of the
            // next fade, the target index advances and the step count restarts.
            if (Count[0] == 64)
            {
                cycleRGB[0] = LEDData[Count[3] * 3];
                cycleRGB[1] = LEDData[Count[3] * 3 + 1];
                cycleRGB[2] = LEDData[Count[3] * 3 + 2];
                Count[3]++;
                Count[0] = 0;
            }
            // Only 12 colors (36 bytes of LEDData) are cycled, so the target index wraps to 0
            // after the last one.
            if (Count[3] == 12)
                Count[3] = 0;
            // The color goes to the part whose radio button is checked, tested in the order logo,
            // wheel, button. With none checked it falls back to the top panel. Each cast needs
            // IsChecked to be true or false, and a null value would throw.
            if ((bool)CLOGO.IsChecked)
                TopColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            else if ((bool)CROLL.IsChecked)
                WheelColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            else if ((bool)CBUTTON.IsChecked) SideColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            else
                TopColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
        }
        /// <summary>
        /// Breathing preview with a random color. Count[1] is the phase: 0 fades in over 128 ticks,
        /// 1 fades out and 2 is a dark pause. Count[0] is the brightness step and Count[2] counts
        /// the pause ticks.
        /// </summary>
        private void random_Tick(object sender, EventArgs e)
        {
            byte r = 0, g = 0, b = 0;
            // A new color is drawn whenever the step is 1. That holds on every pause tick and on
            // the first fade-in tick, so the draw made on that first fade-in tick is the color
            // shown. Next(0, 255) returns 0 to 254.
            if (Count[0] == 1)
            {
                Random rd = new Random();
                LEDData[0] = (byte)rd.Next(0, 255);
                LEDData[1] = (byte)rd.Next(0, 255);
                LEDData[2] = (byte)rd.Next(0, 255);
            }
            // Fading in scales each channel linearly with the step. Example: a drawn red of 200
            // shows 100 at step 64 and 200 at step 128, where the phase switches to fading out.
            if (Count[1] == 0)
            {
                Count[0]++;
                r = (byte)(Count[0] * LEDData[0] / 128);
                g = (byte)(Count[0] * LEDData[1] / 128);
                b = (byte)(Count[0] * LEDData[2] / 128);
                if (Count[0] == 128)
                    Count[1] = 1;
            }
            else if (Count[1] == 1)
            {
                // Fading out mirrors the fade in. It stops at step 1, where each channel is at
                // most 254/128 = 1, and the pause begins.
                Count[0]--;
                r = (byte)(Count[0] * LEDData[0] / 128);
                g = (byte)(Count[0] * LEDData[1] / 128);
                b = (byte)(Count[0] * LEDData[2] / 128);
                if (Count[0] == 1)
                    Count[1] = 2;
            }
            else if (Count[1] == 2)
            {
                // During the pause r, g and b stay 0, so the panel is black for 27 ticks before
                // the next fade in.
                Count[2]++;
                if (Count[2] == 27)
                {
                    Count[1] = 0;
                    Count[2] = 0;
                }
            }
            // The color goes to the same part as in the cycling preview.
            if ((bool)CLOGO.IsChecked)
                TopColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            else if ((bool)CROLL.IsChecked)
                WheelColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            else if ((bool)CBUTTON.IsChecked) SideColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
            else
                TopColor.Background = new SolidColorBrush(Color.FromRgb(r, g, b));
        }
        /// <summary>
        /// Does anything only if the stored full level is at least 100 and above the reading passed
        /// in temp[4]. It re-reads the power status. If the fresh reading is above 90 and below the
        /// stored level, it adopts that reading as the new full level and writes a series of device
        /// values scaled by it.
        /// </summary>
        private void WriteBatteryFullLevel(byte[] temp)
        {
            if (BatteryFullLevel >= 100 && BatteryFullLevel > temp[4])
            {
                int count = 0, try11 = 0;
                // The outer loop makes a single pass; try11 only counts that pass.
                while (try11 < 1)
                {
                    count = 0;
                    // Polls up to 200 times for a reply starting with 0xB0. After that, temp holds
                    // the last reply, and the check below decides whether anything is written.
                    do
                    {
                        count++;
                        temp = Functions.GetPowerStatus(DevicePath);
                    }
                    while (count != 200 && temp[0] != 0xB0);

                    // Example: a stored level of 100 and a fresh reading of 95 pass this check. A
                    // reading of 90 or less, or a poll that never got 0xB0, leaves everything
                    // unchanged.
                    if (temp[0] == 0xB0 && BatteryFullLevel > temp[4] && temp[4] > 90)
                    {
                        // Set before the writes below, which scale their values by it. A retry
                        // replaces temp with the failed reply, so they read the level from here.
                        BatteryFullLevel = temp[4];
                        count = 0;
                        do
                        {
                            count++;
                            // Each write is retried up to 300 times until the reply starts with
                            // 0xB0. A write that never succeeds is not reported, and the next
                            // write still runs. This first value is the full level less 5, e.g. 90
                            // for a level of 95.
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xD6, 0x00, (byte)(BatteryFullLevel - 5) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            // BatteryFullLevel / 100 is a fraction here, so a level of 95 sends 14
                            // * 0.95 = 13.3, cut to 13 by the byte cast. The next write sends 38
                            // from 40.
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xE7, 0x00, (byte)(14 * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xE8, 0x00, (byte)(40 * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);

                        // na comes from the per10 to per30 buttons, checked in that order, and is
                        // 20 when none is checked. The five 0xCB writes with indexes 1 to 5 send
                        // it scaled, e.g. 20 at level 95 sends 19.
                        byte na = 20;
                        if ((bool)per10.IsChecked)
                            na = 10;
                        else if ((bool)per15.IsChecked)
                            na = 15;
                        else if ((bool)per20.IsChecked)
                            na = 20;
                        else if ((bool)per25.IsChecked)
                            na = 25;
                        else if ((bool)per30.IsChecked)
                            na = 30;
                        count = 0;
                        do
                        {
                            count++;
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xCB, 0x01, (byte)(na * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xCB, 0x02, (byte)(na* (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xCB, 0x03, (byte)(na * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xCB, 0x04, (byte)(na * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xCB, 0x05, (byte)(na * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);
                        count = 0;
                        do
                        {
                            count++;
                            // Index 6 always uses 20, not the selected percentage.
                            temp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDE, 0xCB, 0x06, (byte)(20 * (BatteryFullLevel / 100)) }, DevicePath, 0x0C, 0, Delay);
                        }
                        while (count != 300 && temp[0] != 0xB0);

                        // Sent once after all scaled values are written, and its reply is not
                        // checked.
                        Functions.SetFeature(new byte[5] { 0x0C, 0xC4, 0x00, 0x00, 0x00 }, DevicePath);
                    }
                    try11++;
                }
            }
        }
        /// <summary>
        /// Shows BatteryLevel as text and picks one of five static icons by threshold: 75 and up,
        /// 40, 14, 5 and 0. For example, 39 shows the 20_39 image. A negative level changes only
        /// the text.
        /// </summary>
        private void UpdateBattery()
        {
            BatteryT.Content = BatteryLevel + "%";
            if (BatteryLevel >= 75)
                LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/80_99/99_5.png", UriKind.Absolute), Color11);
            else if (BatteryLevel >= 40)
                LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/40_79/79_4.png", UriKind.Absolute), Color11);
            else if (BatteryLevel >= 14)
                LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/20_39/39_3.png", UriKind.Absolute), Color11);
            else if (BatteryLevel >= 5)
                LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/0_19/19_2.png", UriKind.Absolute), Color11);
            else if (BatteryLevel >= 0)
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/0_19/19_1.png", UriKind.Absolute), Color11);
        }
        //Timer==============================================================
        private void BatteryCheck_Tick(object sender, EventArgs e)
        {
            // Every tick resets the interval to ten minutes, so only the first check can come at
            // whatever interval the timer started with. Checks are skipped while the load worker
            // is busy or the window is maximized.
            BatteryCheck.Interval = new TimeSpan(0, 0, 10, 0, 0);
            if (!Load.IsBusy)
            {
                if (WindowState == WindowState.Normal || WindowState == WindowState.Minimized)
                {
                    // Write.IsEnabled is saved here and put back after the pages are reloaded, on
                    // every path that reloads them.
                    bool writable = Write.IsEnabled;
                    byte[] temp;
                    int count = 0;
                    do
                    {
                        count++;
                        // Polls up to 50 times. Without a 0xB0 reply, this check gives up until
                        // the next tick and leaves the level as it was.
                        temp = Functions.GetPowerStatus(DevicePath);
                    } while (count != 50 && temp[0] != 0xB0);
                    if (temp[0] != 0xB0)
                        return;
                    //1824
                    if (DevicePath.ToUpper().Contains("1824"))
                    {
                        // For this device, temp[6] == 1 takes the charging path. The level is
                        // reset and taken straight from the raw reading temp[4], without scaling,
                        // and the animation runs while the level is below 100. A reading of 100 or
                        // more shows 100, stops the animation and returns.
                        if (temp[6] == 1)
                        {
                            BatteryLevel = 0;
                            if (temp[4] >= 100)
                            {
                                BatteryLevel = 100;
                                BatteryAnime.Stop();
                                LoadPowerPage();
                                LoadLightPage();
                                Write.IsEnabled = writable;
                                return;
                            }
                            else
                            if (temp[4] >= 100)
                                BatteryLevel = 100;
                            else if (BatteryLevel < 100 && BatteryLevel < temp[4])
                                BatteryLevel = temp[4];
                            if (temp[6] == 1 && BatteryLevel < 100)
                                BatteryAnime.Start();
                            else BatteryAnime.Stop();
                            // The pages are reloaded here and again after the device branches.
                            LoadPowerPage();
                            LoadLightPage();
                        }
                        else
                        {
                            // When not charging, the shown level never rises. BatteryFullLevel is
                            // a double, so a full level of 95 scales a reading of 95 to 100.
                            if (temp[4] * (100 / BatteryFullLevel) < BatteryLevel)
                            {
                                // Only a scaled reading below the shown level gets here, and the
                                // level then drops to the raw reading, not the scaled one. Example
                                // with full level 95: with 80 shown, a reading of 70 scales to
                                // about 73.7, which is below 80, so the level becomes 70.
                                if (temp[4] * (100 / BatteryFullLevel) == 100)
                                {
                                    BatteryLevel = 100;
                                    BatteryAnime.Stop();
                                    LoadPowerPage();
                                    LoadLightPage();
                                }
                                else if ((temp[4] * (100 / BatteryFullLevel)) > 100)
                                {
                                    BatteryLevel = 100;
                                    BatteryAnime.Stop();
                                    LoadPowerPage();
                                    LoadLightPage();
                                }
                                else
                                {
                                    if (BatteryLevel > temp[4])
                                        BatteryLevel = temp[4];
                                    BatteryAnime.Stop();
                                    LoadPowerPage();
                                    LoadLightPage();
                                }
                            }
                            // The animation is stopped on every tick of this path, even when the
                            // level is unchanged.
                            BatteryAnime.Stop();
                        }
                    }
                    //1824
                    //181C
                    else if (DevicePath.ToUpper().Contains("181C"))
                    {
                        // This device is handled the same way whatever its flags. The level is
                        // rebuilt from zero each tick and becomes 100 once the scaled reading
                        // reaches 100; otherwise it takes the raw reading. Example with full level
                        // 95: a reading of 95 scales to 100 and shows 100, while 90 scales to
                        // about 94.7 and shows 90.
                        BatteryLevel = 0;
                        if (temp[4]*(100/BatteryFullLevel) >= 100)
                        {
                            BatteryLevel = 100;
                            BatteryAnime.Stop();
                            LoadPowerPage();
                            LoadLightPage();
                            Write.IsEnabled = writable;
                            return;
                        }
                        else
                            if (temp[4] * (100 / BatteryFullLevel) > BatteryLevel)
                            {
                                if (temp[4] * (100 / BatteryFullLevel) >= 100)
                                {
                                    BatteryLevel = 100;
                                    BatteryAnime.Stop();
                                    LoadPowerPage();
                                    LoadLightPage();
                                    Write.IsEnabled = writable;
                                    return;
                                }
                                else if (BatteryLevel < temp[4])
                                    BatteryLevel = temp[4];
                            }
                        // For this device, the flag that starts the animation is temp[5], not
                        // temp[6].
                        if (temp[5] == 1 && BatteryLevel != 100)
                            BatteryAnime.Start();
                        else BatteryAnime.Stop();
                    }
                    //181C
                    LoadPowerPage();
                    // A device path matching neither id skips both branches and only reloads the
                    // pages.
                    LoadLightPage();
                    Write.IsEnabled = writable;
                }
            }
        }
        /// <summary>
        /// Steps through four icon frames, one per tick. BAnimeCount runs from 1 to 4 and is reset
        /// on the fourth frame, so the cycle repeats until the timer is stopped.
        /// </summary>
        private void BatteryAnime_Tick(object sender, EventArgs e)
        {
            BAnimeCount++;
            switch (BAnimeCount)
            {
                case 1:
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/80_99/99_2.png", UriKind.Absolute), Color11);
                    break;
                case 2:
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/80_99/99_3.png", UriKind.Absolute), Color11);
                    break;
                case 3:
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/80_99/99_4.png", UriKind.Absolute), Color11);
                    break;
                case 4:
                    BAnimeCount = 0;
                    LabelSet.BackGround(batteryImg, new Uri("pack://application:,,,/SPATHA;component/Resources/power/battery/80_99/99_5.png", UriKind.Absolute), Color11);
                    break;
            }
        }
        /// <summary>
        /// Slides the PApplyL label in from the left. If the active profile's button already has
        /// the ProfileRadioButtonIII style, the label is hidden and the animation stopped and reset
        /// at once instead. NowProfile 0 to 5 maps to Profile1 to Profile6, and any other value
        /// just animates.
        /// </summary>
        private void APPLYAnime_Tick(object sender, EventArgs e)
        {
            switch (NowProfile)
            {
                case 0:
                    if (Profile1.Style == (Style)FindResource("ProfileRadioButtonIII"))
                    {
                        PApplyL.Visibility = System.Windows.Visibility.Hidden;
                        APPLYAnime.Stop();
                        APPLYAnimeCount = 0;
                        return;
                    }
                    break;
                case 1:
                    if (Profile2.Style == (Style)FindResource("ProfileRadioButtonIII"))
                    {
                        PApplyL.Visibility = System.Windows.Visibility.Hidden;
                        APPLYAnime.Stop();
                        APPLYAnimeCount = 0;
                        return;
                    }
                    break;
                case 2:
                    if (Profile3.Style == (Style)FindResource("ProfileRadioButtonIII"))
                    {
                        PApplyL.Visibility = System.Windows.Visibility.Hidden;
                        APPLYAnime.Stop();
                        APPLYAnimeCount = 0;
                        return;
                    }
                    break;
                case 3:
                    if (Profile4.Style == (Style)FindResource("ProfileRadioButtonIII"))
                    {
                        PApplyL.Visibility = System.Windows.Visibility.Hidden;
                        APPLYAnime.Stop();
                        APPLYAnimeCount = 0;
                        return;
                    }
                    break;
                case 4:
                    if (Profile5.Style == (Style)FindResource("ProfileRadioButtonIII"))
                    {
                        PApplyL.Visibility = System.Windows.Visibility.Hidden;
                        APPLYAnime.Stop();
                        APPLYAnimeCount = 0;
                        return;
                    }
                    break;
                case 5:
                    if (Profile6.Style == (Style)FindResource("ProfileRadioButtonIII"))
                    {
                        PApplyL.Visibility = System.Windows.Visibility.Hidden;
                        APPLYAnime.Stop();
                        APPLYAnimeCount = 0;
                        return;
                    }
                    break;
            }
            // The left margin runs from -59 on the first tick to 5 on the 65th. There the count
            // resets and the timer stops, leaving the label at 5.
            APPLYAnimeCount++;
            PApplyL.Margin = new Thickness(APPLYAnimeCount - 60, PApplyL.Margin.Top, PApplyL.Margin.Right, PApplyL.Margin.Bottom);
            if (APPLYAnimeCount == 65)
            {
                APPLYAnimeCount = 0;
                APPLYAnime.Stop();
            }
        }
        private void WirelessLink_Tick(object sender, EventArgs e)
        {
            // The timer stops itself first, so each Start from WndProc yields exactly one check.
            WirelessLink.Stop();
            // When the link is up and the no-device overlay is showing, the main view is disabled
            // and hidden behind the load bar. A fresh BackgroundWorker with progress and
            // cancellation then reads the device again, through the three handlers wired here.
            if (Wireless && nodevice.Visibility == System.Windows.Visibility.Visible)
            {
                Wireless = true;
                nodevice.Visibility = System.Windows.Visibility.Hidden;
                Button_Top.IsChecked = true;
                Main.IsEnabled = false;
                Main.Visibility = System.Windows.Visibility.Hidden;
                LoadBar.Visibility = System.Windows.Visibility.Visible;
                Load = null;
                Load = new BackgroundWorker();
                Load.WorkerReportsProgress = true;
                Load.WorkerSupportsCancellation = true;
                Load.DoWork += new DoWorkEventHandler(LoadDataProgress);
                Load.ProgressChanged += new ProgressChangedEventHandler(LoadProgressChanged);
                Load.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadProgressComplete);
                Loadper.Content = "0";
                Load.RunWorkerAsync();
            }
            else
            {
                // Otherwise the device is polled up to 100 times. With no 0xB0 reply it is treated
                // as lost: the running load is cancelled, LoadDone and Wireless are cleared, the
                // no-device overlay is shown and the window background is cleared.
                byte[] temp;
                int count = 0;
                do
                {
                    count++;
                    temp = Functions.GetPowerStatus(DevicePath);
                } while (count != 100 && temp[0] != 0xB0);
                if (temp[0] != 0xB0)
                {
                    Load.CancelAsync();
                    LoadDone = false;
                    Wireless = false;
                    nodevice.Visibility = System.Windows.Visibility.Visible;
                    LoadBar.Visibility = System.Windows.Visibility.Hidden;
                    Main.Visibility = System.Windows.Visibility.Hidden;
                    this.Background = null;

                    return;
                }
                else Wireless = true;
            }
        }
        //Timer==============================================================
        public void GetKey(Macro.Macro.Macrox Key)
        {
            // Passes the key to every owned window whose ToString text equals the ButtonAssigment
            // type name; other owned windows are skipped.
            WindowCollection owcol = OwnedWindows;
            for (int i1 = 0; i1 < owcol.Count; i1++)
            {
                if (owcol[i1].ToString() == "SPATHA.ButtonAssigment")
                {
                    ButtonAssigment ww = (ButtonAssigment)owcol[i1];
                    ww.GetKey(Key);
                }
            }
        }
        private IntPtr WndProc(IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only message 0xff is acted on, and handled is never set, so the result is always
            // zero. The low byte of wParam picks the action.
            if (Msg == 0xff)
            {
                WindowCollection o = OwnedWindows;
                switch ((byte)(int)wParam)
                {
                    // Codes 1 and 2 are posted on to each owned window with the same code and
                    // lParam.
                    case 1:
                        for (int x = 0; o.Count > x; x++)
                            NativeMethods.PostMessage(new System.Windows.Interop.WindowInteropHelper(o[x]).Handle, 0xff, (IntPtr)1, lParam);
                        break;
                    case 2:
                        for (int x = 0; o.Count > x; x++)
                            NativeMethods.PostMessage(new System.Windows.Interop.WindowInteropHelper(o[x]).Handle, 0xff, (IntPtr)2, lParam);
                        break;
                    case 4:
                        // Code 4 carries its data in lParam, read as eight hex digits: the last
                        // four name the event and the two before them carry its value. Example:
                        // 0x0002A203 formats as "0002A203", which is event A203 with value 02, so
                        // Profile3 is checked.
                        if (LoadDone)
                        {
                            string hex = String.Format("{0:X8}", (int)lParam);
                            if (hex.Substring(4, 4) == "A203")
                            {
                                switch (Convert.ToInt32(hex.Substring(2, 2), 16))
                                {
                                    case 0: Profile1.IsChecked = true; break;
                                    case 1: Profile2.IsChecked = true; break;
                                    case 2: Profile3.IsChecked = true; break;
                                    case 3: Profile4.IsChecked = true; break;
                                    case 4: Profile5.IsChecked = true; break;
                                    case 5: Profile6.IsChecked = true; break;
                                }
                            }
                            else if (hex.Substring(4, 4) == "A803")
                            {
                                // The reading comes from digits 2 and 3. Only a reading that
                                // reaches the cap below changes BatteryLevel here; any other
                                // reading leaves it for the timed check.
                                byte[] bat = new byte[2];
                                bat[0] = Convert.ToByte(hex.Substring(2, 2), 16);
                                bat[1] = Convert.ToByte(hex.Substring(0, 2), 16);
                                if (DevicePath.ToUpper().Contains("1824"))
                                {
                                    //100% 修正
                                    //bat[0] 原始數據 需要做比率
                                    if (bat[0] * (100 / ((BatteryFullLevel - 1))) >= 104)
                                        {
                                            // This device divides by the full level minus 1.
                                            // Example with full level 95: 100/94 is about 1.064,
                                            // so a reading of 98 gives about 104.3 and the level
                                            // is pinned at 100, while 97 gives about 103.2 and is
                                            // ignored.
                                            BatteryLevel = 100;
                                            BatteryAnime.Stop();
                                            UpdateBattery();
                                            return IntPtr.Zero;
                                        }
                                }
                                else if (DevicePath.ToUpper().Contains("181C"))
                                {
                                    //100% 修正
                                    //bat[0] 原始數據 需要做比率
                                    if (bat[0] * (100 / (BatteryFullLevel)) >= 104)
                                    {
                                        // This device divides by the full level itself. At 95, a
                                        // reading of 99 gives about 104.2 and is pinned at 100,
                                        // while 98 gives about 103.2 and is ignored.
                                        BatteryLevel = 100;
                                        BatteryAnime.Stop();
                                        UpdateBattery();
                                        return IntPtr.Zero;
                                    }
                                }
                            }
                            else if (hex.Substring(4, 4) == "AA03")
                            {
                                // Value 01 sets Wireless and 00 clears it. Either way WirelessLink
                                // runs once to act on the change, and other values are ignored.
                                if (hex.Substring(2, 2) == "01")
                                {
                                    Wireless = true;
                                    WirelessLink.Start();
                                }
                                else if (hex.Substring(2, 2) == "00")
                                {
                                    Wireless = false;
                                    WirelessLink.Start();
                                }
                            }
                        }
                        else if (LoadDone == false && nodevice.Visibility == System.Windows.Visibility.Visible)
                        {
                            // Before a load has finished, only link changes are acted on, and only
                            // while the no-device overlay is showing.
                            string hex = String.Format("{0:X8}", (int)lParam);
                            if (hex.Substring(4, 4) == "AA03")
                            {
                                if (hex.Substring(2, 2) == "01")
                                {
                                    Wireless = true;
                                    WirelessLink.Start();
                                }
                                else if (hex.Substring(2, 2) == "00")
                                {
                                    Wireless = false;
                                    WirelessLink.Start();
                                }
                            }
                        }
                        break;
                }
            }
            return IntPtr.Zero;
        }
        #endregion
        //讀取進度開始更新
        private void LoadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread for each ReportProgress call. The value is capped at 100
            // because the block loop reports 100 * 76 / 75 = 101 for its last block.
            nodevice.Visibility = System.Windows.Visibility.Hidden;
            try
            {
                int per = 0;
                if (e.ProgressPercentage >= 100)
                    per = 100;
                else
                    per = e.ProgressPercentage;
                Loadper.Content = per;
            }
            catch (SystemException)
            { }
        }
        //執行讀取
        private void LoadDataProgress(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. This request is sent once before reading, and its reply
            // is not checked.
            Functions.SetFeature(new byte[6] { 0x0C, 0xC4, 0x14, 0x00, 0x02, 0x00 }, DevicePath);
            if (uiload == false)
                Ch(Load.IsBusy);
            ImgCount = 0;
            ReadwriteImg.Start();

            Load.ReportProgress(0);
            // The buffer holds 38400 bytes preset to 0xFF. The loop below fills only the first
            // 1540 (77 blocks of 20), so the rest keep 0xFF.
            EEPROM.EEPROMAddress.ProfileData = new byte[38400];
            for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                EEPROM.EEPROMAddress.ProfileData[i] = 0xFF;
            byte[] CheckTemp;
            int Wfail = 0;
            // Block i1 is requested at address 256 + 20 * i1, sent low byte then high byte. Each
            // request is retried up to 150 times until the reply starts with 0xB0 and echoes both
            // address bytes. Example: block 10 is address 456, sent as 0xC8 then 0x01.
            for (int i1 = 0; i1 < 77; i1++)
            {
                Wfail = 0;
                do
                {
                    // Cancellation is checked before every attempt and ends the load with Result
                    // false.
                    if (Load.CancellationPending == true)
                    {
                        e.Result = false;
                        return;
                    }
                    else
                    {
                        Wfail++;
                        CheckTemp = Functions.HIDSetFeature(new byte[]{0x0C,0xDB,(byte)((256 + i1*20) % 256),(byte)((256+i1*20)/256),0x00},DevicePath,0x0F+1,0,Delay);
                    }
                }
                while (Wfail != 150 && (CheckTemp[0] != 0xB0 || CheckTemp[1] != (byte)((256 + i1 * 20) % 256) || CheckTemp[2] != (byte)((256 + i1 * 20) / 256)));
                // A block that never matches ends the whole load with Result false. Blocks already
                // copied stay in ProfileData.
                if (CheckTemp[0] != 0xB0 || CheckTemp[1] != (byte)((256 + i1 * 20) % 256) || CheckTemp[2] != (byte)((256 + i1 * 20) / 256))
                {
                    e.Result = false;
                    return;
                }
                else
                {
                    Load.ReportProgress(100 * (i1) / 75);
                    try
                    {
                        // Reply bytes 4 to 23 are copied to ProfileData from index 20 * i1 onward.
                        // If the reply is too short, the index error is caught and the block's
                        // remaining bytes keep their earlier values.
                        for (int i2 = i1 * 20; i2 < (i1 + 1) * 20; i2++)
                            EEPROM.EEPROMAddress.ProfileData[i2] = CheckTemp[i2 - i1 * 20 + 4];
                    }
                    catch (Exception)
                    { }
                }
            }
            // ProfileDataTemp gets its own array holding a copy of the bytes just read.
            EEPROM.EEPROMAddress.ProfileDataTemp = new byte[EEPROM.EEPROMAddress.ProfileData.Length];
            for (int i = 0; i < EEPROM.EEPROMAddress.ProfileData.Length; i++)
                EEPROM.EEPROMAddress.ProfileDataTemp[i] = EEPROM.EEPROMAddress.ProfileData[i];
            // Wfail is not reset here, so this loop's cap of 300 counts on from the last block's
            // attempts. The reply must also echo 0xC0 and 0x19.
            do
            {
                if (Load.CancellationPending == true)
                {
                    e.Result = false;
                    return;
                }
                else
                {
                    Wfail++;
                    CheckTemp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDF, 0x19, 0x00, 0x00 }, DevicePath, 0x0C, 0, Delay);
                }
            }
            while (Wfail != 300 && (CheckTemp[0] != 0xB0 || (CheckTemp[1] != 0xC0 || CheckTemp[2] != 0x19)));
            if (CheckTemp[0] != 0xB0 || CheckTemp[1] != 0xC0 || CheckTemp[2] != 0x19)
            {
                e.Result = false;
                return;
            }
            // Only the low four bits of reply byte 4 are kept. Example: 0x23 pads to "00100011",
            // and its last four digits "0011" give profile 3.
            NowProfile = CheckTemp[4];
            string a = Convert.ToString(NowProfile, 2);
            for (; 8 - a.Length > 0; a = "0" + a) ;
            NowProfile = Convert.ToByte(a.Substring(a.Length - 4, 4), 2);
            Wfail = 0;
            do
            {
                if (Load.CancellationPending == true)
                {
                    e.Result = false;
                    return;
                }
                else
                {
                    Wfail++;
                    CheckTemp = Functions.HIDSetFeature(new byte[5] { 0x0C, 0xDF, 0xD6, 0x00, 0x00 }, DevicePath, 0x0C, 0, Delay);
                }
            }
            while (Wfail != 300 && (CheckTemp[0] != 0xB0 || (CheckTemp[1] != 0xC0 || CheckTemp[2] != 0xD6)));
            if (CheckTemp[0] != 0xB0 || CheckTemp[1] != 0xC0 || CheckTemp[2] != 0xD6)
            {
                e.Result = false;
                return;
            }
            // The full-charge level is capped at 100 and stored for the battery code, which scales
            // readings by 100 / BatteryFullLevel.
            if (CheckTemp[4] > 100)
                BatteryFullLevel = 100;
            else
                BatteryFullLevel = CheckTemp[4];
            // Result is true only after the blocks, the profile and the full level have all been
            // read.
            e.Result = true;
        }
    }
}
