/*
 * Stand-in for Microsoft.WindowsAPICodePack's CommonOpenFileDialog (not served by NuGet here),
 * with only the members that dosyaseç_Click uses. It hands on to Windows Forms'
 * FolderBrowserDialog, so it only picks folders.
 */
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
