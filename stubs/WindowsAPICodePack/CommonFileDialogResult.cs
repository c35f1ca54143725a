/*
 * Stands in for Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult of the Windows API
 * Code Pack: how a file dialog was closed.
 */
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok = 1,
        Cancel = 2
    }
}
