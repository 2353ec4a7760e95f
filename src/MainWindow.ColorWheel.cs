/*
 * Lets the user pick a color by dragging on a color-area image and stores picked colors into the
 * current profile's bytes. The two mouse handlers read a pixel from ColorBitmap under the cursor,
 * show its decimal and hex values, and rotate Circle toward the cursor. They then redraw the 90×90
 * ColorBitmap1 as a white-to-color, light-to-dark panel and show it in ColorSel. PathColor takes
 * an RGB triple and writes it into EEPROMAddress.ProfileData inside the 256-byte block of profile
 * NowProfile. It also updates preview swatches, reloads LEDData from the same block, and enables
 * Write.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using EEPROM;
using System.Windows.Media;

namespace SPATHA
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {

        #region --- 전역 변수


        #endregion


        #region --- Button_OnClick


        /// <summary>
        /// Each LED part has its own base offset in the profile block: 17 for CBUTTON, 93 for CLOGO
        /// and 55 for CROLL. The first color goes at base+2..base+4 and the second at
        /// base+5..base+7. For example, NowProfile = 1 with CLOGO and Color1C checked writes R, G,
        /// B to indices 351, 352 and 353.
        /// </summary>
        void PathColor(byte R, byte G, byte B)
        {

            
            // Without sync, only one part is handled, tested in the order CBUTTON, CLOGO, CROLL.
            // If none is checked, no bytes change, but Write is still enabled below.
            if (!LEDDSYNC.IsChecked.Value) //측면단품, 스크롤단품
            {

                if (CBUTTON.IsChecked.Value)  //측면단품
                {
                    // The part's preview swatch follows the color only when BCO or RF is checked;
                    // the stored bytes do not depend on these two.
                    if (BCO.IsChecked.Value || RF.IsChecked.Value)
                    {

                        SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    // Color1C and Color2C are tested independently, so with both checked the same
                    // RGB goes into both color slots.
                    if (Color1C.IsChecked.Value)
                    {

                        // With NowProfile = 2, the side part's first color lands at 512 + 19 = 531
                        // through 533.
                        EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2] = R;
                        EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3] = G;
                        EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4] = B;
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    if (Color2C.IsChecked.Value)
                    {

                        EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5] = R;
                        EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6] = G;
                        EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7] = B;
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    // LEDData is refilled from base+2 (17 + 2 = 19), so it starts with the first
                    // color just written. The number of bytes copied is LEDData.Length.
                    for (int i = 0; LEDData.Length > i; i++)
                    {
                        LEDData[i] = EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];

                    }
                }
                else if (CLOGO.IsChecked.Value) //로고
                {
                    // Same steps as the side part, using the logo base offset 93.
                    if (BCO.IsChecked.Value || RF.IsChecked.Value)
                    {

                        TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    if (Color1C.IsChecked.Value)
                    {

                        EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2] = R;
                        EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3] = G;
                        EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4] = B;
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    if (Color2C.IsChecked.Value)
                    {

                        EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5] = R;
                        EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6] = G;
                        EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7] = B;
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    for (int i = 0; LEDData.Length > i; i++)
                    {
                        // 95 is the logo base 93 plus 2, the start of its first color.
                        LEDData[i] = EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];

                    }


                }
                else if (CROLL.IsChecked.Value) //스크롤
                {
                    // Same steps again, using the scroll base offset 55.
                    if (BCO.IsChecked.Value || RF.IsChecked.Value)
                    {

                        WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    if (Color1C.IsChecked.Value)
                    {

                        EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2] = R;
                        EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3] = G;
                        EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4] = B;
                        Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    if (Color2C.IsChecked.Value)
                    {

                        EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5] = R;
                        EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6] = G;
                        EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7] = B;
                        Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                    }

                    for (int i = 0; LEDData.Length > i; i++)
                    {
                        // 57 is the scroll base 55 plus 2.
                        LEDData[i] = EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];

                    }
                }

            }
            else //전체동기화
            {

                // With sync on, the same color is written into all three parts in the order side,
                // logo, scroll. Each part reloads LEDData in turn, so after this branch LEDData
                // holds the scroll part's bytes.
                if (BCO.IsChecked.Value || RF.IsChecked.Value)
                {

                    SideColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                if (Color1C.IsChecked.Value)
                {

                    EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2] = R;
                    EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3] = G;
                    EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4] = B;
                    Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                if (Color2C.IsChecked.Value)
                {

                    EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5] = R;
                    EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6] = G;
                    EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7] = B;
                    Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                for (int i = 0; LEDData.Length > i; i++)
                {
                    LEDData[i] = EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];

                }




                // Logo part, same offsets as the unsynced CLOGO branch.
                if (BCO.IsChecked.Value || RF.IsChecked.Value)
                {

                    TopColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                if (Color1C.IsChecked.Value)
                {

                    EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2] = R;
                    EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3] = G;
                    EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4] = B;
                    Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                if (Color2C.IsChecked.Value)
                {

                    EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5] = R;
                    EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6] = G;
                    EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7] = B;
                    Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                for (int i = 0; LEDData.Length > i; i++)
                {
                    LEDData[i] = EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];

                }

                // Scroll part, same offsets as the unsynced CROLL branch.
                if (BCO.IsChecked.Value || RF.IsChecked.Value)
                {

                    WheelColor.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                if (Color1C.IsChecked.Value)
                {

                    EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2] = R;
                    EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3] = G;
                    EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4] = B;
                    Color1C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                if (Color2C.IsChecked.Value)
                {

                    EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5] = R;
                    EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6] = G;
                    EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7] = B;
                    Color2C.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(R, G, B));
                }

                for (int i = 0; LEDData.Length > i; i++)
                {
                    LEDData[i] = EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];

                }


            }
            // Reached on every call, including the case where no part or color slot was selected
            // and nothing was stored.
            Write.IsEnabled = true;
        }

        #endregion

        #region --- RGB 구현

        /// <summary>
        /// Only acts while the left button is held, so a plain hover over ColorArea changes
        /// nothing.
        /// </summary>
        private void ColorArea_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point mp = Mouse.GetPosition(ColorArea);
                // A position exactly on the far edge is pulled back by one, so the coordinates
                // stay below ColorArea's Width and Height when used as pixel indices.
                if (mp.Y == ColorArea.Height)
                {
                    mp.Y -= 1;
                }
                if (mp.X == ColorArea.Width)
                {
                    mp.X -= 1;
                }


                // The casts truncate the fractional mouse position, so 10.9 reads pixel column 10.
                System.Drawing.Color color = ColorBitmap.GetPixel((int)mp.X, (int)mp.Y);

                // Angle of the cursor around the point (92, 92), in degrees, plus 270. For the
                // cursor at (92, 0), Atan2(92, 0) gives 90°, plus 270 gives 360, a full turn. At
                // (184, 92) it gives 180 + 270 = 450, the same as 90°.
                double A = Math.Atan2(92 - mp.Y, 92 - mp.X) / Math.PI * 180 + 270;
                Circle.RenderTransform = new RotateTransform(A);

                RT.Text = color.R.ToString();
                GT.Text = color.G.ToString();
                BT.Text = color.B.ToString();
                // The decimal text is parsed back to bytes and joined as two-digit uppercase hex,
                // so 255, 128, 0 becomes "FF8000".
                RGBT.Text = String.Format("{0:X2}", Convert.ToByte(RT.Text)) + String.Format("{0:X2}", Convert.ToByte(GT.Text)) + String.Format("{0:X2}", Convert.ToByte(BT.Text));

                int SelR = color.R;
                int SelG = color.G;
                int SelB = color.B;

                // R, G and B hold each row's white end value. They are reset and scaled at the top
                // of every row.
                double R = 255;
                double G = 255;
                double B = 255;



                // Row i is drawn at y = 89 − i, so i = 0 is the bottom row. Each row runs from a
                // scaled white at the right edge to the scaled picked color toward the left.
                for (int i = 0; i < 90; i++)
                {
                    R = 255;
                    G = 255;
                    B = 255;

                    // Brightness factor (89 − i) / 89: 1 for the bottom row and 0 for the top row,
                    // which comes out black whatever color was picked.
                    R *= (90 - 1 - i) / (double)(90 - 1);
                    G *= (90 - 1 - i) / (double)(90 - 1);
                    B *= (90 - 1 - i) / (double)(90 - 1);

                    for (int j = 0; j < 90; j++)
                    {

                        // Each row is shifted right by round(i / 3). For example, i = 45 gives 15
                        // and i = 89 gives 30. No value of i / 3 ends in .5, so the rounding mode
                        // never matters.
                        double Y = i / 3.0;
                        Y = Math.Round(Y, 0);

                        double X = 90 - 1 - j + Y;
                        // For j ≤ Y, every pixel lands on column 89 and the last one written (j =
                        // Y) stays. Columns left of Y in that row are not written in this pass and
                        // keep their earlier contents.
                        if (X >= 90 - 1)
                        {
                            X = 90 - 1;
                        }

                        // Linear blend over j from 0 to 89: j = 0 gives the scaled white 255·f,
                        // and j = 89 gives the picked value times f. With i = 0 and a picked R of
                        // 100, j = 89 yields 255 − (255 − 100) = 100.
                        ColorBitmap1.SetPixel((int)X, 90 - 1 - i,
                        System.Drawing.Color.FromArgb(255, (int)(R - ((R - (SelR * (90 - 1 - i) / (double)(90 - 1))) / (90 - 1) * j)),
                                                           (int)(G - ((G - (SelG * (90 - 1 - i) / (double)(90 - 1))) / (90 - 1) * j)),
                                                           (int)(B - ((B - (SelB * (90 - 1 - i) / (double)(90 - 1))) / (90 - 1) * j))));

                    }

                }



                // A new brush is built on each move, so ColorSel shows the freshly drawn panel.
                ImageBrush myImageBrush = new ImageBrush();
                // Source makes a GDI copy of the bitmap, which WPF copies as the image of
                // ColorSel's brush, and then deletes it.
                myImageBrush.ImageSource = Source(ColorBitmap1);
                ColorSel.Fill = myImageBrush;
                // Only the local reference is cleared; ColorSel.Fill still holds the brush.
                myImageBrush = null;

            }
        }

        /// <summary>
        /// Same update as ColorArea_MouseMove, but run once when the button is released, with no
        /// button-state check. A click without dragging therefore also samples the color and
        /// redraws the panel.
        /// </summary>
        private void ColorArea_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            System.Windows.Point mp = Mouse.GetPosition(ColorArea);
            // The far edge is pulled back by one, as in the MouseMove update.
            if (mp.Y == ColorArea.Height)
            {
                mp.Y -= 1;
            }
            if (mp.X == ColorArea.Width)
            {
                mp.X -= 1;
            }
            // Pixel read from ColorBitmap at the truncated, edge-adjusted position.
            System.Drawing.Color color = ColorBitmap.GetPixel((int)mp.X, (int)mp.Y);

            // Same angle around (92, 92) as in the move handler.
            double A = Math.Atan2(92 - mp.Y, 92 - mp.X) / Math.PI * 180 + 270;
            Circle.RenderTransform = new RotateTransform(A);


            RT.Text = color.R.ToString();
            GT.Text = color.G.ToString();
            BT.Text = color.B.ToString();
            RGBT.Text = String.Format("{0:X2}", Convert.ToByte(RT.Text)) + String.Format("{0:X2}", Convert.ToByte(GT.Text)) + String.Format("{0:X2}", Convert.ToByte(BT.Text));

            int SelR = color.R;
            int SelG = color.G;
            int SelB = color.B;

            double R = 255;
            double G = 255;
            double B = 255;



            // Same 90×90 gradient as in ColorArea_MouseMove, built from the color just read.
            for (int i = 0; i < 90; i++)
            {
                R = 255;
                G = 255;
                B = 255;

                R *= (90 - 1 - i) / (double)(90 - 1);
                G *= (90 - 1 - i) / (double)(90 - 1);
                B *= (90 - 1 - i) / (double)(90 - 1);

                for (int j = 0; j < 90; j++)
                {

                    double Y = i / 3.0;
                    Y = Math.Round(Y, 0);

                    double X = 90 - 1 - j+Y;
                    if (X >= 90 - 1)
                    {
                        X = 90 - 1;
                    }

                    ColorBitmap1.SetPixel((int)X, 90 - 1 - i,
                    System.Drawing.Color.FromArgb(255, (int)(R - ((R - (SelR * (90 - 1 - i) / (double)(90 - 1))) / (90 - 1) * j)),
                                                       (int)(G - ((G - (SelG * (90 - 1 - i) / (double)(90 - 1))) / (90 - 1) * j)),
                                                       (int)(B - ((B - (SelB * (90 - 1 - i) / (double)(90 - 1))) / (90 - 1) * j))));

                }

            }



            // Shows the redrawn ColorBitmap1 in ColorSel through a new brush.
            ImageBrush myImageBrush = new ImageBrush();
            myImageBrush.ImageSource = Source(ColorBitmap1);
            ColorSel.Fill = myImageBrush;
            myImageBrush = null;


        }

        #endregion
    }
}
