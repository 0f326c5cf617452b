// Stand-in for Microsoft.WindowsAPICodePack.Shell.dll's open dialog, which no registry serves.
// It hands on to WPF's own Microsoft.Win32.OpenFolderDialog.
using System;
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// Picks a folder; its callers only set IsFolderPicker, and dispose it after use.
    /// </summary>
    public class CommonOpenFileDialog : IDisposable
    {
        public bool IsFolderPicker { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            var dialog = new OpenFolderDialog();
            if (dialog.ShowDialog() != true)
            {
                return CommonFileDialogResult.Cancel;
            }

            FileName = dialog.FolderName;
            return CommonFileDialogResult.Ok;
        }

        /// <summary>
        /// WPF's dialog holds nothing once ShowDialog returns, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
