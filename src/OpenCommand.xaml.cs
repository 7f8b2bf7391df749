/*
 * Lists the commands saved in lib/commands.txt and lets the user filter, pick or delete them,
 * reporting a pick through Application.Current.Properties. The file holds runs of lines starting
 * with case " followed by body lines ending in break;, and each run of case lines becomes one list
 * entry with its names joined by " | ". The constructor, the search handler and remove_Click each
 * rebuild the list with the same parsing loop. A change to the entry format must therefore be made
 * in all three places and in the reverse mapping in remove_Click. Select and Remove stay disabled
 * until an item is selected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using MahApps.Metro;
using MahApps.Metro.Controls;
using System.Windows.Controls.Primitives;

namespace Ralranex
{
    /// <summary>
    /// Interaction logic for OpenCommand.xaml
    /// </summary>
    public partial class OpenCommand : MetroWindow
    {
        List<string> list = new List<string>();
        public OpenCommand()
        {
            InitializeComponent();
            // An empty file leaves only the message and a Close button. This window then becomes
            // the application's main window, sized 210 by 75.
            if (File.ReadAllText("lib/commands.txt") == "")
            {
                noCommand.Visibility = Visibility.Visible;
                searchBox.Visibility = Visibility.Hidden;
                commandsList.Visibility = Visibility.Hidden;
                select.Visibility = Visibility.Hidden;
                cancel.Content = "Close";
                Application.Current.MainWindow = this;
                Application.Current.MainWindow.Height = 75;
                Application.Current.MainWindow.Width = 210;
            }
            if (File.ReadAllText("lib/commands.txt") != "")
            {
                noCommand.Visibility = Visibility.Hidden;
                select.IsEnabled = false;
                // These are reset on every opening, so after the window closes they show a pick
                // only if select_Click ran.
                Application.Current.Properties["commandOpenEdit"] = null;
                Application.Current.Properties["openComNoClose"] = "false";
                string[] contents = File.ReadAllLines("lib/commands.txt");
                string inputCommand = null;
                // inputCommand collects the names of the current run, caseCount counts its case
                // lines, runOpen marks that a run is open, and runEnded marks that it has ended.
                bool runEnded = false;
                int caseCount = 0;
                bool runOpen = false;
                foreach (string line in contents)
                {
                    // Take(6) is used because Substring would throw on lines shorter than six
                    // characters.
                    string first6 = new string(line.Take(6).ToArray());
                    if (first6 == "case \"")
                    {
                        runOpen = true;
                        // Strips the leading case " (six characters) and the trailing ": (two), so
                        // case "open mail": yields open mail.
                        string caseName = line.Substring(6);
                        caseName = caseName.Remove(caseName.Length - 2, 2);
                        if (caseCount == 0)
                        {
                            inputCommand = caseName;
                        }
                        if (caseCount > 0)
                        {
                            inputCommand = inputCommand + " | " + caseName;
                        }
                        caseCount++;
                    }
                    // The first non-case line after a run closes it, and the entry is added at
                    // once with the state reset. For example, case "hi":, then case "hello":, then
                    // a body line gives hi | hello.
                    if (first6 != "case \"" && runOpen == true)
                    {
                        runEnded = true;
                    }
                    if (runEnded == true && runOpen == true)
                    {
                        commandsList.Items.Add(inputCommand);
                        inputCommand = null;
                        runOpen = false;
                        caseCount = 0;
                        runEnded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the full list from the file on every keystroke, then removes each entry that
        /// does not contain the search text. Contains is ordinal and case-sensitive, and an empty
        /// search keeps every entry. Clearing Items drops any selection, which disables Select and
        /// Remove through commandsList_SelectionChanged.
        /// </summary>
        private void searchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            commandsList.Items.Clear();
            string[] contents = File.ReadAllLines("lib/commands.txt");
            string inputCommand = null;
            bool runEnded = false;
            int caseCount = 0;
            bool runOpen = false;
            foreach (string line in contents)
            {
                string first6 = new string(line.Take(6).ToArray());
                if (first6 == "case \"")
                {
                    runOpen = true;
                    string caseName = line.Substring(6);
                    caseName = caseName.Remove(caseName.Length - 2, 2);
                    if (caseCount == 0)
                    {
                        inputCommand = caseName;
                    }
                    if (caseCount > 0)
                    {
                        inputCommand = inputCommand + " | " + caseName;
                    }
                    caseCount++;
                }
                if (first6 != "case \"" && runOpen == true)
                {
                    runEnded = true;
                }
                if (runEnded == true && runOpen == true)
                {
                    commandsList.Items.Add(inputCommand);
                    inputCommand = null;
                    runOpen = false;
                    caseCount = 0;
                    runEnded = false;
                }
            }
            // The items are copied with ToList first, because removing from Items while
            // enumerating it directly would throw.
            foreach (String item in commandsList.Items.OfType<String>().ToList())
            {
                bool noMatch = true;
                if (item.Contains(searchBox.Text))
                {
                    noMatch = false;
                }
                if (noMatch)
                {
                    commandsList.Items.Remove(item);
                }
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // Records in clonePop that the window closed without a pick.
            Application.Current.Properties["clonePop"] = "false";
            this.Close();
        }

        private void select_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is not null here, since Select is enabled only with a selection. The
            // joined string, such as hi | hello, is stored unchanged.
            Application.Current.Properties["commandOpenEdit"] = commandsList.SelectedItem.ToString();
            Application.Current.Properties["openComNoClose"] = "true";
            Application.Current.Properties["clonePop"] = "true";
            this.Close();
        }

        private void commandsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool hasSelection = commandsList.SelectedItem != null;
            select.IsEnabled = hasSelection;
            remove.IsEnabled = hasSelection;
        }

        /// <summary>
        /// Turns the selected entry back into the exact case lines it came from, finds them in the
        /// file, and deletes the text from there through the next break;.
        /// </summary>
        private void remove_Click(object sender, RoutedEventArgs e)
        {
            string contents = File.ReadAllText("lib/commands.txt");
            string remainingText = null;
            string caseLines = null;
            string cmdName = commandsList.SelectedItem.ToString();
            string remCmdName;
            // cmdNum is the number of names, one more than the count of | separators. For hi |
            // hello, Split gives two parts, so cmdNum is 2.
            int cmdNum = cmdName.Split(new char[] { '|' }).Length - 1;
            cmdNum = cmdNum + 1;
            for (int i = 0; i < cmdNum; i++)
            {
                if (i != cmdNum - 1)
                {
                    // For every name but the last, the first name is cut off the front. With hi |
                    // hello, remCmdName becomes hello, cmdName becomes hi, and case "hi": plus a
                    // line break is added.
                    remCmdName = cmdName.Substring(cmdName.IndexOf("| "));
                    remCmdName = remCmdName.Substring(2, remCmdName.Length - 2);
                    cmdName = cmdName.Substring(0, cmdName.IndexOf(" |") + 1);
                    cmdName = cmdName.Substring(0, cmdName.Length - 1);
                    caseLines = caseLines + "case \"" + cmdName + "\":" + Environment.NewLine;
                    cmdName = remCmdName;
                }
                if (i == cmdNum - 1)
                {
                    // The last name gets no line break, so caseLines ends at the final ": of the
                    // run.
                    caseLines = caseLines + "case \"" + cmdName + "\":";
                }
            }
            string commandBlock = null;
            // Because caseLines is joined with Environment.NewLine, a multi-name entry matches only
            // if the file uses those same line breaks; otherwise commandBlock stays null and the
            // file is written back unchanged.
            if (contents.Contains(caseLines))
            {
                commandBlock = contents.Substring(contents.IndexOf(caseLines));
                // The text from the first match is cut just after the b of the next break;, and
                // that b is then replaced by the whole word. This leaves the block from the first
                // case line through break;.
                commandBlock = commandBlock.Substring(0, commandBlock.IndexOf("break;") + 1);
                commandBlock = commandBlock.Substring(0, commandBlock.Length - 1);
                commandBlock = commandBlock + "break;";
            }
            // Replace removes every occurrence of that block, not just the first, before the file
            // is rewritten.
            remainingText = commandBlock == null ? contents : contents.Replace(commandBlock, "");
            File.WriteAllText("lib/commands.txt", remainingText);
            commandsList.Items.Clear();
            // The list is rebuilt with the constructor's parsing, so it reflects the file as just
            // written.
            string[] contents3 = File.ReadAllLines("lib/commands.txt");
            string inputCommand = null;
            bool runEnded = false;
            int caseCount = 0;
            bool runOpen = false;
            foreach (string line in contents3)
            {
                string first6 = new string(line.Take(6).ToArray());
                if (first6 == "case \"")
                {
                    runOpen = true;
                    string caseName = line.Substring(6);
                    caseName = caseName.Remove(caseName.Length - 2, 2);
                    if (caseCount == 0)
                    {
                        inputCommand = caseName;
                    }
                    if (caseCount > 0)
                    {
                        inputCommand = inputCommand + " | " + caseName;
                    }
                    caseCount++;
                }
                if (first6 != "case \"" && runOpen == true)
                {
                    runEnded = true;
                }
                if (runEnded == true && runOpen == true)
                {
                    commandsList.Items.Add(inputCommand);
                    inputCommand = null;
                    runOpen = false;
                    caseCount = 0;
                    runEnded = false;
                }
            }
        }
    }
}
