/*
 * Dispatches button clicks in the main window by the clicked button's Name. Key buttons open a
 * ButtonAssigment dialog seeded from the current profile's 256-byte block in
 * EEPROMAddress.ProfileData; a confirmed dialog enables Write, which starts a BackgroundWorker
 * wired to WriteDataProgress, WriteProgressChanged and WriteProgressComplete. Profile buttons
 * restyle the profile radio buttons, rebuild and send the profile enable byte through Functions,
 * or attach and detach link files whose path and name are kept in registry settings and in the
 * EEPROMAddress link arrays. Default restores the current profile from the embedded _277 resource
 * and reloads every page. NowProfile, DevicePath and Delay are shared state read throughout.
 */
namespace SPATHA
{
    using ChildUI;
    using EEPROM;
    using Macro;
    using Microsoft.Win32;
    using SPATHA.Properties;
    using SPATHAHID;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Single click handler for the window's buttons. The sender is cast to Button, so it must
        /// only be attached to Button controls. Branches are chosen by string comparison on Name,
        /// so renaming a control in the markup silently drops it out of its branch.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button) sender;
            // Matches the fourteen key buttons in both forms, the plain name such as TopB1 and the
            // "SB" name such as TopSB1. Both forms lead to the same assignment flow below.
            if ((((button.Name == "TopB1") || (button.Name == "TopB2")) || ((((button.Name == "TopB3") || (button.Name == "TopB4")) || ((button.Name == "TopB5") || (button.Name == "TopB6"))) || (((button.Name == "TopB7") || (button.Name == "TopB8")) || ((button.Name == "SideB1") || (button.Name == "SideB2"))))) || ((((button.Name == "SideB3") || (button.Name == "SideB4")) || ((button.Name == "SideB5") || (button.Name == "SideB6"))) || ((((((button.Name == "TopSB1") || (button.Name == "TopSB2")) || ((button.Name == "TopSB3") || (button.Name == "TopSB4"))) || (((button.Name == "TopSB5") || (button.Name == "TopSB6")) || ((button.Name == "TopSB7") || (button.Name == "TopSB8")))) || ((((button.Name == "SideSB1") || (button.Name == "SideSB2")) || ((button.Name == "SideSB3") || (button.Name == "SideSB4"))) || ((button.Name == "SideSB5") || (button.Name == "SideSB6")))) || (button.Name == "SideSB6"))))
            {
                // The "SB" form is folded to the plain form before the check, so SideSB3 is
                // checked as SideB3. When CheckLeftButton returns true, no dialog opens and
                // nothing changes.
                if (this.CheckLeftButton(button.Content.ToString(), button.Name.Replace("SB", "B")))
                {
                    return;
                }
                // Defaults used if no branch below matches: key 0, empty caption and data code 0.
                byte buttonID = 0;
                string content = "";
                byte existButtonDataCode = 0;
                // Each branch sets three things: the key ID passed to the dialog, the caption
                // taken from the plain Top or Side button even when the SB form was clicked, and
                // the stored data code. The code is read from the current profile's block, whose
                // index is the B array's first entry plus 0x100 times NowProfile. For example,
                // with NowProfile 2 and B1[0] equal to k, the byte is read at 0x200 + k.
                if ((button.Name == "TopB1") || (button.Name == "TopSB1"))
                {
                    buttonID = 0;
                    content = this.TopB1.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B1[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB2") || (button.Name == "TopSB2"))
                {
                    buttonID = 1;
                    content = this.TopB2.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B2[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB3") || (button.Name == "TopSB3"))
                {
                    buttonID = 2;
                    content = this.TopB3.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B3[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB4") || (button.Name == "TopSB4"))
                {
                    buttonID = 3;
                    content = this.TopB4.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B4[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB5") || (button.Name == "TopSB5"))
                {
                    buttonID = 4;
                    content = this.TopB5.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B5[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB6") || (button.Name == "TopSB6"))
                {
                    buttonID = 5;
                    content = this.TopB6.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B6[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB7") || (button.Name == "TopSB7"))
                {
                    // Key IDs are not in on-screen order. TopB7 and TopB8 take 12 and 13, and the
                    // Side keys take 6 to 11 in the order 6, 8, 10, 11, 9, 7. In every branch the
                    // B array used is the one numbered key ID plus one, so ID 12 reads B13.
                    buttonID = 12;
                    content = this.TopB7.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B13[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "TopB8") || (button.Name == "TopSB8"))
                {
                    buttonID = 13;
                    content = this.TopB8.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B14[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "SideB1") || (button.Name == "SideSB1"))
                {
                    buttonID = 6;
                    content = this.SideB1.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B7[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "SideB2") || (button.Name == "SideSB2"))
                {
                    buttonID = 8;
                    content = this.SideB2.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B9[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "SideB3") || (button.Name == "SideSB3"))
                {
                    buttonID = 10;
                    content = this.SideB3.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B11[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "SideB4") || (button.Name == "SideSB4"))
                {
                    buttonID = 11;
                    content = this.SideB4.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B12[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "SideB5") || (button.Name == "SideSB5"))
                {
                    buttonID = 9;
                    content = this.SideB5.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B10[0] + (0x100 * this.NowProfile)];
                }
                else if ((button.Name == "SideB6") || (button.Name == "SideSB6"))
                {
                    buttonID = 7;
                    content = this.SideB6.Content.ToString();
                    existButtonDataCode = EEPROMAddress.ProfileData[this.B8[0] + (0x100 * this.NowProfile)];
                }
                // Centers the dialog on this window by passing the window's midpoint. It also
                // passes the profile, key ID, caption and existing code.
                ButtonAssigment assigment = new ButtonAssigment((base.Left + (base.Width / 2.0)), (base.Top + (base.Height / 2.0)), this.NowProfile, buttonID, content, existButtonDataCode) { Owner = this };
                assigment.ShowDialog();
                // ShowDialog sets DialogResult, so Value is read without a null check. Only a
                // confirmed dialog marks the data as unsaved by enabling Write.
                if (assigment.DialogResult.Value)
                {
                    this.Write.IsEnabled = true;
                }
                // Owner is detached after closing. LoadButtonPage runs whether or not the dialog
                // was confirmed, so the key captions are redrawn from current data in both cases.
                assigment.Owner = null;
                this.LoadButtonPage();
            }
            else if (button.Name == "Write")
            {
                // Locks the main panel and shows the progress bar while the worker runs. A new
                // BackgroundWorker is built on each click, so handlers from an earlier run stay on
                // the old instance.
                this.Main.IsEnabled = false;
                this.LoadBar.Visibility = Visibility.Visible;
                this.Load = null;
                this.Load = new BackgroundWorker();
                this.Load.WorkerReportsProgress = true;
                this.Load.WorkerSupportsCancellation = true;
                this.Load.DoWork += new DoWorkEventHandler(this.WriteDataProgress);
                this.Load.ProgressChanged += new ProgressChangedEventHandler(this.WriteProgressChanged);
                this.Load.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.WriteProgressComplete);
                this.Load.RunWorkerAsync();
                // Write is disabled as soon as the worker starts, which prevents a second write
                // from being started from this button while the first is in progress.
                this.Write.IsEnabled = false;
            }
            else if (button.Name == "PDelete")
            {
                // The checked profile becomes an empty "add" slot: it gets the
                // ProfileAddRadioButton style and its caption is cleared. Only Profile1 to
                // Profile5 are handled. If Profile6 is checked, no style changes, but the enable
                // byte below is still rebuilt and sent.
                if (this.Profile1.IsChecked.Value)
                {
                    this.Profile1.Style = (Style) base.FindResource("ProfileAddRadioButton");
                    this.Profile1.Content = "";
                }
                else if (this.Profile2.IsChecked.Value)
                {
                    this.Profile2.Style = (Style) base.FindResource("ProfileAddRadioButton");
                    this.Profile2.Content = "";
                }
                else if (this.Profile3.IsChecked.Value)
                {
                    this.Profile3.Style = (Style) base.FindResource("ProfileAddRadioButton");
                    this.Profile3.Content = "";
                }
                else if (this.Profile4.IsChecked.Value)
                {
                    this.Profile4.Style = (Style) base.FindResource("ProfileAddRadioButton");
                    this.Profile4.Content = "";
                }
                else if (this.Profile5.IsChecked.Value)
                {
                    this.Profile5.Style = (Style) base.FindResource("ProfileAddRadioButton");
                    this.Profile5.Content = "";
                }
                // Builds the enable byte as an eight-character binary string, rightmost character
                // first. Profile1 sets the character at index 7 (bit 0), and each following
                // profile moves one place left, so Profile5 sets index 3 (bit 4). The '1' at index
                // 2 (bit 5) is never overwritten.
                string enableBits = "00100000";
                // A profile counts as enabled when its style is any of the three
                // ProfileRadioButton variants. These are reference comparisons against the
                // looked-up resources.
                if (((this.Profile1.Style == base.FindResource("ProfileRadioButton")) || (this.Profile1.Style == base.FindResource("ProfileRadioButtonII"))) || (this.Profile1.Style == base.FindResource("ProfileRadioButtonIII")))
                {
                    enableBits = enableBits.Substring(0, 7) + "1";
                }
                else
                {
                    enableBits = enableBits.Substring(0, 7) + "0";
                }
                if (((this.Profile2.Style == base.FindResource("ProfileRadioButton")) || (this.Profile2.Style == base.FindResource("ProfileRadioButtonII"))) || (this.Profile2.Style == base.FindResource("ProfileRadioButtonIII")))
                {
                    enableBits = enableBits.Substring(0, 6) + "1" + enableBits.Substring(7, 1);
                }
                else
                {
                    enableBits = enableBits.Substring(0, 6) + "0" + enableBits.Substring(7, 1);
                }
                if (((this.Profile3.Style == base.FindResource("ProfileRadioButton")) || (this.Profile3.Style == base.FindResource("ProfileRadioButtonII"))) || (this.Profile3.Style == base.FindResource("ProfileRadioButtonIII")))
                {
                    enableBits = enableBits.Substring(0, 5) + "1" + enableBits.Substring(6, 2);
                }
                else
                {
                    enableBits = enableBits.Substring(0, 5) + "0" + enableBits.Substring(6, 2);
                }
                if (((this.Profile4.Style == base.FindResource("ProfileRadioButton")) || (this.Profile4.Style == base.FindResource("ProfileRadioButtonII"))) || (this.Profile4.Style == base.FindResource("ProfileRadioButtonIII")))
                {
                    enableBits = enableBits.Substring(0, 4) + "1" + enableBits.Substring(5, 3);
                }
                else
                {
                    enableBits = enableBits.Substring(0, 4) + "0" + enableBits.Substring(5, 3);
                }
                if (((this.Profile5.Style == base.FindResource("ProfileRadioButton")) || (this.Profile5.Style == base.FindResource("ProfileRadioButtonII"))) || (this.Profile5.Style == base.FindResource("ProfileRadioButtonIII")))
                {
                    enableBits = enableBits.Substring(0, 3) + "1" + enableBits.Substring(4, 4);
                }
                else
                {
                    enableBits = enableBits.Substring(0, 3) + "0" + enableBits.Substring(4, 4);
                }
                // Example: Profiles 1 and 3 enabled and the others in the add style give
                // "00100101", which is 0x25 or 37. The byte is cached in ProfileEN and then sent
                // by three Functions calls in this order: ChangeProfile with profile 5,
                // WriteProfileEN, then ENSPATHASetting.
                this.ProfileEN = Convert.ToByte(enableBits, 2);
                Functions.ChangeProfile(this.DevicePath, 5, this.Delay);
                Functions.WriteProfileEN(this.DevicePath, Convert.ToByte(enableBits, 2));
                Functions.ENSPATHASetting(this.DevicePath);
            }
            else if (button.Name == "PApply")
            {
                // Marks the checked profile with the ProfileRadioButtonIII style and sets the
                // other five to ProfileRadioButton. If no profile is checked, no style changes,
                // but ChangeProfile is still sent with NowProfile.
                if (this.Profile1.IsChecked.Value)
                {
                    this.Profile1.Style = (Style) base.FindResource("ProfileRadioButtonIII");
                    this.Profile2.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile3.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile4.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile5.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile6.Style = (Style) base.FindResource("ProfileRadioButton");
                }
                else if (this.Profile2.IsChecked.Value)
                {
                    this.Profile2.Style = (Style) base.FindResource("ProfileRadioButtonIII");
                    this.Profile1.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile3.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile4.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile5.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile6.Style = (Style) base.FindResource("ProfileRadioButton");
                }
                else if (this.Profile3.IsChecked.Value)
                {
                    this.Profile3.Style = (Style) base.FindResource("ProfileRadioButtonIII");
                    this.Profile2.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile1.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile4.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile5.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile6.Style = (Style) base.FindResource("ProfileRadioButton");
                }
                else if (this.Profile4.IsChecked.Value)
                {
                    this.Profile4.Style = (Style) base.FindResource("ProfileRadioButtonIII");
                    this.Profile2.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile3.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile1.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile5.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile6.Style = (Style) base.FindResource("ProfileRadioButton");
                }
                else if (this.Profile5.IsChecked.Value)
                {
                    this.Profile5.Style = (Style) base.FindResource("ProfileRadioButtonIII");
                    this.Profile2.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile3.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile4.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile1.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile6.Style = (Style) base.FindResource("ProfileRadioButton");
                }
                else if (this.Profile6.IsChecked.Value)
                {
                    this.Profile6.Style = (Style) base.FindResource("ProfileRadioButtonIII");
                    this.Profile5.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile2.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile3.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile4.Style = (Style) base.FindResource("ProfileRadioButton");
                    this.Profile1.Style = (Style) base.FindResource("ProfileRadioButton");
                }
                Functions.ChangeProfile(this.DevicePath, this.NowProfile, this.Delay);
            }
            else if (button.Name == "PLink")
            {
                // Linking requires one of the six profiles to be checked; otherwise the click does
                // nothing.
                if (((this.Profile1.IsChecked.Value || this.Profile2.IsChecked.Value) || (this.Profile3.IsChecked.Value || this.Profile4.IsChecked.Value)) || (this.Profile5.IsChecked.Value || this.Profile6.IsChecked.Value))
                {
                    // SelectLinkFile returns an array whose element 0 is stored as the link path
                    // and element 2 as the link name. An empty path ends the click with nothing
                    // stored.
                    string[] linkFile = WinFormControls.SelectLinkFile(true);
                    if (linkFile[0] == "")
                    {
                        return;
                    }
                    // The registry keys use NowProfile as the number, while the branch below is
                    // chosen by the checked radio button. The two agree only when NowProfile
                    // follows the checked profile with Profile1 as 0.
                    this.SetRegSetting("Profile" + this.NowProfile + "LinkON", "TRUE");
                    this.SetRegSetting("Profile" + this.NowProfile + "LinkName", linkFile[2]);
                    this.SetRegSetting("Profile" + this.NowProfile + "LinkPath", linkFile[0]);
                    if (this.Profile1.IsChecked.Value)
                    {
                        // Each link array holds the path at index 0 and the name at index 1.
                        // Making the matching P button visible gives access to the unlink flow
                        // below.
                        EEPROMAddress.Profile1Link[0] = linkFile[0];
                        EEPROMAddress.Profile1Link[1] = linkFile[2];
                        this.P1.Visibility = Visibility.Visible;
                    }
                    else if (this.Profile2.IsChecked.Value)
                    {
                        EEPROMAddress.Profile2Link[0] = linkFile[0];
                        EEPROMAddress.Profile2Link[1] = linkFile[2];
                        this.P2.Visibility = Visibility.Visible;
                    }
                    else if (this.Profile3.IsChecked.Value)
                    {
                        EEPROMAddress.Profile3Link[0] = linkFile[0];
                        EEPROMAddress.Profile3Link[1] = linkFile[2];
                        this.P3.Visibility = Visibility.Visible;
                    }
                    else if (this.Profile4.IsChecked.Value)
                    {
                        EEPROMAddress.Profile4Link[0] = linkFile[0];
                        EEPROMAddress.Profile4Link[1] = linkFile[2];
                        this.P4.Visibility = Visibility.Visible;
                    }
                    else if (this.Profile5.IsChecked.Value)
                    {
                        EEPROMAddress.Profile5Link[0] = linkFile[0];
                        EEPROMAddress.Profile5Link[1] = linkFile[2];
                        this.P5.Visibility = Visibility.Visible;
                    }
                    else if (this.Profile6.IsChecked.Value)
                    {
                        EEPROMAddress.Profile6Link[0] = linkFile[0];
                        EEPROMAddress.Profile6Link[1] = linkFile[2];
                        this.P6.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                // P1 to P6 reopen a profile's link. The registry keys count from 0, so P1 reads
                // Profile0LinkName and Profile0LinkPath. The in-memory link is refreshed from the
                // registry before the Link dialog receives the path, the profile caption and the
                // zero-based index.
                if (button.Name == "P1")
                {
                    EEPROMAddress.Profile1Link[1] = this.GetRegSetting("Profile0LinkName");
                    EEPROMAddress.Profile1Link[0] = this.GetRegSetting("Profile0LinkPath");
                    Link link = new Link(EEPROMAddress.Profile1Link[0], this.Profile1.Content.ToString(), 0) { Owner = this };
                    link.ShowDialog();
                    // On confirmation the link array is replaced with a fresh two-element array
                    // before the settings are written. The LinkON flag is set to "FALSE", and the
                    // Name and Path settings are written from that fresh array's entries rather
                    // than from the previous link.
                    if (link.DialogResult.Value)
                    {
                        EEPROMAddress.Profile1Link = new string[2];
                        this.SetRegSetting("Profile0LinkON", "FALSE");
                        this.SetRegSetting("Profile0LinkName", EEPROMAddress.Profile1Link[1]);
                        this.SetRegSetting("Profile0LinkPath", EEPROMAddress.Profile1Link[0]);
                    }
                }
                else if (button.Name == "P2")
                {
                    EEPROMAddress.Profile2Link[1] = this.GetRegSetting("Profile1LinkName");
                    EEPROMAddress.Profile2Link[0] = this.GetRegSetting("Profile1LinkPath");
                    Link link = new Link(EEPROMAddress.Profile2Link[0], this.Profile2.Content.ToString(), 1) { Owner = this };
                    link.ShowDialog();
                    if (link.DialogResult.Value)
                    {
                        EEPROMAddress.Profile2Link = new string[2];
                        this.SetRegSetting("Profile1LinkON", "FALSE");
                        this.SetRegSetting("Profile1LinkName", EEPROMAddress.Profile2Link[1]);
                        this.SetRegSetting("Profile1LinkPath", EEPROMAddress.Profile2Link[0]);
                    }
                }
                else if (button.Name == "P3")
                {
                    EEPROMAddress.Profile3Link[1] = this.GetRegSetting("Profile2LinkName");
                    EEPROMAddress.Profile3Link[0] = this.GetRegSetting("Profile2LinkPath");
                    Link link = new Link(EEPROMAddress.Profile3Link[0], this.Profile3.Content.ToString(), 2) { Owner = this };
                    link.ShowDialog();
                    if (link.DialogResult.Value)
                    {
                        EEPROMAddress.Profile3Link = new string[2];
                        this.SetRegSetting("Profile2LinkON", "FALSE");
                        this.SetRegSetting("Profile2LinkName", EEPROMAddress.Profile3Link[1]);
                        this.SetRegSetting("Profile2LinkPath", EEPROMAddress.Profile3Link[0]);
                    }
                }
                else if (button.Name == "P4")
                {
                    EEPROMAddress.Profile4Link[1] = this.GetRegSetting("Profile3LinkName");
                    EEPROMAddress.Profile4Link[0] = this.GetRegSetting("Profile3LinkPath");
                    Link link = new Link(EEPROMAddress.Profile4Link[0], this.Profile4.Content.ToString(), 3) { Owner = this };
                    link.ShowDialog();
                    if (link.DialogResult.Value)
                    {
                        EEPROMAddress.Profile4Link = new string[2];
                        this.SetRegSetting("Profile3LinkON", "FALSE");
                        this.SetRegSetting("Profile3LinkName", EEPROMAddress.Profile4Link[1]);
                        this.SetRegSetting("Profile3LinkPath", EEPROMAddress.Profile4Link[0]);
                    }
                }
                else if (button.Name == "P5")
                {
                    EEPROMAddress.Profile5Link[1] = this.GetRegSetting("Profile4LinkName");
                    EEPROMAddress.Profile5Link[0] = this.GetRegSetting("Profile4LinkPath");
                    Link link = new Link(EEPROMAddress.Profile5Link[0], this.Profile5.Content.ToString(), 4) { Owner = this };
                    link.ShowDialog();
                    if (link.DialogResult.Value)
                    {
                        EEPROMAddress.Profile5Link = new string[2];
                        this.SetRegSetting("Profile4LinkON", "FALSE");
                        this.SetRegSetting("Profile4LinkName", EEPROMAddress.Profile5Link[1]);
                        this.SetRegSetting("Profile4LinkPath", EEPROMAddress.Profile5Link[0]);
                    }
                }
                else if (button.Name == "P6")
                {
                    EEPROMAddress.Profile6Link[1] = this.GetRegSetting("Profile5LinkName");
                    EEPROMAddress.Profile6Link[0] = this.GetRegSetting("Profile5LinkPath");
                    Link link = new Link(EEPROMAddress.Profile6Link[0], this.Profile6.Content.ToString(), 5) { Owner = this };
                    link.ShowDialog();
                    if (link.DialogResult.Value)
                    {
                        EEPROMAddress.Profile6Link = new string[2];
                        this.SetRegSetting("Profile5LinkON", "FALSE");
                        this.SetRegSetting("Profile5LinkName", EEPROMAddress.Profile6Link[1]);
                        this.SetRegSetting("Profile5LinkPath", EEPROMAddress.Profile6Link[0]);
                    }
                }
                else if (button.Name == "Default")
                {
                    // Restores the current profile's 256-byte block from the _277 resource, which
                    // keeps profile blocks one 0x100 step higher. For example, with NowProfile 1,
                    // bytes 0x200–0x2FF of the resource go to 0x100–0x1FF. The shared block at
                    // 0x500 is refilled from resource offset 0x600 on each pass.
                    for (int j = 0; j < 0x100; j++)
                    {
                        EEPROMAddress.ProfileData[(0x100 * this.NowProfile) + j] = SPATHA.Properties.Resources._277[(0x100 + (0x100 * this.NowProfile)) + j];
                        EEPROMAddress.ProfileData[0x500 + j] = SPATHA.Properties.Resources._277[0x600 + j];
                    }
                    // Fills the current profile's 0x1800-byte region, which starts at 0x600 plus
                    // 0x1800 times NowProfile, with 0xFF. For NowProfile 1 that is 0x1E00 through
                    // 0x35FF.
                    for (int i = 0; i < 0x1800; i++)
                    {
                        EEPROMAddress.ProfileData[0x600 + (0x1800 * this.NowProfile) + i] = 0xff;
                    }
                    // Writes the same value to offset 203 (0xCB) in the profile block and at the
                    // same offset in the shared 0x500 block. The value is 20 times
                    // BatteryFullLevel over 100, truncated by the byte cast, so a level of 50
                    // stores 10.
                    EEPROMAddress.ProfileData[203 + (0x100 * this.NowProfile)] = (byte) (20.0 * (this.BatteryFullLevel / 100.0));
                    EEPROMAddress.ProfileData[0x5cb] = (byte) (20.0 * (this.BatteryFullLevel / 100.0));
                    // Every page is reloaded so the restored bytes show on screen. LED sync is
                    // unchecked, and Write is enabled because the new data has not been sent yet.
                    this.LoadProfileName();
                    this.LoadButtonPage();
                    this.LoadCalPage();
                    this.LoadLightPage();
                    this.LoadPerformancePage();
                    this.LoadPowerPage();
                    this.LEDDSYNC.IsChecked = false;
                    this.Write.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Empty handler: hovering a button triggers nothing here.
        /// </summary>
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Empty handler: leaving a button triggers nothing here.
        /// </summary>
        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
        }
    }
}
