using System.Windows;

namespace ChildUI
{
    /// <summary>
    /// Asks before a manual surface calibration: OK gives DialogResult true, Cancel false.
    /// </summary>
    public partial class PopMessageSur : Window
    {
        public PopMessageSur()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = sender == OK;
        }
    }
}
