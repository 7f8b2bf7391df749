/*
 * Offers an update: Update launches the updater and shuts the app down, while Cancel only closes
 * this window.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Diagnostics;

namespace Ralranex
{
    /// <summary>
    /// Interaction logic for UpdateNotify.xaml
    /// </summary>
    public partial class UpdateNotify : MetroWindow
    {
        public UpdateNotify()
        {
            InitializeComponent();

            // A missing serverVersion key yields null, which concatenates as empty text.
            updateMessage.Content = "Would you like to update to version " + Application.Current.Properties["serverVersion"] + "?";
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void updateButton_Click(object sender, RoutedEventArgs e)
        {
            // appLocation is joined to the updater path with no separator, so it must end with
            // one.
            Process.Start(Application.Current.Properties["appLocation"] + "lib/Ralranex Updater/RalranexUpdater.exe");
            Application.Current.Shutdown();
        }
    }
}
