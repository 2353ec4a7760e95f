using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SPATHA
{
    /// <summary>
    /// The start. It plays the part of the program that hosts the window: it opens it on the
    /// simulated mouse's wired path, or on the receiver's with the argument /receiver, or on a
    /// receiver whose mouse is switched off with /mouseoff, hands each key pressed in the
    /// button dialog to the window as a captured key, and lists the stored profiles beside it.
    /// </summary>
    public partial class App
    {
        // Where the window opens: its top and its left edge.
        private const double Corner = 100;

        [STAThread]
        public static void Main(string[] args)
        {
            string argument = args.Length > 0 ? args[0] : "";
            string device = argument == "/receiver" ? "1824" : argument == "/mouseoff" ? "1824&mouseoff" : "181C";
            App app = new App();
            MainWindow window = new MainWindow(@"\\?\hid#simulated_" + device + "&col02", @"\\?\hid#simulated_" + device + "&col01", Corner, Corner, busy => true);
            // The dialog marks its own KeyDown handled, so the key is taken before, on its way down.
            EventManager.RegisterClassHandler(typeof(ButtonAssigment), UIElement.PreviewKeyDownEvent, new KeyEventHandler((sender, e) =>
            {
                int code = KeyInterop.VirtualKeyFromKey(e.Key == Key.System ? e.SystemKey : e.Key);
                window.GetKey(new Macro.Macro.Macrox
                {
                    Button = Macro.Macro.GetKeyData(Macro.Macro.GetKeyScanCode("", Macro.Macro.S75, code))[0],
                    Action = Macro.Macro.S75,
                    Delay = "0",
                    Kcode = code.ToString("X2"),
                });
            }));
            window.Loaded += (sender, e) => ShowStoredProfiles(window);
            app.Run(window);
        }

        /// <summary>
        /// The host's list of stored profiles, beside the window: one entry for each .SPAPF file in
        /// the window's profile folder, read when the list opens. Pressing on an entry drags it, and
        /// dropping it on Profile1 to Profile5 imports that profile.
        /// </summary>
        private static void ShowStoredProfiles(MainWindow window)
        {
            StackPanel entries = new StackPanel();
            foreach (string file in Directory.GetFiles(window.ProfileFolder, "*.SPAPF"))
            {
                RadioButton entry = new RadioButton { Content = Path.GetFileNameWithoutExtension(file), GroupName = "Stored", Margin = new Thickness(6) };
                entry.PreviewMouseLeftButtonDown += (sender, e) => DragDrop.DoDragDrop(entry, entry, DragDropEffects.Copy);
                entries.Children.Add(entry);
            }
            new Window
            {
                Title = "Stored profiles",
                Owner = window,
                ShowInTaskbar = false,
                Left = Corner + window.Width,
                Top = Corner,
                Width = 200,
                Height = 300,
                Content = new ScrollViewer { Content = entries },
            }.Show();
        }
    }
}
