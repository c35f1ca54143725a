/*
 * Stands in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog of the Windows API Code
 * Pack: a WPF OpenFileDialog, or an OpenFolderDialog when IsFolderPicker is set. The folder dialog
 * returns only existing folders by itself, so EnsurePathExists applies to the file dialog.
 */
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool EnsureFileExists { get; set; }

        public bool EnsurePathExists { get; set; }

        public bool IsFolderPicker { get; set; }

        public bool Multiselect { get; set; }

        protected override CommonItemDialog CreateDialog()
        {
            if (IsFolderPicker)
            {
                return new OpenFolderDialog() { Multiselect = Multiselect };
            }
            return new OpenFileDialog()
            {
                CheckFileExists = EnsureFileExists,
                CheckPathExists = EnsurePathExists,
                Multiselect = Multiselect
            };
        }
    }
}
