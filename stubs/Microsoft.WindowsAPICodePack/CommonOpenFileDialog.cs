/*
 * Stand-in for the Windows API Code Pack (not served by NuGet here): its open dialog as a folder
 * picker, handed on to Windows Forms' FolderBrowserDialog, owned by the given window. It picks a
 * folder whatever IsFolderPicker holds: the program only ever asks for one.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            NativeWindow owner = new NativeWindow();
            owner.AssignHandle(new WindowInteropHelper(ownerWindow).Handle);
            try
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog(owner) != DialogResult.OK)
                    {
                        return CommonFileDialogResult.Cancel;
                    }
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            finally
            {
                owner.ReleaseHandle();
            }
        }
    }
}
