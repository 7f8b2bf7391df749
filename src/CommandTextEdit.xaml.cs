/*
 * Loads lib/commands.txt into an editor, enables Save once the text differs from the file on disk,
 * and writes the text back on Save.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.IO;
using System.Windows.Controls;

namespace Ralranex
{
    /// <summary>
    /// Interaction logic for CommandTextEdit.xaml
    /// </summary>
    public partial class CommandTextEdit : MetroWindow
    {
        public CommandTextEdit()
        {
            InitializeComponent();
            // The relative path resolves against the current working directory.
            textEditor.Text = File.ReadAllText("lib/commands.txt");
            save.IsEnabled = false;
        }

        private void save_Click(object sender, RoutedEventArgs e)
        {
            File.WriteAllText("lib/commands.txt", textEditor.Text);
            save.IsEnabled = false;
        }

        private async void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void textEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The file is reread on every change, and Save is only ever enabled here, so it stays
            // on until the next save.
            if (textEditor.Text != File.ReadAllText("lib/commands.txt"))
            {
                save.IsEnabled = true;
            }
        }
    }
}
