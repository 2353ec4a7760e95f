using System.Windows;

namespace ChildUI
{
    /// <summary>
    /// Shows the program a profile is linked to. Remove Link gives DialogResult true, and the
    /// caller then unlinks; Close gives false.
    /// </summary>
    public partial class Link : Window
    {
        public Link(string linkPath, string profileName, int profileIndex)
        {
            InitializeComponent();
            Title = "Profile" + (profileIndex + 1) + " Link";
            ProfileName.Content = profileName;
            LinkPath.Text = linkPath;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = sender == Remove;
        }
    }
}
