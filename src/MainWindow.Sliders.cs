/*
 * Snaps each settings slider in the main window to whole steps, writes the matching setting into
 * the current profile's bytes in EEPROM.EEPROMAddress.ProfileData, and refreshes on-screen
 * previews for some sliders. One handler serves every slider. It first rounds the dragged value in
 * the direction of movement, then branches on the slider's Name to pick a byte offset and an
 * encoding. Every write lands inside the 256-byte block that starts at 256 * NowProfile, so
 * NowProfile must index a profile that fits in ProfileData. Lighting writes go to one or all three
 * zones, depending on which zone toggles are checked. Each completed pass enables the Write
 * control; this handler itself only changes memory and UI.
 */
namespace SPATHA
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    

    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared ValueChanged handler for all sliders. Within a profile block it uses these
        /// offsets: 0 for the DPI code, 1 for sensitivity, 2 for lift, 12 for the packed
        /// acceleration/deceleration byte, 18, 56 and 94 for the zone brightness bytes (each
        /// followed by twelve RGB triples), 201 for the BSlider byte and 204 for the wireless DPI
        /// code. For profile 2 the block starts at 512, so the DPI code is at index 512 and the
        /// wireless DPI code at 716.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) //Slider值改变
        {
            // Any SystemException thrown inside ends the handler silently through the empty catch
            // below. Examples are an OverflowException from Convert.ToByte, an out-of-range
            // GetPixel, or an index past ProfileData. Bytes written before the throw stay written,
            // and Write.IsEnabled is not set on that pass.
            try
            {
                // The cast runs before the handler is detached, so a non-Slider sender throws into
                // the catch while the subscription is still intact.
                Slider o = (Slider)sender;
                // Detaching first means the rounding assignment below does not raise this handler
                // again. Without it, setting o.Value would re-enter this method and run the whole
                // dispatch a second, nested time with the already rounded value.
                o.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(this.Slider_ValueChanged);  //拉曳时更动值时，此事件只执行一次
                // Rounding follows the direction of the drag, so any movement jumps a full step.
                // If the old value is 2 and the new one is 2.4, the value becomes 3. If the old
                // value is 3 and the new one is 2.6, it becomes 2. When the old and new values are
                // equal, the value is left as it is.
                if (e.OldValue > e.NewValue)
                {
                    // Moving down floors: old 5, new 4.2 gives 4, never back to 5.
                    o.Value = Math.Floor(e.NewValue);
                }
                else if (e.OldValue < e.NewValue)
                {
                    // Moving up takes the ceiling: old 4, new 4.1 gives 5, so even a tiny upward
                    // nudge advances a whole step.
                    o.Value = Math.Ceiling(e.NewValue);
                }
                // The handler is reattached right after rounding and before the branch work. An
                // exception thrown later in this method therefore still leaves the slider
                // subscribed.
                o.ValueChanged += new RoutedPropertyChangedEventHandler<double>(this.Slider_ValueChanged);//拉曳时更动值时，此事件只执行一次
                // The dispatch compares the slider's Name string exactly. A slider whose Name
                // matches no branch skips all writes but still reaches the Write enable at the
                // end.
                if (o.Name == "WiredLightper")//有线亮度
                {
                    // The brightness byte packs both sliders. The wireless value times 3.5 forms
                    // the high hex digit and the wired value times 3.5 forms the low digit, with
                    // the byte cast truncating fractions. For example, wireless 4 gives 14 ("E")
                    // and wired 3 gives 10.5, truncated to 10 ("A"), so "EA" becomes 234. The
                    // packing fits only while each product stays below 16, which means slider
                    // values 0 to 4. A value of 5 gives 17 ("11"), the string grows past two hex
                    // digits, and Convert.ToByte throws into the catch.
                    if (LEDDSYNC.IsChecked == true)//同步LED
                    {
                        // With LEDDSYNC checked, the same byte goes to all three zones. Offsets
                        // 18, 56 and 94 are 38 apart, and each sits directly in front of its
                        // zone's 36 color bytes written by the ColorSlider branch.
                        EEPROM.EEPROMAddress.ProfileData[256*NowProfile+18] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) +String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)),16);
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 56] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 94] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                    else if (CBUTTON.IsChecked == true)
                    {
                        // Without sync, only the first checked zone is written, tested in the
                        // order CBUTTON, CROLL, CLOGO. CBUTTON's brightness byte is at offset 18.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 18] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                    else if (CROLL.IsChecked == true)
                    {
                        // CROLL's brightness byte is at offset 56, two bytes after the last
                        // CBUTTON color byte at 54.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 56] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                    else if (CLOGO.IsChecked == true)
                    {
                        // CLOGO's brightness byte is at offset 94. If no zone toggle and no
                        // LEDDSYNC is checked, this branch writes nothing, yet Write is still
                        // enabled below.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 94] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                }
                else if (o.Name == "WirelessLightper")//无线亮度
                {
                    // This uses the same encoding and zone choice as the wired branch. Both
                    // sliders are read every time, so moving either one rewrites the whole byte
                    // with the current value of the other.
                    if (LEDDSYNC.IsChecked == true)//同步LED
                    {
                        // Example: wireless 2 gives 7 and wired 0 gives 0, so "70" becomes 112,
                        // written at offsets 18, 56 and 94 of the current profile.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 18] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 56] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 94] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                    else if (CBUTTON.IsChecked == true)
                    {
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 18] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                    else if (CROLL.IsChecked == true)
                    {
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 56] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }
                    else if (CLOGO.IsChecked == true)
                    {
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 94] = Convert.ToByte(String.Format("{0:X1}", (Byte)(WirelessLightper.Value * 3.5)) + String.Format("{0:X1}", (Byte)(WiredLightper.Value * 3.5)), 16);
                    }              
                }
                else if (o.Name == "Pslider")//DPI
                {
                    // Maps a slider step to a code at offset 0. Steps 1 to 4 give 8, 4, 2 and 1,
                    // so the code halves each time the DPI label doubles. Step 5 gives 16 and step
                    // 6 gives 0. A value outside 1 to 6 matches no case and leaves the stored byte
                    // as it was.
                    switch ((int)Pslider.Value)
                    {
                        case 1:  //800
                            EEPROM.EEPROMAddress.ProfileData[256*NowProfile] = 8;
                            break;
                        case 2:  //1600
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile] = 4;
                            break;
                        case 3:  //3200
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile] = 2;
                            break;
                        case 4:  //威力模式6400
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile] = 1;
                            break;
                        case 5://400
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile] = 16;
                            break;
                        case 6://自定义
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile] = 0;
                            break;

                    }
                }
                else if (o.Name == "WPslider")//无线DPI
                {
                    // Uses the same step-to-code table as Pslider but stores the code at offset
                    // 204. For example, step 3 in profile 1 writes 2 at index 460.
                    switch ((int)WPslider.Value)
                    {
                        case 1:  //800
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204] = 8;
                            break;
                        case 2:  //1600
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204] = 4;
                            break;
                        case 3:  //3200
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204] = 2;
                            break;
                        case 4:  //威力模式6400
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204] = 1;
                            break;
                        case 5://400
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204] = 16;
                            break;
                        case 6://自定义
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 204] = 0;
                            break;

                    }
                }
                else if (o.Name == "ASlider")//灵敏度
                {
                    // The brush is only a temporary holder. Its ImageSource is copied into
                    // image6.Source below, and the brush itself is never shown.
                    ImageBrush image = new ImageBrush();
                    // Starting from Angel1 keeps a valid image for any value outside 0 to 9, where
                    // no case below replaces the URI.
                    Uri resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel1.png", UriKind.Absolute);
                    // A slider value n from 0 to 9 selects Angel(n+1).png: 0 picks Angel1, 4 picks
                    // Angel5 and 9 picks Angel10. The byte cast truncates, but the value is
                    // already a whole number after rounding.
                    switch ((byte)ASlider.Value)
                    {
                        case 0://1

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel1.png", UriKind.Absolute);

                            break;

                        case 1:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel2.png", UriKind.Absolute);

                            break;

                        case 2:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel3.png", UriKind.Absolute);

                            break;

                        case 3:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel4.png", UriKind.Absolute);

                            break;

                        case 4:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel5.png", UriKind.Absolute);

                            break;
                        case 5:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel6.png", UriKind.Absolute);

                            break;

                        case 6:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel7.png", UriKind.Absolute);

                            break;

                        case 7:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel8.png", UriKind.Absolute);

                            break;

                        case 8:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel9.png", UriKind.Absolute);

                            break;

                        case 9:

                            resourceUri = new Uri("pack://application:,,,/SPATHA;component/Resources/sensetivity/Angel10.png", UriKind.Absolute);

                            break;

                    }
                    // Builds the bitmap from the chosen pack URI, which points to a resource
                    // compiled into this application's assembly.
                    BitmapImage bi = new BitmapImage(resourceUri);
                    image.ImageSource = bi;
                    // Only image6 shows the preview. The brush created above is discarded after
                    // this copy.
                    image6.Source = image.ImageSource;
                    // Sensitivity is stored as 128 plus the slider value. For example, 3 becomes
                    // 131 and 0 becomes 128.
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 1] = (byte)(128 + ASlider.Value);
                }
                else if (o.Name == "AcSlider")//加速模式
                {
                    // AcSlider moves DeA's second point, keeping its X and setting Y to 32.5 - 1.6
                    // * value. A value of 5 gives 24.5, and 0 leaves the point at 32.5. The Point
                    // is rebuilt whole because Point2 returns a value-type copy.
                    DeA.Point2 = new System.Windows.Point(DeA.Point2.X, 32.5d - 1.6d * AcSlider.Value);
                    // Offset 12 packs DeSlider into the high hex digit and AcSlider into the low
                    // one. For example, De 3 and Ac 5 give "35", which is 53. The packing fits one
                    // byte only while both values stay between 0 and 15. The same expression
                    // appears in the DeSlider branch, so moving either slider rewrites the full
                    // byte.
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 12] = Convert.ToByte(String.Format("{0:X1}", (Byte)(DeSlider.Value)) + String.Format("{0:X1}", (Byte)(AcSlider.Value)), 16);
                }
                else if (o.Name == "DeSlider") //减速模式
                {
                    // DeSlider moves ACA's second point the opposite way from AcSlider, with Y =
                    // 32.5 + 1.6 * value. A value of 3 gives 37.3, so the two curves mirror each
                    // other around 32.5.
                    ACA.Point2 = new System.Windows.Point(ACA.Point2.X, 32.5d + 1.6d * DeSlider.Value);
                    // Uses the same packed byte as the AcSlider branch. For example, De 0 and Ac 2
                    // give "02", which is 2.
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 12] = Convert.ToByte(String.Format("{0:X1}", (Byte)(DeSlider.Value)) + String.Format("{0:X1}", (Byte)(AcSlider.Value)), 16);
                }
                else if (o.Name == "BSlider")//鼠标回报率
                {
                    // Stored as value times 8 plus 8. A value of 0 gives 8, 1 gives 16 and 3 gives
                    // 32.
                    EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 201] = (byte)(BSlider.Value * 8d + 8d);
                }
                else if (o.Name == "ColorSlider")//灯光
                {
                    // Samples the palette bitmap from the application resources, then disposes of
                    // it once the three channels are read.
                    System.Drawing.Bitmap palette = SPATHA.Properties.Resources.RGB_BG;
                    // The color is the pixel in the palette's top row at x equal to the slider
                    // value. The slider's range must stay within the bitmap's width, or GetPixel
                    // throws an ArgumentOutOfRangeException, which ends in the catch below.
                    byte[] RGB = new byte[3] { palette.GetPixel((int)ColorSlider.Value, 0).R, palette.GetPixel((int)ColorSlider.Value, 0).G, palette.GetPixel((int)ColorSlider.Value, 0).B };
                    // The bitmap is disposed before any branch runs. Only the copied bytes in RGB
                    // are used afterwards.
                    palette.Dispose();
                    // Only the first checked toggle from Color1R to Color12R receives the color.
                    // Slot N's triple sits at the zone base plus 3N-1 through 3N+1, so slot 1 in
                    // the CBUTTON zone covers 19 to 21 and slot 12 covers 52 to 54. Zones here are
                    // tested in the order LEDDSYNC, CLOGO, CROLL, CBUTTON, which is the reverse of
                    // the brightness branches.
                    if (Color1R.IsChecked == true)
                    {
                        // The slot's toggle background shows the picked color, and CC1.Color is
                        // set to the same value.
                        Color1R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        // Both preview updates happen even when no zone toggle is checked. In that
                        // case no profile byte changes.
                        CC1.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        // With LEDDSYNC checked, the same triple goes to this slot in all three
                        // zones, at 95, 57 and 19 for slot 1.
                        if (LEDDSYNC.IsChecked == true)
                        {
                            // The bases 93, 55 and 17 are each zone's brightness offset minus one.
                            // Adding 2 therefore lands on the first byte after the brightness
                            // byte: 93 + 2 gives 95, right after 94.
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            // CLOGO alone writes only the logo zone, at 95 to 97 for slot 1.
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 2] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 3] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 4] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            // CROLL alone writes slot 1 at 57 to 59.
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 2] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 3] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 4] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            // CBUTTON alone writes slot 1 at 19 to 21.
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 2] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 3] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 4] = RGB[2];
                        }
                    }
                    else if (Color2R.IsChecked == true)
                    {
                        // Each later slot shifts by three bytes. Slot 2 uses base plus 5 to 7,
                        // which is 98 to 100 in the logo zone.
                        Color2R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC2.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            // In sync mode slot 2 writes 98 to 100, 60 to 62 and 22 to 24.
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 5] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 6] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 7] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 5] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 6] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 7] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 5] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 6] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 7] = RGB[2];
                        }
                    }
                    else if (Color3R.IsChecked == true)
                    {
                        // Slot 3 uses base plus 8 to 10, for example 25 to 27 in the CBUTTON zone.
                        Color3R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC3.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 8] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 9] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 10] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 8] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 9] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 10] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 8] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 9] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 10] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 8] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 9] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 10] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 8] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 9] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 10] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 8] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 9] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 10] = RGB[2];
                        }
                    }
                    else if (Color4R.IsChecked == true)
                    {
                        // Slot 4 uses base plus 11 to 13, for example 104 to 106 in the logo zone.
                        Color4R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC4.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 11] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 12] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 13] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 11] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 12] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 13] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 11] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 12] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 13] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 11] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 12] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 13] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 11] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 12] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 13] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 11] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 12] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 13] = RGB[2];
                        }
                    }
                    else if (Color5R.IsChecked == true)
                    {
                        // Slot 5 uses base plus 14 to 16, for example 69 to 71 in the CROLL zone.
                        Color5R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC5.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 14] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 15] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 16] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 14] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 15] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 16] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 14] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 15] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 16] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 14] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 15] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 16] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 14] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 15] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 16] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 14] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 15] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 16] = RGB[2];
                        }
                    }
                    else if (Color6R.IsChecked == true)
                    {
                        // Slot 6 uses base plus 17 to 19, for example 34 to 36 in the CBUTTON
                        // zone.
                        Color6R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC6.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 17] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 18] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 19] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 17] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 18] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 19] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 17] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 18] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 19] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 17] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 18] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 19] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 17] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 18] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 19] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 17] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 18] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 19] = RGB[2];
                        }
                    }
                    else if (Color7R.IsChecked == true)
                    {
                        // Slot 7 uses base plus 20 to 22, for example 113 to 115 in the logo zone.
                        Color7R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC7.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 20] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 21] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 22] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 20] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 21] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 22] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 20] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 21] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 22] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 20] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 21] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 22] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 20] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 21] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 22] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 20] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 21] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 22] = RGB[2];
                        }
                    }
                    else if (Color8R.IsChecked == true)
                    {
                        // Slot 8 uses base plus 23 to 25, for example 78 to 80 in the CROLL zone.
                        Color8R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC8.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 23] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 24] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 25] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 23] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 24] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 25] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 23] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 24] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 25] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 23] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 24] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 25] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 23] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 24] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 25] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 23] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 24] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 25] = RGB[2];
                        }
                    }
                    else if (Color9R.IsChecked == true)
                    {
                        // Slot 9 uses base plus 26 to 28, for example 43 to 45 in the CBUTTON
                        // zone.
                        Color9R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC9.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 26] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 27] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 28] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 26] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 27] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 28] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 26] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 27] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 28] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 26] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 27] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 28] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 26] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 27] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 28] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 26] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 27] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 28] = RGB[2];
                        }
                    }
                    else if (Color10R.IsChecked == true)
                    {
                        // Slot 10 uses base plus 29 to 31, for example 122 to 124 in the logo
                        // zone.
                        Color10R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC10.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 29] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 30] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 31] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 29] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 30] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 31] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 29] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 30] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 31] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 29] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 30] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 31] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 29] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 30] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 31] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 29] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 30] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 31] = RGB[2];
                        }
                    }
                    else if (Color11R.IsChecked == true)
                    {
                        // Slot 11 uses base plus 32 to 34, for example 87 to 89 in the CROLL zone.
                        Color11R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC11.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 32] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 33] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 34] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 32] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 33] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 34] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 32] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 33] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 34] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 32] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 33] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 34] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 32] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 33] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 34] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 32] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 33] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 34] = RGB[2];
                        }
                    }
                    else if (Color12R.IsChecked == true)
                    {
                        // Slot 12 is the last one, at base plus 35 to 37. It ends at 54, 92 and
                        // 130, leaving one byte before the next zone's brightness byte that this
                        // handler never writes.
                        Color12R.Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                        CC12.Color = Color.FromRgb(RGB[0], RGB[1], RGB[2]);
                        // In sync mode slot 12 writes 128 to 130, 90 to 92 and 52 to 54.
                        if (LEDDSYNC.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 35] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 36] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 37] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 35] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 36] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 37] = RGB[2];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 35] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 36] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 37] = RGB[2];
                        }
                        else if (CLOGO.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 35] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 36] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 93 + 37] = RGB[2];
                        }
                        else if (CROLL.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 35] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 36] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 55 + 37] = RGB[2];
                        }
                        else if (CBUTTON.IsChecked == true)
                        {
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 35] = RGB[0];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 36] = RGB[1];
                            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 17 + 37] = RGB[2];
                        }
                    }
                    // After the color write, LEDData is refreshed from the first triple of the
                    // zone being edited, copying LEDData.Length bytes. That array must fit in
                    // ProfileData from that start index. LEDDSYNC and CLOGO both read the logo
                    // zone. If no zone toggle is checked, LEDData keeps its old contents. The
                    // refresh runs even when no ColorNR toggle is checked.
                    if (CLOGO.IsChecked == true || LEDDSYNC.IsChecked == true)
                    {
                        for (int i = 0; LEDData.Length > i; i++)
                        {
                            // Copies starting at offset 95 of the profile. For NowProfile 1, the
                            // first byte read is index 351.
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 95 + i];
                        }
                    }
                    else if (CROLL.IsChecked == true)
                    {
                        // The CROLL zone's colors start at offset 57, two bytes after the CBUTTON
                        // zone's last color byte.
                        for (int i = 0; LEDData.Length > i; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 57 + i];
                        }
                    }
                    else if (CBUTTON.IsChecked == true)
                    {
                        // The CBUTTON zone's colors start at offset 19, right after its brightness
                        // byte at 18.
                        for (int i = 0; LEDData.Length > i; i++)
                        {
                            LEDData[i] = EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 19 + i];
                        }
                    }
                }
                else if (o.Name == "Liftslider")//抬升距离
                {
                        // Lift is stored as 128 + 3 * value + 7. A value of 0 gives 135, 1 gives
                        // 138 and 4 gives 147.
                        EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 2] =(byte)(128d +3 * Liftslider.Value + 7d);
                        // The preview image rises one unit per step, with a top margin of 12 minus
                        // the value and a fixed left margin of 25. A value of 2 gives a top margin
                        // of 10.
                        Liftmouse.Margin = new Thickness(25d, 12d - Liftslider.Value, 0d, 0d);
                }
                // Reached after every pass that throws nothing. This includes passes where the
                // Name matched no branch or the value fell outside a switch's cases, so Write is
                // enabled even when no byte changed.
                Write.IsEnabled = true;
            }
            catch (SystemException)
            {
            }
        }
    }
}
