using System.IO;
using System.Windows.Forms;

namespace ChildUI
{
    /// <summary>
    /// Windows Forms dialogs the window uses.
    /// </summary>
    public static class WinFormControls
    {
        /// <summary>
        /// Lets the user pick the file of a program to link a profile to; programsOnly lists only
        /// .exe files. Returns the full path ("" when cancelled), the file name, and the name the
        /// link is shown under.
        /// </summary>
        public static string[] SelectLinkFile(bool programsOnly)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = programsOnly ? "Programs (*.exe)|*.exe" : "All files (*.*)|*.*";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return new[] { "", "", "" };
                }
                return new[] { dialog.FileName, Path.GetFileName(dialog.FileName), Path.GetFileNameWithoutExtension(dialog.FileName) };
            }
        }
    }
}
