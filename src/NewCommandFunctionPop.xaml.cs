/*
 * Shows only the input row for the action chosen before this window opened, read from
 * Application.Current.Properties["retriveNewAction"]. The Done button stays enabled only while a
 * text box holds text. Browse buttons fill the box from a file or folder picker. On Done, each
 * non-empty box appends its text as one line to its own text file under lib, relative to the
 * working directory, and the window closes. Because only one row is shown, one dialog normally
 * adds one line to one file.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MahApps.Metro;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Controls.Primitives;

namespace Ralranex
{
    /// <summary>
    /// Interaction logic for NewCommandFunctionPop.xaml
    /// </summary>
    public partial class NewCommandFunctionPop : MetroWindow
    {
        public static class Globals
        {
            public static int newSpeechNum = 1;
        }

        public NewCommandFunctionPop()
        {
            InitializeComponent();
            // The label echoes the chosen action. Each check below reveals the label, box and any
            // Browse or Insert name button of one action, so for a value that passes none of them
            // only this label and the disabled Done button show.
            actionCreated.Content = Application.Current.Properties["retriveNewAction"];
            if (Application.Current.Properties["retriveNewAction"] == "Speak")
            {
                speakL1.Visibility = Visibility.Visible;
                speakTB1.Visibility = Visibility.Visible;
                speakB1.Visibility = Visibility.Visible;
            }
            if (Application.Current.Properties["retriveNewAction"] == "Open Program")
            {
                programL1.Visibility = Visibility.Visible;
                programB1.Visibility = Visibility.Visible;
                programTB1.Visibility = Visibility.Visible;
            }
            if (Application.Current.Properties["retriveNewAction"] == "Open File")
            {
                fileL1.Visibility = Visibility.Visible;
                fileB1.Visibility = Visibility.Visible;
                fileTB1.Visibility = Visibility.Visible;
            }
            if (Application.Current.Properties["retriveNewAction"] == "Open Folder")
            {
                folderL1.Visibility = Visibility.Visible;
                folderB1.Visibility = Visibility.Visible;
                folderTB1.Visibility = Visibility.Visible;
            }
            if (Application.Current.Properties["retriveNewAction"] == "Open Website")
            {
                webTB1.Visibility = Visibility.Visible;
                webL1.Visibility = Visibility.Visible;
            }
            if (Application.Current.Properties["retriveNewAction"] == "CMD Command")
            {
                cmdTB1.Visibility = Visibility.Visible;
                cmdL1.Visibility = Visibility.Visible;
            }
            if (Application.Current.Properties["retriveNewAction"] == "Custom C#")
            {
                cSharpL1.Visibility = Visibility.Visible;
                cSharpB1.Visibility = Visibility.Visible;
                cSharpTB1.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Every row is hidden first, then each of the six boxes is checked on its own, so an empty
        /// box writes nothing and leaves its file untouched. File.AppendAllText creates a missing
        /// file but not a missing lib folder, and Environment.NewLine after each value keeps one
        /// entry per line.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            speakL1.Visibility = Visibility.Hidden;
            speakB1.Visibility = Visibility.Hidden;
            speakTB1.Visibility = Visibility.Hidden;
            programL1.Visibility = Visibility.Hidden;
            programB1.Visibility = Visibility.Hidden;
            programTB1.Visibility = Visibility.Hidden;
            fileL1.Visibility = Visibility.Hidden;
            fileB1.Visibility = Visibility.Hidden;
            fileTB1.Visibility = Visibility.Hidden;
            folderL1.Visibility = Visibility.Hidden;
            folderB1.Visibility = Visibility.Hidden;
            folderTB1.Visibility = Visibility.Hidden;
            webTB1.Visibility = Visibility.Hidden;
            webL1.Visibility = Visibility.Hidden;
            cmdTB1.Visibility = Visibility.Hidden;
            cmdL1.Visibility = Visibility.Hidden;
            cSharpL1.Visibility = Visibility.Hidden;
            cSharpB1.Visibility = Visibility.Hidden;
            cSharpTB1.Visibility = Visibility.Hidden;
            if (speakTB1.Text != "")
            {
                // The speak text is stored exactly as typed, including any marker added by
                // speakB1_Click.
                File.AppendAllText("lib/newSpeech.txt", speakTB1.Text + Environment.NewLine);
            }
            if (programTB1.Text != "")
            {
                File.AppendAllText("lib/newProgram.txt", programTB1.Text + Environment.NewLine);
            }
            if (fileTB1.Text != "")
            {
                File.AppendAllText("lib/newFile.txt", fileTB1.Text + Environment.NewLine);
            }
            if (folderTB1.Text != "")
            {
                File.AppendAllText("lib/newFolder.txt", folderTB1.Text + Environment.NewLine);
            }
            if (webTB1.Text != "")
            {
                File.AppendAllText("lib/newWebsite.txt", webTB1.Text + Environment.NewLine);
            }
            if (cmdTB1.Text != "")
            {
                File.AppendAllText("lib/newCMD.txt", cmdTB1.Text + Environment.NewLine);
            }
            this.Close();
        }

        /// <summary>
        /// Appends the marker with a space on each side so it stays a separate word, e.g. "Hello"
        /// becomes "Hello %!0NME0!% ". It always goes at the end, not at the caret, and the text
        /// change enables Done through speakTB1_TextChanged.
        /// </summary>
        private void speakB1_Click(object sender, RoutedEventArgs e)
        {
            speakTB1.Text = speakTB1.Text + " %!0NME0!% ";
        }

        /// <summary>
        /// Enables Done only while this box holds text. Each box has its own handler in this
        /// pattern, and each looks only at its own box, so the box edited last decides Done's
        /// state.
        /// </summary>
        private void speakTB1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (speakTB1.Text != "")
            {
                close.IsEnabled = true;
            }
            if (speakTB1.Text == "")
            {
                close.IsEnabled = false;
            }
        }

        /// <summary>
        /// Limits the picker to .exe files. Cancelling leaves the box unchanged, while a pick sets
        /// Text, which fires programTB1_TextChanged and enables Done.
        /// </summary>
        private void programB1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = ("EXE files (*.exe)|*.exe");
            if (openFileDialog1.ShowDialog() == true)
            {
                programTB1.Text = openFileDialog1.FileName;
            }
        }

        private void programTB1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (programTB1.Text != "")
            {
                close.IsEnabled = true;
            }
            if (programTB1.Text == "")
            {
                close.IsEnabled = false;
            }
        }

        /// <summary>
        /// Works like programB1_Click but without a file type limit.
        /// </summary>
        private void fileB1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = ("All files (*.*)|*.*");
            if (openFileDialog1.ShowDialog() == true)
            {
                fileTB1.Text = openFileDialog1.FileName;
            }
        }

        private void fileTB1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (fileTB1.Text != "")
            {
                close.IsEnabled = true;
            }
            if (fileTB1.Text == "")
            {
                close.IsEnabled = false;
            }
        }

        /// <summary>
        /// Uses the Windows API Code Pack dialog because it can pick folders. Passing this makes
        /// the dialog owned by this window, and only an Ok result copies the chosen path into
        /// folderTB1.
        /// </summary>
        private void folderB1_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            CommonFileDialogResult result = dialog.ShowDialog(this);
            if (result == CommonFileDialogResult.Ok)
            {
                folderTB1.Text = dialog.FileName;
            }
        }

        private void folderTB1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (folderTB1.Text != "")
            {
                close.IsEnabled = true;
            }
            if (folderTB1.Text == "")
            {
                close.IsEnabled = false;
            }
        }

        /// <summary>
        /// The website and command boxes have no Browse button, so typing is the only way to fill
        /// them and enable Done.
        /// </summary>
        private void webTB1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (webTB1.Text != "")
            {
                close.IsEnabled = true;
            }
            if (webTB1.Text == "")
            {
                close.IsEnabled = false;
            }
        }

        private void cmdTB1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (cmdTB1.Text != "")
            {
                close.IsEnabled = true;
            }
            if (cmdTB1.Text == "")
            {
                close.IsEnabled = false;
            }
        }
    }
}
