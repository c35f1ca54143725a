/*
 * Stands in for Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialog of the Windows API Code
 * Pack. ShowDialog hands the settings to the WPF dialog that the derived class creates
 * (Microsoft.Win32.OpenFileDialog, SaveFileDialog or OpenFolderDialog), shows it and takes the
 * chosen file or folder into FileName.
 */
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public abstract class CommonFileDialog : IDisposable
    {
        public string? DefaultExtension { get; set; }

        public string? FileName { get; private set; }

        public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();

        public string? InitialDirectory { get; set; }

        public string? Title { get; set; }

        public CommonFileDialogResult ShowDialog()
        {
            CommonItemDialog dialog = CreateDialog();
            dialog.Title = Title;
            dialog.InitialDirectory = InitialDirectory;
            if (dialog is FileDialog fileDialog)
            {
                fileDialog.DefaultExt = DefaultExtension;
                fileDialog.Filter = String.Join("|", Filters);
            }

            if (dialog.ShowDialog() != true)
            {
                return CommonFileDialogResult.Cancel;
            }
            FileName = dialog is OpenFolderDialog folderDialog ? folderDialog.FolderName : ((FileDialog)dialog).FileName;
            return CommonFileDialogResult.Ok;
        }

        /// <summary>
        /// The WPF dialogs hold no native resources between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        protected abstract CommonItemDialog CreateDialog();
    }
}
