using System.Windows;

namespace ChildUI
{
    /// <summary>
    /// A modal message with a button that closes it.
    /// </summary>
    public partial class PopMessage : Window
    {
        public PopMessage(string message)
        {
            InitializeComponent();
            Message.Text = message;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
