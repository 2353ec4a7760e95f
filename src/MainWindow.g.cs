#pragma checksum "..\..\SPATHA.xaml" "{406ea660-64cf-4c82-b6f0-42d48172a799}" "78D39BA3439E5E5C32B13C1C8C45140210E90F8A"

using SPATHA;
using Microsoft.Expression.Shapes;
using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;


namespace SPATHA {
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        private void Color1R_Checked(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Controls.RadioButton colorButton = (System.Windows.Controls.RadioButton)sender;
            byte[] rgb = new byte[3];
            int zoneStart = -1;
            if (CLOGO.IsChecked.Value) {
                zoneStart = 93;
            } else if (CROLL.IsChecked.Value) {
                zoneStart = 55;
            } else if (CBUTTON.IsChecked.Value) {
                zoneStart = 17;
            }
            if (zoneStart >= 0) {
                for (int colorIndex = 0; colorIndex < 12; colorIndex++) {
                    if (colorButton.Name == "Color" + (colorIndex + 1) + "R") {
                        int address = 256 * NowProfile + zoneStart + 2 + 3 * colorIndex;
                        rgb[0] = EEPROM.EEPROMAddress.ProfileData[address];
                        rgb[1] = EEPROM.EEPROMAddress.ProfileData[address + 1];
                        rgb[2] = EEPROM.EEPROMAddress.ProfileData[address + 2];
                        break;
                    }
                }
            }
            System.Drawing.Bitmap palette = SPATHA.Properties.Resources.RGB_BG;
            for (int x = 0; x < palette.Width; x++) {
                System.Drawing.Color pixel = palette.GetPixel(x, 0);
                if (pixel.R == rgb[0] && pixel.G == rgb[1] && pixel.B == rgb[2]) {
                    palette.Dispose();
                    ColorSlider.Value = x;
                    return;
                }
            }
            palette.Dispose();
        }
        
        private void Profile1_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left) {
                System.Windows.Controls.RadioButton clicked = (System.Windows.Controls.RadioButton)sender;
                System.Windows.Controls.RadioButton target = null;
                if (clicked.Name == "Profile1") {
                    target = Profile1;
                } else if (clicked.Name == "Profile2") {
                    target = Profile2;
                } else if (clicked.Name == "Profile3") {
                    target = Profile3;
                } else if (clicked.Name == "Profile4") {
                    target = Profile4;
                } else if (clicked.Name == "Profile5") {
                    target = Profile5;
                }
                if (target != null) {
                    Rename.Margin = target.Margin;
                    Rename.Text = target.Content.ToString();
                    target.Content = "";
                    target.ToolTip = null;
                }
                Rename.Visibility = System.Windows.Visibility.Visible;
                Rename.IsEnabled = true;
                Write.IsEnabled = true;
                e.Handled = true;
            }
        }
        
        private void ColorSel_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed) {
                System.Windows.Point position = System.Windows.Input.Mouse.GetPosition(ColorSel);
                System.Drawing.Color picked = ColorBitmap1.GetPixel((int)position.X, (int)position.Y);
                Circle1.Margin = new System.Windows.Thickness((int)(ColorSel.Margin.Left + position.X) - 5, (int)(ColorSel.Margin.Top + position.Y) - 5, 0, 0);
                RT.Text = picked.R.ToString();
                GT.Text = picked.G.ToString();
                BT.Text = picked.B.ToString();
                RGBT.Text = string.Format("{0:X2}", System.Convert.ToByte(RT.Text)) + string.Format("{0:X2}", System.Convert.ToByte(GT.Text)) + string.Format("{0:X2}", System.Convert.ToByte(BT.Text));
            }
        }
        
        private void PApply_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            MainPage.LabelSet.BackGround(PApply, new System.Uri("pack://application:,,,/SPATHA;component/Resources/Button/apply_o.png", System.UriKind.Absolute), null);
        }
        
        private void PApply_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            System.Windows.Input.Mouse.OverrideCursor = null;
            MainPage.LabelSet.BackGround(PApply, new System.Uri("pack://application:,,,/SPATHA;component/Resources/Button/apply_n.png", System.UriKind.Absolute), null);
        }
        
        private void PApply_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        
        private void PApply_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
            System.Windows.Controls.RadioButton[] profiles = new System.Windows.Controls.RadioButton[] { Profile1, Profile2, Profile3, Profile4, Profile5, Profile6 };
            System.Windows.Controls.RadioButton applied = null;
            foreach (System.Windows.Controls.RadioButton profile in profiles) {
                if (profile.IsChecked.Value) {
                    applied = profile;
                    break;
                }
            }
            if (applied != null) {
                foreach (System.Windows.Controls.RadioButton profile in profiles) {
                    profile.Style = (System.Windows.Style)this.FindResource(profile == applied ? "ProfileRadioButtonIII" : "ProfileRadioButton");
                }
            }
            SPATHAHID.Functions.ChangeProfile(DevicePath, NowProfile, Delay);
            PApplyL.Visibility = System.Windows.Visibility.Hidden;
            PApplyL.Margin = new System.Windows.Thickness(-60, PApplyL.Margin.Top, PApplyL.Margin.Right, PApplyL.Margin.Bottom);
        }
        
        private void Write_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
        }
        
        private void LEDDSYNC_Checked(object sender, System.Windows.RoutedEventArgs e) {
            LEDGrid.IsEnabled = false;
            Write.IsEnabled = true;
            CLOGO.IsChecked = true;
            CLOGO.IsChecked = false;
            CBUTTON.IsChecked = false;
            CROLL.IsChecked = false;
            int profileBase = 256 * NowProfile;
            EEPROM.EEPROMAddress.ProfileData[profileBase + 208] = 0;
            for (int i = 0; i < 36; i++) {
                EEPROM.EEPROMAddress.ProfileData[profileBase + 19 + i] = EEPROM.EEPROMAddress.ProfileData[profileBase + 95 + i];
                EEPROM.EEPROMAddress.ProfileData[profileBase + 57 + i] = EEPROM.EEPROMAddress.ProfileData[profileBase + 95 + i];
            }
            EEPROM.EEPROMAddress.ProfileData[profileBase + 17] = EEPROM.EEPROMAddress.ProfileData[profileBase + 93];
            EEPROM.EEPROMAddress.ProfileData[profileBase + 18] = EEPROM.EEPROMAddress.ProfileData[profileBase + 94];
            EEPROM.EEPROMAddress.ProfileData[profileBase + 56] = EEPROM.EEPROMAddress.ProfileData[profileBase + 94];
            EEPROM.EEPROMAddress.ProfileData[profileBase + 55] = EEPROM.EEPROMAddress.ProfileData[profileBase + 93];
        }
        
        private void LEDDSYNC_Unchecked(object sender, System.Windows.RoutedEventArgs e) {
            EEPROM.EEPROMAddress.ProfileData[256 * NowProfile + 208] = 255;
            LEDGrid.IsEnabled = true;
            CLOGO.IsChecked = true;
            Write.IsEnabled = true;
        }
        
        private void MWindow_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            if ((bool)e.NewValue && uiload) {
                if (Load != null && !Load.IsBusy) {
                    int attempts = 0;
                    byte[] response;
                    do {
                        attempts++;
                        SPATHAHID.Functions.SetFeature(new byte[] { 12, 196, 6, 2, 2 }, DevicePath);
                        response = SPATHAHID.Functions.GetFeature(12, DevicePath, 2053);
                    } while (attempts != 200 && response[0] != 176);
                    if (!Profile6.IsChecked.Value && response[2] == 1) {
                        Lightmask.Visibility = System.Windows.Visibility.Visible;
                    } else {
                        Lightmask.Visibility = System.Windows.Visibility.Hidden;
                    }
                    this.Background = null;
                    Main.IsEnabled = false;
                    Main.Visibility = System.Windows.Visibility.Hidden;
                    LoadBar.Visibility = System.Windows.Visibility.Visible;
                    Load = new System.ComponentModel.BackgroundWorker();
                    Load.WorkerReportsProgress = true;
                    Load.WorkerSupportsCancellation = true;
                    Load.DoWork += LoadDataProgress;
                    Load.ProgressChanged += LoadProgressChanged;
                    Load.RunWorkerCompleted += LoadProgressComplete;
                    Load.RunWorkerAsync();
                }
            } else {
                Lightmask.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        
        private void ColorSel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Point position = System.Windows.Input.Mouse.GetPosition(ColorSel);
            System.Drawing.Color picked = ColorBitmap1.GetPixel((int)position.X, (int)position.Y);
            Circle1.Margin = new System.Windows.Thickness((int)(ColorSel.Margin.Left + position.X) - 5, (int)(ColorSel.Margin.Top + position.Y) - 5, 0, 0);
            RT.Text = picked.R.ToString();
            GT.Text = picked.G.ToString();
            BT.Text = picked.B.ToString();
            RGBT.Text = string.Format("{0:X2}", System.Convert.ToByte(RT.Text)) + string.Format("{0:X2}", System.Convert.ToByte(GT.Text)) + string.Format("{0:X2}", System.Convert.ToByte(BT.Text));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}
