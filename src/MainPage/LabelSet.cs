/*
 * Paints WPF controls and a Window with an image background: each overload wraps a BitmapImage
 * built from the given Uri in a new ImageBrush and assigns it to the target's Background, and some
 * also set Foreground from a SolidColorBrush. Only the two Label overloads test their arguments
 * for null first; the rest rely on catching ArgumentNullException, which leaves the target
 * unchanged when Source is null. Calls are independent and share no state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MainPage
{
    internal static class LabelSet
    {
        // 背景に指定したSourceイメージを焼き込んだBackGroundをLabel Controlに貼り付ける。文字色はLC
        internal static void BackGround(Label Control, Uri Source, SolidColorBrush LC)
        {
            // A fresh brush is made per call, so controls never share one ImageBrush instance.
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // A null Control skips everything, including the Foreground step.
                if (Control != null)
                {
                    // With Source null the current Background stays, but Foreground below is still
                    // applied, e.g. (label, null, Brushes.Red) only recolours the text.
                    if (Source != null)
                    {
                        BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                        Control.Background = BC;
                    }

                    // A null LC leaves the existing Foreground as it is.
                    if (LC != null)
                    {
                        Control.Foreground = LC;
                    }

                    BC = null;
                }
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをLabel Controlに貼り付ける。
        internal static void BackGround(Label Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // Same guards as the three-argument Label overload, minus the foreground step.
                if (Control != null)
                {
                    if (Source != null)
                    {
                        BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                        Control.Background = BC;
                    }
                    BC = null;
                }
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをWindowに貼り付ける。
        internal static void BackGround(Window Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // Neither argument is tested here; a null Source makes the BitmapImage constructor
                // throw ArgumentNullException, which the empty catch swallows before Background is
                // touched.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをCheckBox Controlに貼り付ける。
        internal static void BackGround(CheckBox Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // Same pattern as the Window overload: a null Source ends the call through the
                // catch with Background unchanged.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        //  背景に指定したSourceイメージを焼き込んだBackGroundをSlider Controlに貼り付ける
        internal static void BackGround(Slider Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // As above, Background is assigned only after the BitmapImage is constructed
                // without an ArgumentNullException.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをListBoxItem Controlに貼り付ける
        internal static void BackGround(global::System.Windows.Controls.ListBoxItem Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // As above, Background is assigned only after the BitmapImage is constructed
                // without an ArgumentNullException.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをComboBoxコントロールに貼り付ける
        internal static void BackGround(ComboBox Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // As above, Background is assigned only after the BitmapImage is constructed
                // without an ArgumentNullException.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }

        // 背景に指定したSourceイメージを焼き込んだBackGroundをRadioButtonコントロールに貼り付ける。
        internal static void BackGround(RadioButton Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // As above, Background is assigned only after the BitmapImage is constructed
                // without an ArgumentNullException.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをTextBox Controlに貼り付ける。文字色はLC
        internal static void BackGround(TextBox Control, Uri Source, SolidColorBrush LC)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // Foreground is set after Background, so a null Source throws before either
                // assignment and LC is then not applied; this differs from the Label overload,
                // which sets LC independently of Source.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                Control.Foreground = LC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをTextBox Controlに貼り付ける
        internal static void BackGround(TextBox Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // Same order as the overload above, without the foreground step.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }


        // 背景に指定したSourceイメージを焼き込んだBackGroundをTextBlock Controlに貼り付ける
        internal static void BackGround(TextBlock Control, Uri Source)
        {
            global::System.Windows.Media.ImageBrush BC = new global::System.Windows.Media.ImageBrush();

            try
            {
                // TextBlock.Background takes the same ImageBrush; a null Source again leaves it
                // unchanged through the catch.
                BC.ImageSource = new global::System.Windows.Media.Imaging.BitmapImage(Source);
                Control.Background = BC;
                BC = null;
            }
            catch (ArgumentNullException)
            {
            }
        }
    }
}
