using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Lan
{
    /// <summary>
    /// The texts of the window and of the button dialog. Each language is a table of texts by
    /// name; the base language is the one the windows are written in, and the selected one is the
    /// one they show. A text the selected language lacks is shown in English.
    /// </summary>
    public static class Language
    {
        private static readonly Dictionary<string, string> English = new Dictionary<string, string>
        {
            ["Button"] = "Button",
            ["change to be:"] = "change to be:",
            ["Text553"] = "At least one button must stay Left Click.",
            ["Text584"] = "Surface calibration is complete.",
            ["Text627"] = "Scroll Up",
            ["Text628"] = "Scroll Down",
            ["Text630"] = "Left Click",
            ["Text631"] = "Right Click",
            ["Text632"] = "Scroll Click",
            ["Text633"] = "Backward",
            ["Text634"] = "Forward",
            ["Text638"] = "Double Click",
            ["Text640"] = "Unreadable macro",
            ["Text641"] = "Scroll Left",
            ["Text642"] = "Scroll Right",
            ["Text656"] = "Disable",
            ["Text659"] = "Close Apps",
            ["Text660"] = "Show Desktop",
            ["Text661"] = "Minimize Window",
            ["Text662"] = "Cut",
            ["Text663"] = "Copy",
            ["Text664"] = "Paste",
            ["Text665"] = "Undo",
            ["Text667"] = "Volume Up",
            ["Text668"] = "Volume Down",
            ["Text669"] = "Mute",
            ["Text674"] = "Play / Pause",
            ["Text675"] = "Previous Track",
            ["Text676"] = "Next Track",
            ["Text677"] = "Calculator",
            ["Text678"] = "My Computer",
            ["Text679"] = "Web Home",
            ["Text680"] = "E-mail",
            ["Text681"] = "Media Player",
            ["Text682"] = "Play",
            ["Text683"] = "Stop",
            ["Text740"] = "DPI Switch",
            ["Text755"] = "Sensitivity",
        };

        private static readonly Dictionary<int, Dictionary<string, string>> Languages = new Dictionary<int, Dictionary<string, string>>
        {
            [1033] = English,
        };

        private static Dictionary<string, string> Base = English;
        private static Dictionary<string, string> Selected = English;

        public static string Text553, Text584, Text627, Text628, Text630, Text631, Text632, Text633, Text634, Text638;
        public static string Text640, Text641, Text642, Text656, Text659, Text660, Text661, Text662, Text663, Text664, Text665;
        public static string Text667, Text668, Text669, Text674, Text675, Text676, Text677, Text678, Text679, Text680, Text681, Text682, Text683;
        public static string Text740, Text755;

        /// <summary>
        /// Selects a language by its LCID, 0 meaning the system's UI language; an unknown one
        /// selects English. Without apply, it also becomes the base that texts are translated from.
        /// </summary>
        public static void LanguageSelect(int lcid, bool apply)
        {
            if (lcid == 0)
            {
                lcid = CultureInfo.CurrentUICulture.LCID;
            }
            if (!Languages.TryGetValue(lcid, out Selected))
            {
                Selected = English;
            }
            if (!apply)
            {
                Base = Selected;
            }
        }

        /// <summary>
        /// Fills every TextNNN with the selected language's text.
        /// </summary>
        public static void PathText()
        {
            foreach (FieldInfo field in typeof(Language).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                field.SetValue(null, Text(field.Name));
            }
        }

        /// <summary>
        /// The selected language's text for a text of the base language; a text the table does not
        /// hold comes back as it is.
        /// </summary>
        public static string SetText(string text)
        {
            foreach (KeyValuePair<string, string> entry in Base)
            {
                if (entry.Value == text)
                {
                    return Text(entry.Key);
                }
            }
            return text;
        }

        /// <summary>
        /// Translates the texts shown by these elements and by everything they hold.
        /// </summary>
        public static void SetText(UIElementCollection elements)
        {
            foreach (UIElement element in elements)
            {
                SetText(element);
            }
        }

        private static void SetText(object element)
        {
            if (element is Panel panel)
            {
                SetText(panel.Children);
            }
            else if (element is TextBlock block)
            {
                block.Text = SetText(block.Text);
            }
            if (element is ContentControl control)
            {
                if (control.Content is string content)
                {
                    control.Content = SetText(content);
                }
                else
                {
                    SetText(control.Content);
                }
            }
            if (element is ItemsControl items)
            {
                foreach (object item in items.Items)
                {
                    SetText(item);
                }
            }
        }

        private static string Text(string name)
        {
            return Selected.TryGetValue(name, out string text) ? text : English[name];
        }
    }
}
