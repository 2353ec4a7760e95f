/*
 * Handles three groups of mouse-settings controls in the main window. All of them edit one shared
 * byte array, EEPROM.EEPROMAddress.ProfileData, where each profile owns a 256-byte block chosen by
 * NowProfile. Dragging the second DPI dial's knobs turns a pointer position into an angle and then
 * into a stored step byte. The XY checkboxes split or rejoin the X and Y steps of the first two
 * DPI levels. Picking a color-cycling preset samples twelve colors from a bitmap resource, writes
 * them into one or more 36-byte lighting blocks, and repaints the preview swatches and gradient
 * stops from the bytes just written, while the surface list and calibration checkbox set or clear
 * the byte at profile offset 208.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Markup;
using SPATHAHID;

namespace SPATHA
{
    public partial class MainWindow : Window
    {

        #region 預設亮度滑桿

        /// <summary>
        /// 外圍滑桿按鈕座標對應百分比
        /// </summary>
        private void DPI2XYBG_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs only while DPImouseisdown is set and the pointer is over one of the two knobs.
            // The outer knob X is tested first, so if both report IsMouseOver the X branch wins
            // and Y is not touched in that event.
            if (DPImouseisdown && DPI2SliderX.IsMouseOver)
            {
                // The position is measured in DPI2XYBG coordinates, and the angle is taken around
                // the point (72, 81). Adding 270 shifts the -180 to 180 degree range of Atan2 to
                // 90 to 450 degrees.
                System.Windows.Point currentPoint = Mouse.GetPosition(DPI2XYBG);

                // 滑鼠座標進行轉向度數
                double angle = (Math.Atan2(81 - currentPoint.Y, 72 - currentPoint.X)) / Math.PI * 180.0 + 270;
                // Angles from 90 to 150 are lifted by 360 to 450 to 510, so dragging past the top
                // end of the arc keeps counting upward instead of wrapping to the low end. For
                // example, 120 becomes 480, which the window below still accepts.
                if (angle >= 90 && angle <= 150)
                {
                    angle += 360;
                }
                // Only angles strictly between 220.5 and 499 move the knob, and outside this
                // window nothing is drawn or stored. The step therefore runs from 1 (220.5 gives
                // 1.5 / 1.7073 ≈ 0.88, rounded up) to 164 (just under 499 gives about 164.0).
                if (angle > 220.5 && angle < 499)
                {
                    //外圍滑桿按鈕動態轉換
                    RotateTransform rotation = new RotateTransform(angle);
                    // RotateTransform takes the angle as it is. An angle above 360 turns the knob
                    // the same as that angle minus 360, so the lifted range still draws in the
                    // right place.
                    DPI2SliderX.RenderTransform = rotation;
                    // The step is (angle − 219) / 1.7073170731707317, rounded to the nearest whole
                    // number by Convert.ToInt16, and it is shown multiplied by 50. An angle of 360
                    // gives 141 / 1.7073 ≈ 82.59, so step 83 and text 4150.
                    DPI2XT.Text = (Convert.ToInt16((angle - 219) / 1.7073170731707317) * 50).ToString();
                    dpi2out.StartAngle = angle;
                    // Offset 5 of the profile block holds the level-2 X step. Convert.ToByte
                    // rounds the same quotient, so the stored byte matches the step shown in
                    // DPI2XT.
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] = Convert.ToByte((angle - 219) / 1.7073170731707317);
                    Write.IsEnabled = true;
                }
            }
            else if (DPImouseisdown && DPI2SliderY.IsMouseOver)
            {
                // The inner knob Y uses the same angle mapping, wrap and limits as the X branch.
                // It updates DPI2YT, the dpi2in arc and profile offset 4 instead.
                System.Windows.Point currentPoint = Mouse.GetPosition(DPI2XYBG);

                // 滑鼠座標進行轉向度數
                double angle = (Math.Atan2(81 - currentPoint.Y, 72 - currentPoint.X)) / Math.PI * 180.0 + 270;
                if (angle >= 90 && angle <= 150)
                {
                    angle += 360;
                }
                if (angle > 220.5 && angle < 499)
                {
                    //內圈滑桿按鈕動態轉換
                    RotateTransform rotation = new RotateTransform(angle);
                    DPI2SliderY.RenderTransform = rotation;
                    DPI2YT.Text = (Convert.ToInt16((angle - 219) / 1.7073170731707317) * 50).ToString();
                    dpi2in.StartAngle = angle;
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] = Convert.ToByte((angle - 219) / 1.7073170731707317);
                    Write.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// DPI的XY_UI設定按鈕
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // One handler serves both the DPI1ENXY and DPI2ENXY boxes and dispatches on the
            // control's Name. A checkbox with any other name leaves everything unchanged.
            CheckBox chk = (CheckBox)sender;
            if (chk.Name == "DPI1ENXY")
            {
                D1XYE.Visibility = Visibility.Visible;
                D1XYD.Visibility = Visibility.Hidden;
                // Level 1 keeps X at offset 7 and Y at offset 6. Each text shows the stored step
                // times 50, so a byte of 32 reads 1600.
                DPI1XT.Text = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] * 50).ToString();
                DPI1YT.Text = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 50).ToString();
                // The knob angle is −140 plus step × 1.7073170731707317 degrees, so step 32 gives
                // −140 + 54.63 ≈ −85.37. The same angle becomes the matching arc's StartAngle,
                // which keeps knob and arc together when the dial is shown.
                RotateTransform rotation = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] * 1.7073170731707317);
                DPI1SliderX.RenderTransform = rotation;
                dpi1out.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] * 1.7073170731707317;
                rotation = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 1.7073170731707317);
                DPI1SliderY.RenderTransform = rotation;
                dpi1in.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 1.7073170731707317;

                // DPIV_Copy1 stays hidden while X and Y are edited separately, and
                // CheckBox_UnChecked makes it visible again.
                DPIV_Copy1.Visibility = Visibility.Hidden;
                Write.IsEnabled = true;
            }
            else if (chk.Name == "DPI2ENXY")
            {
                D2XYE.Visibility = Visibility.Visible;
                D2XYD.Visibility = Visibility.Hidden;
                // Level 2 reads offsets 5 (X) and 4 (Y), the same bytes DPI2XYBG_MouseMove writes,
                // so the dial reopens at the last dragged values.
                DPI2XT.Text = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] * 50).ToString();
                DPI2YT.Text = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 50).ToString();
                RotateTransform rotation = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] * 1.7073170731707317);
                DPI2SliderX.RenderTransform = rotation;
                dpi2out.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] * 1.7073170731707317;
                rotation = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 1.7073170731707317);
                DPI2SliderY.RenderTransform = rotation;
                dpi2in.StartAngle = -140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 1.7073170731707317;

                DPIV_Copy2.Visibility = Visibility.Hidden;
                Write.IsEnabled = true;
            }
        }

        /// <summary>
        /// DPI的XY_UI取消按鈕
        /// </summary>
        private void CheckBox_UnChecked(object sender, RoutedEventArgs e)
        {
            // Dispatches on the checkbox Name like CheckBox_Checked, but here the two tests are
            // separate ifs. A control has one Name, so at most one branch runs.
            CheckBox chk = (CheckBox)sender;

            if (chk.Name == "DPI1ENXY")
            {
                D1XYD.Visibility = Visibility.Visible;
                D1XYE.Visibility = Visibility.Hidden;
                // Rejoining the axes copies Y over X, so the single dial shows the former Y step
                // and the separate X value is lost. For example, X 40 and Y 32 both become 32,
                // shown as 1600.
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 7] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6];
                DPI1Text.Text = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 50).ToString();
                // PathDPIBG receives the level's background element and the Y step that now holds
                // for both axes.
                PathDPIBG(DPI1BG, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6]);
                // The single knob uses the same −140 + step × 1.7073170731707317 angle as the XY
                // knobs.
                RotateTransform rotation = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 6] * 1.7073170731707317);
                DPI1Slider.RenderTransform = rotation;
                DPIV_Copy1.Visibility = Visibility.Visible;
                Write.IsEnabled = true;
            }
            if (chk.Name == "DPI2ENXY")
            {
                D2XYD.Visibility = Visibility.Visible;
                D2XYE.Visibility = Visibility.Hidden;
                // Level 2 copies offset 4 over offset 5 in the same way, then redraws DPI2BG and
                // DPI2Slider from that value.
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 5] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4];
                DPI2Text.Text = (EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 50).ToString();
                PathDPIBG(DPI2BG, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4]);
                RotateTransform rotation = new RotateTransform(-140 + EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 4] * 1.7073170731707317);
                DPI2Slider.RenderTransform = rotation;
                DPIV_Copy2.Visibility = Visibility.Visible;
                Write.IsEnabled = true;
            }
        }
        #endregion
        #region 燈光循環設定

        /// <summary>
        /// EEPROM位址 位移數  L1 L2 L3 L4 L5 L6 L7 L8 L9 L10 L11 L12 共37個Byte
        /// </summary>
        private void PathcyclingData(int Add, byte[] C1, byte[] C2, byte[] C3, byte[] C4, byte[] C5, byte[] C6, byte[] C7, byte[] C8, byte[] C9, byte[] C10, byte[] C11, byte[] C12)
        {
            // Twelve RGB triples go into 36 consecutive bytes, from profile offset Add + 2 to Add
            // + 37, as red, green, blue for C1 through C12 in order. With NowProfile 1 and Add 93,
            // bytes 351 through 386 of ProfileData are written. Each array needs at least three
            // elements, and any further elements are ignored.
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2] = C1[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3] = C1[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4] = C1[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 5] = C2[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 6] = C2[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 7] = C2[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 8] = C3[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 9] = C3[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 10] = C3[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 11] = C4[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 12] = C4[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 13] = C4[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 14] = C5[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 15] = C5[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 16] = C5[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 17] = C6[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 18] = C6[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 19] = C6[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 20] = C7[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 21] = C7[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 22] = C7[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 23] = C8[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 24] = C8[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 25] = C8[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 26] = C9[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 27] = C9[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 28] = C9[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 29] = C10[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 30] = C10[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 31] = C10[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 32] = C11[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 33] = C11[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 34] = C11[2];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 35] = C12[0];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 36] = C12[1];
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 37] = C12[2];
        }

        /// <summary>
        /// 寫入循環資料
        /// </summary>
        private void SetColorCycling(System.Drawing.Bitmap B)
        {
            // Add picks which lighting block is written and, after the mode branches, which block
            // the preview reads. If none of the four mode boxes is checked, Add stays 0, nothing
            // is written, and the preview reads profile bytes 2 through 37.
            int Add = 0;    //設值EEPROM位址偏移數
            // All twelve samples come from pixel row 15, so the bitmap must be at least 16 pixels
            // high. Columns step by 9% of the width, starting at 0 and ending at Width − 1; a
            // 200-pixel bitmap gives 0, 18, 36, 54, 72, 90, 108, 126, 144, 162, 180 and 199.
            byte[] L1 = new byte[3] { B.GetPixel(0, 15).R, B.GetPixel(0, 15).G, B.GetPixel(0, 15).B };
            byte[] L2 = new byte[3] { B.GetPixel((int)(B.Width * 0.09), 15).R, B.GetPixel((int)(B.Width * 0.09), 15).G, B.GetPixel((int)(B.Width * 0.09), 15).B };
            byte[] L3 = new byte[3] { B.GetPixel((int)(B.Width * 0.18), 15).R, B.GetPixel((int)(B.Width * 0.18), 15).G, B.GetPixel((int)(B.Width * 0.18), 15).B };
            byte[] L4 = new byte[3] { B.GetPixel((int)(B.Width * 0.27), 15).R, B.GetPixel((int)(B.Width * 0.27), 15).G, B.GetPixel((int)(B.Width * 0.27), 15).B };
            byte[] L5 = new byte[3] { B.GetPixel((int)(B.Width * 0.36), 15).R, B.GetPixel((int)(B.Width * 0.36), 15).G, B.GetPixel((int)(B.Width * 0.36), 15).B };
            byte[] L6 = new byte[3] { B.GetPixel((int)(B.Width * 0.45), 15).R, B.GetPixel((int)(B.Width * 0.45), 15).G, B.GetPixel((int)(B.Width * 0.45), 15).B };
            byte[] L7 = new byte[3] { B.GetPixel((int)(B.Width * 0.54), 15).R, B.GetPixel((int)(B.Width * 0.54), 15).G, B.GetPixel((int)(B.Width * 0.54), 15).B };
            byte[] L8 = new byte[3] { B.GetPixel((int)(B.Width * 0.63), 15).R, B.GetPixel((int)(B.Width * 0.63), 15).G, B.GetPixel((int)(B.Width * 0.63), 15).B };
            byte[] L9 = new byte[3] { B.GetPixel((int)(B.Width * 0.72), 15).R, B.GetPixel((int)(B.Width * 0.72), 15).G, B.GetPixel((int)(B.Width * 0.72), 15).B };
            byte[] L10 = new byte[3] { B.GetPixel((int)(B.Width * 0.81), 15).R, B.GetPixel((int)(B.Width * 0.81), 15).G, B.GetPixel((int)(B.Width * 0.81), 15).B };
            byte[] L11 = new byte[3] { B.GetPixel((int)(B.Width * 0.9), 15).R, B.GetPixel((int)(B.Width * 0.9), 15).G, B.GetPixel((int)(B.Width * 0.9), 15).B };
            byte[] L12 = new byte[3] { B.GetPixel(B.Width - 1, 15).R, B.GetPixel(B.Width - 1, 15).G, B.GetPixel(B.Width - 1, 15).B };

            //判斷那個模式為true
            if (LEDDSYNC.IsChecked.Value)
            {
                // Synchronized mode writes the same twelve colors to the blocks at 93, 55 and 17.
                // The block at 93 is written first so TopColor and LEDData come from it, and Add
                // ends at 17, so the preview reads a block holding identical colors.
                Add = 93;
                PathcyclingData(Add, L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12);
                TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4]));
                for (int i = 0; i < LEDData.Length; i++)
                {
                    // LEDData is filled starting at offset 95, the first color byte of the block
                    // at 93 (93 + 2), for as many bytes as LEDData holds.
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                }
                Add = 55;
                PathcyclingData(Add, L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12);
                Add = 17;
                PathcyclingData(Add, L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12);
            }
            else if (CLOGO.IsChecked.Value)
            {
                // Each single-zone mode writes one block only: 93 with TopColor for CLOGO, 55 with
                // WheelColor for CROLL, and 17 with SideColor for CBUTTON.
                Add = 93;
                PathcyclingData(Add, L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12);
                TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4]));
                for (int i = 0; i < LEDData.Length; i++)
                {
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                }
            }
            else if (CROLL.IsChecked.Value)
            {
                Add = 55;
                PathcyclingData(Add, L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12);
                WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4]));
                for (int i = 0; i < LEDData.Length; i++)
                {
                    // Each LEDData start offset is the block's Add plus 2, so 57 for the block at
                    // 55 and 19 for the block at 17.
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                }
            }
            else if (CBUTTON.IsChecked.Value)
            {
                Add = 17;
                PathcyclingData(Add, L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12);
                SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4]));
                for (int i = 0; i < LEDData.Length; i++)
                {
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                }
            }
            //將資料丟入雙色通道
            if (CLOGO.IsChecked.Value || LEDDSYNC.IsChecked.Value)
            {
                // This second pass refills LEDData from the same start offsets as the branches
                // above. CLOGO and LEDDSYNC both map to 95 here, which matches what the first
                // chain chose for either of them.
                for (int i = 0; i < LEDData.Length; i++)
                {
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                }
            }
            else if (CROLL.IsChecked.Value)
            {
                for (int i = 0; i < LEDData.Length; i++)
                {
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                }
            }
            else if (CBUTTON.IsChecked.Value)
            {
                for (int i = 0; i < LEDData.Length; i++)
                {
                    LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                }
            }
            //修改界面
            Color1R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4]));
            Color2R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 7]));
            Color3R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 10]));
            Color4R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 13]));
            Color5R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 16]));
            Color6R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 19]));
            Color7R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 22]));
            Color8R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 25]));
            Color9R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 28]));
            Color10R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 31]));
            Color11R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 34]));
            Color12R.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 37]));

            // Gradient stops CC1 to CC12 get the same twelve colors as the swatches, with alpha
            // fixed at 255 for full opacity.
            CC1.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 2], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 3], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 4]);
            CC2.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 5], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 6], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 7]);
            CC3.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 8], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 9], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 10]);
            CC4.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 11], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 12], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 13]);

            CC5.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 14], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 15], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 16]);
            CC6.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 17], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 18], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 19]);
            CC7.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 20], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 21], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 22]);
            CC8.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 23], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 24], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 25]);

            CC9.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 26], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 27], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 28]);
            CC10.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 29], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 30], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 31]);
            CC11.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 32], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 33], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 34]);
            CC12.Color = System.Windows.Media.Color.FromArgb(255, EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 35], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 36], EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + Add + 37]);
            Write.IsEnabled = true;
        }

        /// <summary>
        /// 燈光循環模式
        /// </summary>
        private void Cycling_ComBOX_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Indexes 0 to 4 each pick a combo box style and a bitmap resource. Each passes that
            // bitmap to SetColorCycling, so choosing an entry immediately overwrites the lighting
            // block or blocks selected by the mode boxes.
            switch (Cycling_ComBOX.SelectedIndex)
            {
                case 0:
                    Cycling_ComBOX.Style = (Style)FindResource("ComboBoxIII");
                    SetColorCycling(SPATHA.Properties.Resources.color_01_I);
                    break;
                case 1:
                    Cycling_ComBOX.Style = (Style)FindResource("ComboBoxIV");
                    SetColorCycling(SPATHA.Properties.Resources.color_02_I);
                    break;
                case 2:
                    Cycling_ComBOX.Style = (Style)FindResource("ComboBoxV");
                    SetColorCycling(SPATHA.Properties.Resources.color_03_I);
                    break;
                case 3:
                    Cycling_ComBOX.Style = (Style)FindResource("ComboBoxVI");
                    SetColorCycling(SPATHA.Properties.Resources.color_04_I);
                    break;
                case 4:
                    Cycling_ComBOX.Style = (Style)FindResource("ComboBoxVII");
                    SetColorCycling(SPATHA.Properties.Resources.color_05_I);
                    break;
                // An index of −1 means no selection, so the box is only restyled and no colors are
                // written. Any index above 4 matches no case and does nothing.
                case -1:
                    Cycling_ComBOX.Style = (Style)FindResource("ComboBoxVII");
                    break;
            }
        }
        #endregion
        #region 鼠標表面

        /// <summary>
        /// 成功開啟驅動程式
        /// </summary>
        private void CalONCheck_Checked(object sender, RoutedEventArgs e)
        {
            // SurfaceEN is shown before PS is toggled, so handlers reacting to PS see the surface
            // panel already visible.
            SurfaceEN.Visibility = Visibility.Visible;
            // PS is cleared first if it is already checked, so the assignment below always changes
            // it from unchecked to checked. WPF then raises PS's Checked event every time this box
            // is checked.
            if (PS.IsChecked.Value)
            {
                PS.IsChecked = false;
            }
            PS.IsChecked = true;
        }

        /// <summary>
        /// 沒有開啟驅動程式
        /// </summary>
        private void CalONCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            // Byte 208 of the profile is cleared only when calload is false. While calload is true
            // the stored value is kept and only the controls change.
            if (!calload)
                EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] = 0;
            SurfaceEN.Visibility = Visibility.Hidden;
            // Write is enabled here even when calload kept byte 208 unchanged.
            PS.IsChecked = false;
            Write.IsEnabled = true;
        }

        /// <summary>
        /// 變更感應器調整檔參數
        /// </summary>
        private void SURList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // −1 means the selection was cleared, so neither the picture nor byte 208 changes.
            if (SURList.SelectedIndex == -1)
            {
                return;
            }

            //更新表面插圖
            switch (SURList.SelectedIndex)
            {
                // Indexes 0 to 6 each load a different image from the application's packed
                // resources into PPP through MainPage.LabelSet.BackGround, which also receives
                // Color10. An index beyond 6 changes no picture but is still stored below.
                case 0:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/Whetstone.png"), Color10);
                    break;
                case 1:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/Sheath.png"), Color10);
                    break;
                case 2:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/cloth.png"), Color10);
                    break;
                case 3:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/plastic.png"), Color10);
                    break;
                case 4:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/glass.png"), Color10);
                    break;
                case 5:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/iron.png"), Color10);
                    break;
                case 6:
                    MainPage.LabelSet.BackGround(PPP, new Uri("pack://application:,,,/SPATHA;component/Resources/wood.png"), Color10);
                    break;
            }

            //更新感應器調整檔案
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] = (byte)(SURList.SelectedIndex + 2);
            // Byte 208 was just set to the index plus 2, so the seven listed surfaces store 2
            // through 8 and never the 0 written by CalONCheck_Unchecked. Scrolling keeps the
            // chosen item visible in the list.
            SURList.ScrollIntoView(SURList.Items[SURList.SelectedIndex]);
            Write.IsEnabled = true;
        }
        #endregion
    }
}
