/*
 * Stands in for Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog of the Windows API Code
 * Pack: a WPF SaveFileDialog.
 */
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonSaveFileDialog : CommonFileDialog
    {
        public bool OverwritePrompt { get; set; }

        protected override CommonItemDialog CreateDialog()
        {
            return new SaveFileDialog() { OverwritePrompt = OverwritePrompt };
        }
    }
}
