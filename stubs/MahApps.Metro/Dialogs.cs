/*
 * Stand-in for the MahApps.Metro package (not served by NuGet here): its message dialog, handed on
 * to WPF's MessageBox. An affirmative and negative dialog asks Yes or No, an affirmative one shows
 * OK.
 */
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; }

        public string NegativeButtonText { get; set; }
    }

    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style, MetroDialogSettings settings)
        {
            MessageBoxButton buttons = style == MessageDialogStyle.AffirmativeAndNegative ? MessageBoxButton.YesNo : MessageBoxButton.OK;
            MessageBoxResult pressed = MessageBox.Show(window, message, title, buttons);
            bool affirmative = pressed == MessageBoxResult.Yes || pressed == MessageBoxResult.OK;
            return Task.FromResult(affirmative ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
        }
    }
}
