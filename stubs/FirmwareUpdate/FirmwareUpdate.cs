// Stand-ins for the maker's firmware updaters (SPATHAMouseFirmwareUpdate.MainWindow and
// SPATHAReceiverFirmwareUpdate.MainWindow). They flash firmware that this project does not have,
// so each is a plain window that says so and closes with DialogResult false.
using System.Windows;
using System.Windows.Controls;

namespace SPATHAMouseFirmwareUpdate
{
    public class MainWindow : Window
    {
        public MainWindow(string hid, string mouse) : this("mouse")
        {
        }

        protected MainWindow(string device)
        {
            Title = "Firmware Update";
            Width = 360;
            Height = 160;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Button close = new Button { Content = "Close", Width = 80, Height = 26, Margin = new Thickness(12), HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += (sender, e) => DialogResult = false;
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "The " + device + " firmware must be updated with the maker's firmware updater.", TextWrapping = TextWrapping.Wrap, Margin = new Thickness(12) });
            panel.Children.Add(close);
            Content = panel;
        }
    }
}

namespace SPATHAReceiverFirmwareUpdate
{
    public class MainWindow : SPATHAMouseFirmwareUpdate.MainWindow
    {
        public MainWindow(string hid, string mouse) : base("receiver")
        {
        }
    }
}
