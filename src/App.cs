using System;
using System.Windows;
using System.Windows.Input;

namespace SPATHA
{
    /// <summary>
    /// The start. It plays the part of the program that hosts the window: it opens it on the
    /// simulated mouse's wired path, or on the receiver's with the argument /receiver, or on a
    /// receiver whose mouse is switched off with /mouseoff, and hands each key pressed in the
    /// button dialog to the window as a captured key.
    /// </summary>
    public partial class App
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string argument = args.Length > 0 ? args[0] : "";
            string device = argument == "/receiver" ? "1824" : argument == "/mouseoff" ? "1824&mouseoff" : "181C";
            App app = new App();
            MainWindow window = new MainWindow(@"\\?\hid#simulated_" + device + "&col02", @"\\?\hid#simulated_" + device + "&col01", 100, 100, busy => true);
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
            app.Run(window);
        }
    }
}
