/*
 * Runs a voice-command assistant window whose settings, vocabulary and commands live in text files
 * under lib. A spoken phrase matched against a grammar built from lib/speech1.txt, or a typed
 * phrase, is written to lib/globalSpeech.txt; the case blocks in lib/commands.txt are wrapped in a
 * switch on that phrase, compiled and invoked. The generated code writes payloads into channel
 * files such as lib/speak.txt, which the window then speaks, opens or runs before clearing them. A
 * command editor builds those case blocks from keyword and action lists and can reopen an existing
 * block to edit or clone it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Speech.Recognition;
using System.Speech.Synthesis;
using System.IO;
using System.Diagnostics;
using MahApps.Metro.Controls;
using System.Windows.Controls.Primitives;
using MahApps.Metro.Controls.Dialogs;
using System.Net;
using System.Xml;
using MahApps.Metro;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Microsoft.WindowsAPICodePack.Dialogs;
using NAudio.Wave;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Reflection;

namespace Ralranex
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
	{
        /// <summary>
        /// Filled by GetWeather from the feed's current-conditions and channel nodes. Temperature,
        /// Condition, Humidity, WindSpeed and Town hold the attribute text exactly as the feed
        /// gives it, with no unit conversion or parsing.
        /// </summary>
        private string Temperature;
        private string Condition;
        private string Humidity;
        private string WindSpeed;
        private string Town;
        /// <summary>
        /// TFCond, TFHigh and TFLow come from the first forecast node under the feed item, which
        /// SelectSingleNode picks out of all forecast entries.
        /// </summary>
        private string TFCond;
        private string TFHigh;
        private string TFLow;
        private string BrowseDirectory;
        /// <summary>
        /// Chooses the shutdown.exe switch in ComputerTermination; only "shutdown", "logoff" and
        /// "restart" lead to a call.
        /// </summary>
        private string QEvent;
        /// <summary>
        /// Process name, without the .exe extension, whose main windows StopWindow asks to close.
        /// </summary>
        private string ProcWindow;
        private double shadowEffect;
        /// <summary>
        /// Drop-shadow opacity for the home-screen elements: 0.5 when shadows are on and 0.0 when
        /// off, set by the constructor and the two shadow toggle handlers.
        /// </summary>
        private double homeShadowEffect;
        private int ToMove;
        private int MValX;

        /// <summary>
        /// Static state shared by every handler in the window; the command editor, the listening
        /// flow and the settings panel coordinate through these fields and the lib text files. The
        /// two file-backed initializers run on first access, so lib/name.txt and lib/home_ani.txt
        /// must exist and hold at least one line, or First throws and the type fails to initialize.
        /// </summary>
        public static class Globals
        {
            /// <summary>
            /// 1 while the settings panel is closed; button_Click_1 plays the enter animation only
            /// at 1 and sets 0, and saving the name in button1_Copy_Click sets it back to 1, so
            /// repeated clicks can't replay the animation.
            /// </summary>
            public static int settingsEnter1 = 1;

            /// <summary>
            /// First line of lib/name.txt; Skip(0).Take(1).First() just returns the first line. It
            /// replaces the name placeholder in spoken replies and is reread after the name is
            /// saved.
            /// </summary>
            public static string userName = System.IO.File.ReadLines("lib/name.txt").Skip(0).Take(1).First();

            /// <summary>
            /// First line of lib/home_ani.txt, "1" when the idle circle animations are on; the
            /// animation toggles rewrite the file and reload this value from it.
            /// </summary>
            public static string homeAni = System.IO.File.ReadLines("lib/home_ani.txt").Skip(0).Take(1).First();

            /// <summary>
            /// Listening state kept as a string: "1" after a start request and "0" after a command
            /// finishes or listening is stopped. The recognition handler only compiles and runs
            /// commands while it is "1", and button2_Copy_Click only restarts listening while it is
            /// "0".
            /// </summary>
            public static string speechAct1 = "0";

            /// <summary>
            /// Every keyword added in the editor or loaded from an opened command is appended here.
            /// </summary>
            public static List<string> keywordLocal = new List<string>();

            /// <summary>
            /// Count of items in actions_List kept as a string, "0" for none; handlers compare it
            /// with "0" and "1" and parse it with int.Parse when checking both lists together.
            /// </summary>
            public static string newCmdActInt = "0";

            /// <summary>
            /// Count of items in keywords_List as a string, kept the same way as newCmdActInt.
            /// </summary>
            public static string newCmdKeyInt = "0";

            /// <summary>
            /// True once the editor holds unsaved data, either typed keyword text or an opened
            /// command; while true, Clear and Exit ask for confirmation before wiping the editor.
            /// </summary>
            public static bool commandDataCreated;

            /// <summary>
            /// Action type label last picked in the editor, such as "Speak" or "Open Program"; it
            /// is the exact string added to actions_List and later matched when saving, removing
            /// and counting actions.
            /// </summary>
            public static string selectActionAdd;

            public static string[] newActToAdd;

            public static int numActAdd;

            /// <summary>
            /// One flag per action type used while saving: the first list entry of a type emits
            /// every line of that type's payload file and clears the flag, so later entries of the
            /// same type add nothing. The save handler sets all six back to true at the end.
            /// Example: with actions Speak, Open File, Speak, the lines of newSpeech.txt are
            /// written once, at the first Speak.
            /// </summary>
            public static bool toAddSpeak = true;

            public static bool toAddProgram = true;

            public static bool toAddFile = true;

            public static bool toAddFolder = true;

            public static bool toAddWeb = true;

            public static bool toAddCMD = true;

            /// <summary>
            /// Per-type action counters start at -1 and go up by one per action added and down by
            /// one per action removed, so each equals the number of actions of that type minus one,
            /// the index of the last one; every editor reset puts them back to -1.
            /// </summary>
            public static int speakAdded = -1;

            public static int programAdded = -1;

            public static int fileAdded = -1;

            public static int folderAdded = -1;

            public static int webAdded = -1;

            public static int cmdAdded = -1;

            /// <summary>
            /// Which list was selected last: 1 for actions_List, 0 for keywords_List. The two
            /// SelectionChanged handlers use it to clear the other list's selection, so selected
            /// items sit in one list at a time.
            /// </summary>
            public static int listBoxSelectionSat;

            /// <summary>
            /// Last keyword found already in use during a save; it is named in the conflict error
            /// dialog.
            /// </summary>
            public static string conflictKey;

            /// <summary>
            /// Text last submitted through Button_Click, which also writes it to
            /// lib/currentSpeech.txt.
            /// </summary>
            public static string speechTextBox = null;

            /// <summary>
            /// Debug mode as "1" or "0", loaded from lib/debug.txt and changed by the debug toggle.
            /// It selects which source wrapper is compiled and whether compile errors, results and
            /// exceptions appear in message boxes; with any other value neither wrapper applies, so
            /// the raw command text is compiled as it stands.
            /// </summary>
            public static string debugCheck;

            /// <summary>
            /// Exact text of the command block open for editing, including its closing break;,
            /// which the save handler removes from lib/commands.txt before appending the edited
            /// version. Null when no existing block is scheduled for removal.
            /// </summary>
            public static string modDelString;

            /// <summary>
            /// True in edit mode, set by openCmdCre_Click; while true, each save also rebuilds
            /// modDelString from the text it appends, so a second save in the same session replaces
            /// the first one instead of adding a duplicate block.
            /// </summary>
            public static bool isMod;
        }

        /// <summary>
        /// Pairs a display title with an ICommand; the TitledCommmands property exposes a list of
        /// these.
        /// </summary>
        public class TitledCommand
        {
            public string Title { get; set; }

            public ICommand Command { get; set; }
        }

        /// <summary>
        /// Returns true when a web request to a fixed address opens a response stream and false on
        /// any exception, so DNS failures, timeouts and HTTP errors all read as offline. The call
        /// blocks the calling thread until the request succeeds or fails.
        /// </summary>
        public static bool InternetCheck()
        {
            try
            {
                using (var client = new WebClient())
                {
                    using (client.OpenRead("http://www.voiceapp.example/"))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        double timer = 10;
        int count = 1;
        /// <summary>
        /// Source of the 1-to-9 value drawn when listening starts from the home circle.
        /// </summary>
        Random rnd = new Random();
        /// <summary>
        /// Captured once when the window is created and not refreshed afterwards.
        /// </summary>
        DateTime now = DateTime.Now;
        int i = 0;

        /// <summary>
        /// Single recognition engine shared by the click-to-listen, restart, stop and manual-input
        /// handlers; each start loads a grammar from lib/speech1.txt and begins continuous
        /// asynchronous recognition.
        /// </summary>
        SpeechRecognitionEngine _recognizer = new SpeechRecognitionEngine();
        /// <summary>
        /// Speaks the contents of lib/speak.txt after a command runs; Speak is synchronous, so the
        /// handler waits until speech ends before going on.
        /// </summary>
        SpeechSynthesizer RALRANEX_AI = new SpeechSynthesizer();

        /// <summary>
        /// Empties the editor scratch files and the runtime channel files, restores the saved name,
        /// theme, debug, animation, shadow and update settings into the controls, and, when
        /// auto-update is on and the network answers, compares the local version with the server's.
        /// Each settings file must exist and have a first line, since ReadLines(...).First() throws
        /// on a missing or empty file.
        /// </summary>
        public MainWindow()
        {          
            this.InitializeComponent();
            // Editor scratch files are emptied so payloads or action lists from an earlier session
            // don't leak into the next command; WriteAllText with null content creates or
            // truncates the file to zero bytes.
            System.IO.File.WriteAllText("lib/newSpeech.txt", null);
            System.IO.File.WriteAllText("lib/newProgram.txt", null);
            System.IO.File.WriteAllText("lib/newFile.txt", null);
            System.IO.File.WriteAllText("lib/newFolder.txt", null);
            System.IO.File.WriteAllText("lib/newWebsite.txt", null);
            System.IO.File.WriteAllText("lib/newCMD.txt", null);
            System.IO.File.WriteAllText("lib/newActList.txt", null);
            // Runtime channel files are emptied so no stale payload fires on the first command.
            // These paths use AppDomain.CurrentDomain.BaseDirectory while most of the window uses
            // relative lib paths; both name the same files only when the working directory is the
            // application folder.
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/globalSpeech.txt", null);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/speak.txt", null);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openPro.txt", null);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openFile.txt", null);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openFolder.txt", null);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openWeb.txt", null);
            System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/cmdCommand.txt", null);
            // The restart-listening button stays disabled until a command has run through the
            // compile-and-run sequence.
            button2_Copy.IsEnabled = false;
            textBox.Text = Globals.userName;

            // Each setting is a one-character flag on the first line of its file: "1" for on and
            // "0" for off.
            string setLight = System.IO.File.ReadLines("lib/light.txt").Skip(0).Take(1).First();
            string setAni = System.IO.File.ReadLines("lib/home_ani.txt").Skip(0).Take(1).First();
            string setSha = System.IO.File.ReadLines("lib/home_shadows.txt").Skip(0).Take(1).First();
            Globals.debugCheck = System.IO.File.ReadLines("lib/debug.txt").Skip(0).Take(1).First();

            // Mirrors the theme flag into lib/Ralranex Updater/theme.txt on every start.
            System.IO.File.WriteAllText("lib/Ralranex Updater/theme.txt", setLight);

            // "0" selects the dark base theme and "1" the light one, both with the Blue accent;
            // any other value leaves the application style untouched.
            if (setLight == "0")
            {
                var theme = ThemeManager.DetectAppStyle(Application.Current);
                ThemeManager.ChangeAppStyle(Application.Current,
                                      ThemeManager.GetAccent("Blue"),
                                      ThemeManager.GetAppTheme("BaseDark"));
            }

            if (setLight == "1") {

                var theme = ThemeManager.DetectAppStyle(Application.Current);
                ThemeManager.ChangeAppStyle(Application.Current,
                                      ThemeManager.GetAccent("Blue"),
                                      ThemeManager.GetAppTheme("BaseLight"));
                // Only the light case sets the theme switch; the dark case leaves it as declared.
                toggleSwitch1_Copy.IsChecked = true;
            }

            if (Globals.debugCheck == "1")
            {
                toggleSwitch1_Copy3.IsChecked = true;
            }

            if (Globals.debugCheck == "0")
            {
                toggleSwitch1_Copy3.IsChecked = false;
            }

            // The idle circle storyboards start or stop according to the animation flag, and the
            // animation switch is set to match.
            if (setAni == "1")
            {
                toggleSwitch1_Copy1.IsChecked = true;
                ((Storyboard)Resources["circle1idle"]).Begin(this);
                ((Storyboard)Resources["circle2idle"]).Begin(this);
            }

            if (setAni == "0")
            {
                toggleSwitch1_Copy1.IsChecked = false;
                ((Storyboard)Resources["circle1idle"]).Stop(this);
                ((Storyboard)Resources["circle2idle"]).Stop(this);
            }

            // lib/checkUpdate.txt is read whole and compared exactly, so a trailing newline or
            // space matches neither branch and leaves the checkbox as declared.
            if (System.IO.File.ReadAllText("lib/checkUpdate.txt") == "1")
            {
                autoUpdateCheck.IsChecked = true;
            }

            if (System.IO.File.ReadAllText("lib/checkUpdate.txt") == "0")
            {
                autoUpdateCheck.IsChecked = false;
            }

            // Opacity 0.5 goes onto the drop shadow of eleven home-screen elements; each element's
            // Effect must be set, or the SetValue call throws NullReferenceException.
            if (setSha == "1")
            {
                toggleSwitch1_Copy2.IsChecked = true;
                homeShadowEffect = 0.5;
                ellipse_Copy.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                label3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc1.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc2.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc4.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc5.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc6.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc7.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                ellipse.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            }

            // Shadows off uses opacity 0.0, so the effects stay attached but draw nothing.
            if (setSha == "0")
            {
                toggleSwitch1_Copy2.IsChecked = false;
                homeShadowEffect = 0.0;
                ellipse_Copy.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                label3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc1.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc2.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc4.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc5.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc6.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                arc7.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
                ellipse.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            }

            // The update check runs only when auto-update is enabled and InternetCheck succeeds; a
            // download failure returns from the constructor, which at this point only skips the
            // comparison.
            if (System.IO.File.ReadAllText("lib/checkUpdate.txt") == "1")
            {
                if (InternetCheck())
                {
                    //update check
                    Application.Current.Properties["localVersion"] = "0.3.1";
                    // The executable's full path, from which its folder is derived next.
                    var location = Application.ResourceAssembly.Location;
                    // Drops the last 12 characters of the executable path to get its folder, which
                    // holds for a 12-character file name. Example: C:\Tools\abcdefgh.exe becomes
                    // C:\Tools\.
                    Application.Current.Properties["appLocation"] = location.Remove(location.Length - 12);

                    // The folder is handed to the updater folder through lib/Ralranex
                    // Updater/path.txt.
                    File.WriteAllText("lib/Ralranex Updater/path.txt", Application.Current.Properties["appLocation"].ToString());

                    try
                    {
                        using (var client = new WebClient())
                        {
                            // The page body is used verbatim as the server version string.
                            Application.Current.Properties["serverVersion"] = client.DownloadString("http://voiceapp.example/builds/latest.html");
                        }
                    }
                    catch (WebException)
                    {
                        return;
                    }
                    var local = Application.Current.Properties["localVersion"].ToString();
                    var server = Application.Current.Properties["serverVersion"].ToString();

                    // Any textual difference, including extra whitespace or an older server
                    // version, opens the UpdateNotify dialog; ShowDialog blocks the constructor
                    // until it closes.
                    if (local != server)
                    {
                        UpdateNotify updateNotify = new UpdateNotify();
                        updateNotify.ShowDialog();
                    }
                }
            }
        }



         /// <summary>
         /// Opens the settings panel once: the guard flag is cleared here and restored only when
         /// the name is saved in button1_Copy_Click.
         /// </summary>
         private void button_Click_1(object sender, RoutedEventArgs e)
         {
            if (Globals.settingsEnter1 == 1) {

                ((Storyboard)Resources["sEnter"]).Begin(this);
                Globals.settingsEnter1 = 0;
            }
         }

        /// <summary>
        /// Light theme on: applies BaseLight with the Blue accent and persists "1" so the next
        /// start restores it.
        /// </summary>
        private void toggleSwitch1_Copy_Checked(object sender, RoutedEventArgs e)
        {
            var theme = ThemeManager.DetectAppStyle(Application.Current);
            ThemeManager.ChangeAppStyle(Application.Current,
                                  ThemeManager.GetAccent("Blue"),
                                  ThemeManager.GetAppTheme("BaseLight"));
            File.WriteAllText("lib/light.txt", "1");
        }

        /// <summary>
        /// Light theme off: applies BaseDark and persists "0".
        /// </summary>
        private void toggleSwitch1_Copy_Unchecked(object sender, RoutedEventArgs e)
        {
            var theme = ThemeManager.DetectAppStyle(Application.Current);
            ThemeManager.ChangeAppStyle(Application.Current,
                                  ThemeManager.GetAccent("Blue"),
                                  ThemeManager.GetAppTheme("BaseDark"));
            File.WriteAllText("lib/light.txt", "0");
        }

        /// <summary>
        /// Starts both idle storyboards, persists "1", then reloads Globals.homeAni from the file
        /// so the static copy matches disk.
        /// </summary>
        private void toggleSwitch1_Copy1_Checked(object sender, RoutedEventArgs e)
        {
            ((Storyboard)Resources["circle1idle"]).Begin(this);
            ((Storyboard)Resources["circle2idle"]).Begin(this);
            File.WriteAllText("lib/home_ani.txt", "1");
            Globals.homeAni = System.IO.File.ReadLines("lib/home_ani.txt").Skip(0).Take(1).First();
        }

         /// <summary>
         /// Asks whether to restart. On yes it pauses the animations, stores "0", starts a new copy
         /// of the executable and calls Shutdown; Shutdown doesn't end this method at once, so the
         /// trailing lines still run. On no the switch stays off and the trailing lines still pause
         /// the animations and store "0", so the setting is saved either way and takes full effect
         /// on the next start.
         /// </summary>
         private async void toggleSwitch1_Copy1_Unchecked(object sender, RoutedEventArgs e)
         {
            var newMessageSettings = new MetroDialogSettings() {AffirmativeButtonText = "RESTART NOW",
                NegativeButtonText= "DON'T RESTART" };

                var newMessageResult = await this.ShowMessageAsync("WARNING", "Disabling this setting requires an application restart, do you want to restart in order to apply your changes?", MessageDialogStyle.AffirmativeAndNegative, newMessageSettings);

                bool changeHome = newMessageResult == MessageDialogResult.Affirmative;

                if (changeHome)
                {
                    ((Storyboard)Resources["circle1idle"]).Pause(this);
                    ((Storyboard)Resources["circle2idle"]).Pause(this);
                    File.WriteAllText("lib/home_ani.txt", "0");
                    Globals.homeAni = System.IO.File.ReadLines("lib/home_ani.txt").Skip(0).Take(1).First();
                    // Relaunches the same executable from ResourceAssembly.Location before this
                    // instance shuts down.
                    Process.Start(Application.ResourceAssembly.Location);
                    Application.Current.Shutdown();
                }

                else
                {
                    // Declining keeps the switch off; the setting is still written by the lines
                    // below.
                    toggleSwitch1_Copy1.IsChecked = false;
                }

            ((Storyboard)Resources["circle1idle"]).Pause(this);
            ((Storyboard)Resources["circle2idle"]).Pause(this);
            // Runs after both branches, so the off setting is persisted even when the restart is
            // declined.
            File.WriteAllText("lib/home_ani.txt", "0");
            Globals.homeAni = System.IO.File.ReadLines("lib/home_ani.txt").Skip(0).Take(1).First();
        }

        /// <summary>
        /// Saves the name typed in the settings panel; an empty box shows a warning and keeps the
        /// panel open, while a whitespace-only name passes the check.
        /// </summary>
        private async void button1_Copy_Click(object sender, RoutedEventArgs e)
        {
            if (textBox.Text == "")
            {
                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK"
                };

                var newMessageResult = await this.ShowMessageAsync("WARNING", "Please put your name in the \"Your Name\" text input.", MessageDialogStyle.Affirmative, newMessageSettings);
            }

            else
            {
                // The name is written to disk and then read back as the file's first line, so a
                // multi-line entry keeps only its first line in Globals.userName.
                File.WriteAllText("lib/name.txt", textBox.Text);
                Globals.userName = System.IO.File.ReadLines("lib/name.txt").Skip(0).Take(1).First();
                // Closing the panel re-arms the guard so the next settings click plays the enter
                // animation again.
                Globals.settingsEnter1 = 1;
                ((Storyboard)Resources["sLeave"]).Begin(this);
            }
        }
       
   
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shadows on: sets opacity 0.5 on the same eleven effects the constructor touches and
        /// persists "1".
        /// </summary>
        private void toggleSwitch1_Copy2_Checked(object sender, RoutedEventArgs e)
        {
            homeShadowEffect = 0.5;
            ellipse_Copy.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            label3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc1.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc2.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc4.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc5.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc6.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc7.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            ellipse.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            File.WriteAllText("lib/home_shadows.txt", "1");
        }

        /// <summary>
        /// Shadows off: sets opacity 0.0 on the same eleven effects and persists "0".
        /// </summary>
        private void toggleSwitch1_Copy2_Unchecked(object sender, RoutedEventArgs e)
        {
            homeShadowEffect = 0.0;
            ellipse_Copy.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            label3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc1.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc2.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc3.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc4.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc5.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc6.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            arc7.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            ellipse.Effect.SetValue(DropShadowEffect.OpacityProperty, homeShadowEffect);
            File.WriteAllText("lib/home_shadows.txt", "0");
        }

        /// <summary>
        /// Asks every running process named ProcWindow to close its main window. CloseMainWindow
        /// only sends a close request, which the target may refuse, and processes without a main
        /// window are not affected.
        /// </summary>
        private void StopWindow()
        {
            Process[] procByName = Process.GetProcessesByName(this.ProcWindow);
            foreach (Process proc in procByName)
            {
                proc.CloseMainWindow();
            }
        }

        /// <summary>
        /// Starts shutdown.exe with -s to shut down, -l to log off or -r to restart according to
        /// QEvent; any other value, null included, falls through the switch and does nothing.
        /// </summary>
        private void ComputerTermination()
        {
            switch (this.QEvent)
            {
                case "shutdown":
                    System.Diagnostics.Process.Start("shutdown", "-s");
                    break;
                case "logoff":
                    System.Diagnostics.Process.Start("shutdown", "-l");
                    break;
                case "restart":
                    System.Diagnostics.Process.Start("shutdown", "-r");
                    break;
            }
        }

        /// <summary>
        /// Loads the weather RSS feed and copies attribute values into the weather fields. A failed
        /// download throws from Load, and any missing node or attribute makes the chained calls
        /// throw NullReferenceException.
        /// </summary>
        private void GetWeather()
        {

            // string.Format with no arguments returns the text unchanged.
            string requestString = string.Format("http://weather.yahooapis.com/forecastrss?w=12807773");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(requestString);

            // The yweather prefix must be registered with this manager; XPath queries that use a
            // prefix without a matching namespace manager throw.
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace("yweather", "http://xml.weather.yahoo.com/ns/rss/1.0");

            XmlNode root = doc.SelectSingleNode("rss");

            XmlNode channel = root.SelectSingleNode("channel");

            // All forecast nodes are gathered into nodes, while the forecast fields below read
            // only the first one through SelectSingleNode.
            XmlNodeList nodes = doc.SelectNodes("/rss/channel/item/yweather:forecast", manager);

            // Current temperature and condition text come from item/yweather:condition; humidity,
            // wind speed and city come from nodes directly under channel.
            this.Temperature = channel.SelectSingleNode("item").SelectSingleNode("yweather:condition", manager).Attributes["temp"].Value;
            this.Condition = channel.SelectSingleNode("item").SelectSingleNode("yweather:condition", manager).Attributes["text"].Value;
            this.Humidity = channel.SelectSingleNode("yweather:atmosphere", manager).Attributes["humidity"].Value;
            this.WindSpeed = channel.SelectSingleNode("yweather:wind", manager).Attributes["speed"].Value;
            this.Town = channel.SelectSingleNode("yweather:location", manager).Attributes["city"].Value;
            // SelectSingleNode returns the first yweather:forecast under item, so TFCond, TFHigh
            // and TFLow describe the first day listed in the feed.
            this.TFCond = channel.SelectSingleNode("item", manager).SelectSingleNode("yweather:forecast", manager).Attributes["text"].Value;
            this.TFHigh = channel.SelectSingleNode("item", manager).SelectSingleNode("yweather:forecast", manager).Attributes["high"].Value;
            this.TFLow = channel.SelectSingleNode("item", manager).SelectSingleNode("yweather:forecast", manager).Attributes["low"].Value;
        }

        /// <summary>
        /// Click on the home circle: marks listening as requested, refuses when lib/commands.txt is
        /// empty, and otherwise builds a grammar from lib/speech1.txt, checks for an input device
        /// and starts continuous recognition. The flag is set before the empty check, so a refused
        /// click also leaves speechAct1 at "1".
        /// </summary>
        private async void ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.speechAct1 = "1";
            // Whitespace-only command files count as empty, since there would be no case blocks to
            // place inside the generated switch.
            if (string.IsNullOrWhiteSpace(File.ReadAllText("lib/commands.txt")))
            {
                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK"
                };

                var newMessageResult = await this.ShowMessageAsync("ERROR", "There are no commands created, please create a command in the command creator.", MessageDialogStyle.Affirmative, newMessageSettings);
            }
            // A separate check rather than an else; the file is read again here.
            if (!string.IsNullOrWhiteSpace(File.ReadAllText("lib/commands.txt")))
            {

                ((Storyboard)Resources["startListen1"]).Begin(this);

                // Random.Next(1, 10) returns a value from 1 through 9, since the upper bound is
                // exclusive.
                int ranNum = rnd.Next(1, 10);

                label4.Visibility = Visibility.Visible;
                label1.Visibility = Visibility.Visible;
                label4.Content = "";
                label1.Content = "LISTENING...";

                //Speech Recognition
                Choices searching = new Choices(System.IO.File.ReadAllLines("lib/speech1.txt"));

                // Each line of lib/speech1.txt becomes one alternative phrase, so the recognizer
                // accepts exactly one saved keyword per utterance.
                GrammarBuilder lookingService = new GrammarBuilder();
                lookingService.Append(searching);

                Grammar Grammar1 = new Grammar(lookingService);

                // RequestRecognizerUpdate asks the engine for a pause point so grammar changes can
                // be applied while recognition may already be running.
                _recognizer.RequestRecognizerUpdate();

                // The grammar is built from the current speech1.txt on every start, so keywords
                // saved since the last start become recognizable.
                _recognizer.LoadGrammar(Grammar1);

                // SpeechRecognized is where recognized text enters the command pipeline.
                _recognizer.SpeechRecognized += _recognizer_SpeechRecognized;

                // Walks device ids from -1 up to DeviceCount - 1 and leaves the last id in
                // audioInputDev. With no capture devices only -1 is visited, so the stored value
                // is "-1"; with two devices it ends as "1". Any value other than "-1" means at
                // least one input device exists.
                for (int deviceId = -1; deviceId < WaveIn.DeviceCount; deviceId++)
                {
                    // GetCapabilities is called for each id, including -1; the returned
                    // capabilities are not kept.
                    var capabilities = WaveIn.GetCapabilities(deviceId);
                    Application.Current.Properties["audioInputDev"] = $"{deviceId}";
                    Console.WriteLine(Application.Current.Properties["audioInputDev"]);
                }

                Console.WriteLine(Application.Current.Properties["audioInputDev"]);

                // No capture device: the status label is cleared and recognition is not started.
                if (Application.Current.Properties["audioInputDev"].ToString() == "-1")
                {
                    label1.Content = null;

                    // lib/micWarning.txt is "1" while the warning may be shown; it becomes "0"
                    // after the dialog and "1" again after a successful start, so the dialog
                    // appears once per stretch of clicks without a microphone.
                    if (File.ReadAllText("lib/micWarning.txt") == "1")
                    {
                        Console.WriteLine("no");
                        var newMessageSettings = new MetroDialogSettings()
                        {
                            AffirmativeButtonText = "OK"
                        };

                        var newMessageResult = await this.ShowMessageAsync("WARNING", "There is no microphone plugged into this computer, you can't use voice for commands.", MessageDialogStyle.Affirmative, newMessageSettings);
                        File.WriteAllText("lib/micWarning.txt", "0");
                    }
                }

                if (Application.Current.Properties["audioInputDev"].ToString() != "-1")
                {

                    Console.WriteLine("yes");
                    try
                    {
                        // Recognition reads from the system default input rather than the id found
                        // above; RecognizeMode.Multiple keeps recognizing phrases until
                        // RecognizeAsyncStop is called.
                        _recognizer.SetInputToDefaultAudioDevice();
                        _recognizer.RecognizeAsync(RecognizeMode.Multiple);
                    }
                    catch (InvalidOperationException)
                    {
                        // Recognition is already running from an earlier click.
                    }
                    File.WriteAllText("lib/micWarning.txt", "1");
                    label1.Content = "LISTENING...";
                }
            }

        }

        /// <summary>
        /// Handles a recognized phrase: shows it, stores it in lib/globalSpeech.txt, and only when
        /// speechAct1 is "1" stops listening, wraps lib/commands.txt in a class whose DynamicCode
        /// method switches on the stored phrase, compiles it, invokes DynamicCode, then carries out
        /// whatever the code wrote into the channel files and clears them.
        /// </summary>
        void _recognizer_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            string resultSpeech = e.Result.Text;

            Console.WriteLine(resultSpeech);

            // The phrase is shown in quotes, so hello appears as "hello".
            label4.Content = "\"" + $"{resultSpeech}" + "\"";

            // Written with a relative path while the generated code reads BaseDirectory +
            // lib/globalSpeech.txt; the two match when the working directory is the application
            // folder.
            File.WriteAllText("lib/globalSpeech.txt", resultSpeech);
            
            if (Globals.speechAct1 == "1")
            {
                // Recognition stops before compiling, so further speech isn't processed until
                // listening is started again.
                _recognizer.RecognizeAsyncStop();

                string cs = File.ReadAllText("lib/commands.txt"); //command code

                CSharpCodeProvider provider = new CSharpCodeProvider();
                ICodeCompiler compiler = provider.CreateCompiler();
                CompilerParameters compilerParams = new CompilerParameters();

                // Command code can use types from these two assemblies besides the core library;
                // anything else fails to compile.
                compilerParams.ReferencedAssemblies.Add("System.dll");
                compilerParams.ReferencedAssemblies.Add("System.Windows.Forms.dll");

                // Debug wrapper: DynamicCode returns object and ends with return "Success!", so a
                // result can be shown. Example: commands.txt holding case "hello":
                // File.WriteAllText(...lib/speak.txt, "Hi"); break; compiles into a switch on the
                // stored phrase in which hello writes Hi to speak.txt. The match is exact, so case
                // and spacing must agree.
                if (Globals.debugCheck == "1")
                {
                    cs = "using System;\r\nusing System.IO;\r\nusing System.Windows.Forms;\r\nusing System.Collections.Generic;\r\nusing System.Windows;\r\nusing System.Windows.Input;" +
    "\r\nusing System.Runtime.InteropServices;\r\nusing System.CodeDom.Compiler;\r\nusing System.Reflection;" +
    "\r\n\r\nnamespace Ralranex {\r\npublic class MyClass {\r\npublic object DynamicCode(params object[] Parameters) {" +
     "\r\n//public void DynamicCode(params object[] Parameters) {" +
    "\r\n\r\n" + "string speechGet = File.ReadAllText(@AppDomain.CurrentDomain.BaseDirectory + \"lib/globalSpeech.txt\");\r\nswitch (speechGet)\r\n{\r\n" +
    cs + "\r\n}\r\n\r\nreturn (object) \"Success!\"; \r\n\r\n}   }    }";
                }

                // Normal wrapper: DynamicCode returns void and the return line is a comment, so
                // nothing is reported after the call.
                if (Globals.debugCheck == "0")
                {
                    cs = "using System;\r\nusing System.IO;\r\nusing System.Windows.Forms;\r\nusing System.Collections.Generic;\r\nusing System.Windows;\r\nusing System.Windows.Input;" +
    "\r\nusing System.Runtime.InteropServices;\r\nusing System.CodeDom.Compiler;\r\nusing System.Reflection;" +
    "\r\n\r\nnamespace Ralranex {\r\npublic class MyClass {\r\n//public object DynamicCode(params object[] Parameters) {" +
     "\r\npublic void DynamicCode(params object[] Parameters) {" +
    "\r\n\r\n" + "string speechGet = File.ReadAllText(@AppDomain.CurrentDomain.BaseDirectory + \"lib/globalSpeech.txt\");\r\nswitch (speechGet)\r\n{\r\n\r\n" +
    cs + "\r\n}\r\n\r\n//return (object) \"Success! There are no errors.\"; \r\n\r\n}   }    }";
                }

                // GenerateInMemory false writes the assembly to a temporary file; CompiledAssembly
                // then loads it from there.
                compilerParams.GenerateInMemory = false;
                CompilerResults results = compiler.CompileAssemblyFromSource(compilerParams, cs);
                // Error line numbers refer to the wrapped source, which the debug dialog shows in
                // full under the list. Outside debug mode a compile error ends handling silently,
                // leaving recognition stopped, speechAct1 at "1" and the restart button disabled.
                if (results.Errors.HasErrors)
                {
                    string errors = "";
                    errors = results.Errors.Count.ToString() + " Errors:";
                    for (int x = 0; x < results.Errors.Count; x++)
                        errors = errors + "\r\nLine: " + results.Errors[x].Line.ToString() + " - " + results.Errors[x].ErrorText;

                    if (Globals.debugCheck == "1")
                    {
                        System.Windows.MessageBox.Show(errors + "\r\n\r\n" + cs, "Ralranex Command Compiler");
                    }
                }
                else
                {
                    //Test with arguments
                    Assembly asm = results.CompiledAssembly;
                    // Ralranex.MyClass is the namespace and class both wrappers declare;
                    // CreateInstance returns null when no such type was compiled, for example when
                    // debugCheck is neither value and the raw text was compiled as is.
                    Object o = asm.CreateInstance("Ralranex.MyClass");

                    if (o == null)
                    {
                        if (Globals.debugCheck == "1")
                        {
                            System.Windows.MessageBox.Show("Couldn't load class.");
                        }
                    }
                    else
                    {
                        object[] args;
                        // One argument, bound to DynamicCode's params object[] Parameters; the
                        // wrapper itself doesn't read it.
                        args = new object[1];
                        args[0] = "Ralranex";
                        try
                        {
                            // In normal mode DynamicCode returns void, so ores is null; it is read
                            // only in the debug branch, where DynamicCode returns an object.
                            object ores = o.GetType().InvokeMember("DynamicCode", BindingFlags.InvokeMethod, null, o, args);
                            if (Globals.debugCheck == "1")
                            {
                                System.Windows.MessageBox.Show("Result:\r\n\r\n" + ores.ToString(), "Ralranex Command Compiler");
                            }

                        }

                        catch (Exception ex)
                        {
                            // Outside debug mode exceptions from the command code are swallowed,
                            // and the channel files are still processed below.
                            if (Globals.debugCheck == "1" & ex.Message != "Specified cast is not valid.")
                            {
                                System.Windows.MessageBox.Show(ex.Message, "Ralranex Command Compiler");
                            }

                            // In debug mode this message leads to a second call of DynamicCode, so
                            // the command's code, and any file writes it makes, run twice.
                            if (Globals.debugCheck == "1" & ex.Message == "Specified cast is not valid.")
                            {
                                object ores = o.GetType().InvokeMember("DynamicCode", BindingFlags.InvokeMethod, null, o, args);
                                System.Windows.MessageBox.Show("Result:\r\n\r\n" + ores.ToString(), "Ralranex Command Compiler");
                            }
                        }
                        // Channel files are read after DynamicCode returns, so actions happen in
                        // the fixed order speak, program, file, folder, website, CMD, whatever
                        // order the code wrote them in. Example: speak.txt holding Hello %!0NME0!%
                        // is spoken as Hello followed by Globals.userName, and the label shows the
                        // same text once speech ends.
                        if (File.ReadAllText("lib/speak.txt") != "")
                        {
                            RALRANEX_AI.Speak(File.ReadAllText("lib/speak.txt").Replace("%!0NME0!%", Globals.userName));
                            label1.Content = File.ReadAllText("lib/speak.txt").Replace("%!0NME0!%", Globals.userName);
                        }

                        if (File.ReadAllText("lib/openPro.txt") != "")
                        {
                            // On .NET Framework Process.Start with a single string goes through
                            // the shell, so a program path, document, folder or URL opens with its
                            // associated handler.
                            Process.Start(File.ReadAllText("lib/openPro.txt"));
                        }

                        if (File.ReadAllText("lib/openFile.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openFile.txt"));
                        }

                        if (File.ReadAllText("lib/openFolder.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openFolder.txt"));
                        }

                        if (File.ReadAllText("lib/openWeb.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openWeb.txt"));
                        }

                        if (File.ReadAllText("lib/cmdCommand.txt") != "")
                        {
                            // The command text is wrapped in quotes after /C, so cmd.exe runs it
                            // and exits; dir C:\ becomes CMD.exe /C "dir C:\".
                            Process.Start("CMD.exe", "/C \"" + (File.ReadAllText("lib/cmdCommand.txt") + "\""));
                        }

                        // The stored phrase and every channel file are cleared so the next command
                        // starts with nothing pending.
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/globalSpeech.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/speak.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openPro.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openFile.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openFolder.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openWeb.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/cmdCommand.txt", null);

                        // Listening is now off: results are ignored until the next start, and the
                        // restart button becomes available.
                        Globals.speechAct1 = "0";
                        button2_Copy.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a typed phrase from manInpCmd through the same compile-and-run sequence as
        /// _recognizer_SpeechRecognized, without requiring speechAct1 to be "1". A change to the
        /// wrapper or the action handling in one of these two methods needs the same change in the
        /// other.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // isSpeech is a constant true, so the block below runs on every click.
            bool isSpeech = true;
            string speechOutput = manInpCmd.Text;

            label4.Content = "\"" + $"{speechOutput}" + "\"";

            File.WriteAllText("lib/globalSpeech.txt", speechOutput);

            if (isSpeech)
            {
                // Active recognition is stopped before the typed phrase runs.
                _recognizer.RecognizeAsyncStop();

                string cs = File.ReadAllText("lib/commands.txt"); //command code

                CSharpCodeProvider provider = new CSharpCodeProvider();
                ICodeCompiler compiler = provider.CreateCompiler();
                CompilerParameters compilerParams = new CompilerParameters();
                compilerParams.ReferencedAssemblies.Add("System.dll");
                compilerParams.ReferencedAssemblies.Add("System.Windows.Forms.dll");

                // Same debug and normal wrappers as in the recognition handler; the typed text
                // must match a case label exactly, since the generated switch compares whole
                // strings.
                if (Globals.debugCheck == "1")
                {
                    cs = "using System;\r\nusing System.IO;\r\nusing System.Windows.Forms;\r\nusing System.Collections.Generic;\r\nusing System.Windows;\r\nusing System.Windows.Input;" +
    "\r\nusing System.Runtime.InteropServices;\r\nusing System.CodeDom.Compiler;\r\nusing System.Reflection;" +
    "\r\n\r\nnamespace Ralranex {\r\npublic class MyClass {\r\npublic object DynamicCode(params object[] Parameters) {" +
     "\r\n//public void DynamicCode(params object[] Parameters) {" +
    "\r\n\r\n" + "string speechGet = File.ReadAllText(@AppDomain.CurrentDomain.BaseDirectory + \"lib/globalSpeech.txt\");\r\nswitch (speechGet)\r\n{\r\n" +
    cs + "\r\n}\r\n\r\nreturn (object) \"Success!\"; \r\n\r\n}   }    }";
                }

                if (Globals.debugCheck == "0")
                {
                    cs = "using System;\r\nusing System.IO;\r\nusing System.Windows.Forms;\r\nusing System.Collections.Generic;\r\nusing System.Windows;\r\nusing System.Windows.Input;" +
    "\r\nusing System.Runtime.InteropServices;\r\nusing System.CodeDom.Compiler;\r\nusing System.Reflection;" +
    "\r\n\r\nnamespace Ralranex {\r\npublic class MyClass {\r\n//public object DynamicCode(params object[] Parameters) {" +
     "\r\npublic void DynamicCode(params object[] Parameters) {" +
    "\r\n\r\n" + "string speechGet = File.ReadAllText(@AppDomain.CurrentDomain.BaseDirectory + \"lib/globalSpeech.txt\");\r\nswitch (speechGet)\r\n{\r\n\r\n" +
    cs + "\r\n}\r\n\r\n//return (object) \"Success! There are no errors.\"; \r\n\r\n}   }    }";
                }

                compilerParams.GenerateInMemory = false;
                CompilerResults results = compiler.CompileAssemblyFromSource(compilerParams, cs);
                if (results.Errors.HasErrors)
                {
                    string errors = "";
                    errors = results.Errors.Count.ToString() + " Errors:";
                    for (int x = 0; x < results.Errors.Count; x++)
                        errors = errors + "\r\nLine: " + results.Errors[x].Line.ToString() + " - " + results.Errors[x].ErrorText;

                    if (Globals.debugCheck == "1")
                    {
                        System.Windows.MessageBox.Show(errors + "\r\n\r\n" + cs, "Ralranex Command Compiler");
                    }
                }
                else
                {
                    //Test with arguments
                    Assembly asm = results.CompiledAssembly;
                    Object o = asm.CreateInstance("Ralranex.MyClass");

                    if (o == null)
                    {
                        if (Globals.debugCheck == "1")
                        {
                            System.Windows.MessageBox.Show("Couldn't load class.");
                        }
                    }
                    else
                    {
                        object[] args;
                        args = new object[1];
                        args[0] = "Ralranex";
                        try
                        {
                            // In normal mode ores is null because DynamicCode returns void; it is
                            // shown only in debug mode.
                            object ores = o.GetType().InvokeMember("DynamicCode", BindingFlags.InvokeMethod, null, o, args);
                            if (Globals.debugCheck == "1")
                            {
                                System.Windows.MessageBox.Show("Result:\r\n\r\n" + ores.ToString(), "Ralranex Command Compiler");
                            }

                        }

                        catch (Exception ex)
                        {
                            if (Globals.debugCheck == "1" & ex.Message != "Specified cast is not valid.")
                            {
                                System.Windows.MessageBox.Show(ex.Message, "Ralranex Command Compiler");
                            }

                            if (Globals.debugCheck == "1" & ex.Message == "Specified cast is not valid.")
                            {
                                object ores = o.GetType().InvokeMember("DynamicCode", BindingFlags.InvokeMethod, null, o, args);
                                System.Windows.MessageBox.Show("Result:\r\n\r\n" + ores.ToString(), "Ralranex Command Compiler");
                            }
                        }
                        // Channel files are processed in the fixed order speak, program, file,
                        // folder, website, CMD.
                        if (File.ReadAllText("lib/speak.txt") != "")
                        {
                            RALRANEX_AI.Speak(File.ReadAllText("lib/speak.txt").Replace("%!0NME0!%", Globals.userName));
                            label1.Content = File.ReadAllText("lib/speak.txt").Replace("%!0NME0!%", Globals.userName);
                        }

                        if (File.ReadAllText("lib/openPro.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openPro.txt"));
                        }

                        if (File.ReadAllText("lib/openFile.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openFile.txt"));
                        }

                        if (File.ReadAllText("lib/openFolder.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openFolder.txt"));
                        }

                        if (File.ReadAllText("lib/openWeb.txt") != "")
                        {
                            Process.Start(File.ReadAllText("lib/openWeb.txt"));
                        }

                        if (File.ReadAllText("lib/cmdCommand.txt") != "")
                        {
                            Process.Start("CMD.exe", "/C \"" + (File.ReadAllText("lib/cmdCommand.txt") + "\""));
                        }

                        // Clearing the channel files keeps the next typed or spoken command from
                        // repeating these actions.
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/globalSpeech.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/speak.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openPro.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openFile.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openFolder.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/openWeb.txt", null);
                        System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "lib/cmdCommand.txt", null);

                        // Like the recognition path, this leaves listening off and enables the
                        // restart button.
                        Globals.speechAct1 = "0";
                        button2_Copy.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the text of cmdInput in Globals.speechTextBox and lib/currentSpeech.txt,
        /// overwriting the previous contents.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Globals.speechTextBox = cmdInput.Text;
            File.WriteAllText("lib/currentSpeech.txt", Globals.speechTextBox);
        }

        /// <summary>
        /// Stops listening: plays the stop animation, sets speechAct1 to "0" so any late result is
        /// ignored, stops recognition, clears the manual input box and disables the restart button.
        /// </summary>
        private void button2_Click_1(object sender, RoutedEventArgs e)
        {
            ((Storyboard)Resources["stopListen"]).Begin(this);
            Globals.speechAct1 = "0";
            _recognizer.RecognizeAsyncStop();
            manInpCmd.Text = null;
            button2_Copy.IsEnabled = false;

        }

        /// <summary>
        /// Restarts listening after a command has run and acts only while speechAct1 is "0". It
        /// repeats the grammar load and device scan of the circle click, but without the
        /// empty-commands check and without the missing-microphone dialog; it only resets
        /// lib/micWarning.txt.
        /// </summary>
        private void button2_Copy_Click(object sender, RoutedEventArgs e)
        {

            if (Globals.speechAct1 == "0")
            {
                label4.Visibility = Visibility.Visible;
                label1.Visibility = Visibility.Visible;
                button2_Copy.IsEnabled = false;
                label4.Content = "";
                label1.Content = "LISTENING...";
                // From here on recognized phrases are compiled and run as commands.
                Globals.speechAct1 = "1";

                //Speech Recognition
                Choices searching = new Choices(System.IO.File.ReadAllLines("lib/speech1.txt"));

                GrammarBuilder lookingService = new GrammarBuilder();
                lookingService.Append(searching);

                Grammar Grammar1 = new Grammar(lookingService);

                _recognizer.RequestRecognizerUpdate();

                _recognizer.LoadGrammar(Grammar1);

                _recognizer.SpeechRecognized += _recognizer_SpeechRecognized;

                // Same device scan as the circle click: the value left is DeviceCount - 1, or "-1"
                // when there is no capture device.
                for (int deviceId = -1; deviceId < WaveIn.DeviceCount; deviceId++)
                {
                    var capabilities = WaveIn.GetCapabilities(deviceId);
                    Application.Current.Properties["audioInputDev"] = $"{deviceId}";
                    Console.WriteLine(Application.Current.Properties["audioInputDev"]);
                }

                Console.WriteLine(Application.Current.Properties["audioInputDev"]);

                if (Application.Current.Properties["audioInputDev"].ToString() == "-1")
                {
                    label1.Content = null;

                    if (File.ReadAllText("lib/micWarning.txt") == "1")
                    {
                        Console.WriteLine("no");

                        File.WriteAllText("lib/micWarning.txt", "0");
                    }
                }

                if (Application.Current.Properties["audioInputDev"].ToString() != "-1")
                {
                    Console.WriteLine("yes");
                    // Input comes from the default audio device, and recognition keeps running
                    // until stopped.
                    _recognizer.SetInputToDefaultAudioDevice();
                    _recognizer.RecognizeAsync(RecognizeMode.Multiple);
                    File.WriteAllText("lib/micWarning.txt", "1");
                    label1.Content = "LISTENING...";
                }
            }
        }

        /// <summary>
        /// Reads lib/speech1.txt to its end and then plays the enterEdit animation; a missing file
        /// throws before the animation starts.
        /// </summary>
        private void button1_Copy1_Click(object sender, RoutedEventArgs e)
        {
            using (StreamReader readFile = new StreamReader("lib/speech1.txt"))
            {
                string line;

                while ((line = readFile.ReadLine()) != null)
                {
                }
            }
            ((Storyboard)Resources["enterEdit"]).Begin(this);
        }

        public List<TitledCommand> TitledCommmands { get; private set; }


        /// <summary>
        /// Typing a keyword enables Add and Clear and marks the editor as holding data; emptying
        /// the box disables only Add, and commandDataCreated stays true.
        /// </summary>
        private void textBox_Copy_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textBox_Copy.Text != "")
            {
                button1_Copy5.IsEnabled = true;
                button1_Copy3.IsEnabled = true;
                Globals.commandDataCreated = true;
            }

            if (textBox_Copy.Text == "")
            {
                button1_Copy5.IsEnabled = false;
            }
        }

        /// <summary>
        /// Adds the typed keyword to keywords_List and Globals.keywordLocal and enables
        /// selectAction, button1_Copy3, button1_Copy10 and button1_Copy2. Duplicates aren't checked
        /// here and the text box keeps its text; clashes with saved commands are found only on
        /// save.
        /// </summary>
        private void button1_Copy5_Click(object sender, RoutedEventArgs e)
        {
            if (textBox_Copy.Text != "")
            {
                Globals.keywordLocal.Add(textBox_Copy.Text);
                keywords_List.Items.Add(textBox_Copy.Text);
                selectAction.IsEnabled = true;  
                // The count is refreshed from the list itself, so the third keyword makes it "3".
                Globals.newCmdKeyInt = keywords_List.Items.Count.ToString();
                Console.WriteLine(Globals.newCmdKeyInt);
                button1_Copy3.IsEnabled = true;
                button1_Copy10.IsEnabled = true;
                button1_Copy2.IsEnabled = true;
            }
        }
        /// <summary>
        /// Each action tile stores its label in Globals.selectActionAdd, shows it upper-cased on
        /// the selector, so Speak shows as SPEAK, and enables the add-action button; the label text
        /// must match the strings compared by the save, remove and counting code.
        /// </summary>
        private void SpeakSelect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Speak";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void OpenProgram_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Open Program";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void OpenFile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Open File";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void OpenFolder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Open Folder";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void OpenSite_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Open Website";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        /// <summary>
        /// Google Search, Custom Search, Weather and Custom C# have no counter in
        /// button1_Copy6_Click and no branch in the save handler, so they add list entries but no
        /// generated code.
        /// </summary>
        private void GoogleSearch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Google Search";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void CustomSearch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Custom Search";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void Weather_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Weather";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void CMD_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "CMD Command";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        private void CSharp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Globals.selectActionAdd = "Custom C#";
            selectAction.Content = Globals.selectActionAdd.ToUpper();
            button1_Copy6.IsEnabled = true;
        }

        /// <summary>
        /// Adds the selected action type to actions_List, mirrors the list into lib/newActList.txt
        /// one label per line, bumps that type's counter, passes the type to NewCommandFunctionPop
        /// through Application.Current.Properties["retriveNewAction"] and shows that window
        /// modally.
        /// </summary>
        private void button1_Copy6_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine(Globals.newCmdActInt);
            actions_List.Items.Add(Globals.selectActionAdd);

            // The action count is refreshed from the list after the add, so the first action makes
            // it "1".
            if (Globals.selectActionAdd != "")
            {
                Globals.newCmdActInt = actions_List.Items.Count.ToString();
                Console.WriteLine(Globals.newCmdActInt);
            }

            // Create is enabled when either list has entries; the removal handler rechecks both
            // counts.
            if (Globals.newCmdActInt != "0" || Globals.newCmdKeyInt != "0") {
                button1_Copy8.IsEnabled = true;
            }

            // Create a file to write to.
            string filename = "lib/newActList.txt";
            string listBoxData = "";

            // The whole list is rewritten on each add, so after an add the file matches
            // actions_List in order.
            foreach (string str in actions_List.Items)
            {
                listBoxData = listBoxData + (str + Environment.NewLine);
            }

            File.WriteAllText(filename, listBoxData);


            // Counters exist only for the six types that have payload files.
            switch (Globals.selectActionAdd)
            {
                case "Speak":
                    Globals.speakAdded++;
                    Console.WriteLine(Globals.speakAdded);

                    break;
                case "Open Program":
                    Globals.programAdded++;
                    break;
                case "Open File":
                    Globals.fileAdded++;
                    break;
                case "Open Folder":
                    Globals.folderAdded++;
                    break;
                case "Open Website":
                    Globals.webAdded++;
                    break;
                case "CMD Command":
                    Globals.cmdAdded++;
                    break;
            }
            // The type is stored under the key retriveNewAction, spelled as here, before the modal
            // window opens; ShowDialog blocks this handler until it closes.
            Application.Current.Properties["retriveNewAction"] = Globals.selectActionAdd;
            NewCommandFunctionPop newCommandPopWindow = new NewCommandFunctionPop();
            newCommandPopWindow.ShowDialog();
        }

        /// <summary>
        /// Clear, or Cancel in edit mode: after confirmation, empties both lists and the keyword
        /// box, disables editor buttons, truncates the payload files and lib/newActList.txt, resets
        /// counters to -1 and leaves edit mode. Nothing happens while the editor holds no data.
        /// lib/commands.txt isn't touched, so cancelling keeps an opened command as it was.
        /// </summary>
        private async void button1_Copy3_Click(object sender, RoutedEventArgs e)
        {
            if (Globals.commandDataCreated)
            {
                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "YES",
                    NegativeButtonText = "NO"
                };

                var newMessageResult = await this.ShowMessageAsync("WARNING", "Are you sure you want to create a new command? You will lose your current configuration.", MessageDialogStyle.AffirmativeAndNegative, newMessageSettings);

                bool clearCommand = newMessageResult == MessageDialogResult.Affirmative;

                if (clearCommand)
                {
                    selectAction.IsEnabled = false;
                    button1_Copy6.IsEnabled = false;
                    button1_Copy8.IsEnabled = false;
                    button1_Copy3.IsEnabled = false;
                    button1_Copy2.IsEnabled = false;
                    button1_Copy10.IsEnabled = false;
                    textBox_Copy.Text = "";
                    button1_Copy5.IsEnabled = false;
                    selectAction.Content = "SELECT...";
                    keywords_List.Items.Clear();
                    actions_List.Items.Clear();
                    // The editor counts as empty again, so the next Clear or Exit skips the
                    // prompt.
                    Globals.commandDataCreated = false;
                    Globals.newCmdActInt = "0";

                    System.IO.File.WriteAllText("lib/newSpeech.txt", null);
                    System.IO.File.WriteAllText("lib/newProgram.txt", null);
                    System.IO.File.WriteAllText("lib/newFile.txt", null);
                    System.IO.File.WriteAllText("lib/newFolder.txt", null);
                    System.IO.File.WriteAllText("lib/newWebsite.txt", null);
                    System.IO.File.WriteAllText("lib/newCMD.txt", null);
                    Globals.speakAdded = -1;
                    Globals.programAdded = -1;
                    Globals.fileAdded = -1;
                    Globals.folderAdded = -1;
                    Globals.webAdded = -1;
                    Globals.cmdAdded = -1;
                    System.IO.File.WriteAllText("lib/newActList.txt", null);
                    // Leaving edit mode: no block is scheduled for removal and the Save button
                    // reverts to Create.
                    Globals.modDelString = null;
                    Globals.isMod = false;

                    button1_Copy8.Content = "Create";
                    button1_Copy8.ToolTip = "Create Your New Command";
                    button1_Copy3.Content = "Clear";
                    button1_Copy3.ToolTip = "Clear The Command Editor";
                }
            }
        }

        /// <summary>
        /// Exit editor: with unsaved data it asks first and, on yes, plays the exit animation and
        /// resets the editor like Clear, also zeroing the keyword count; with no data it just plays
        /// the animation. Declining leaves everything as it was.
        /// </summary>
        private async void button1_Copy1_Click_1(object sender, RoutedEventArgs e)
        {
            if (Globals.commandDataCreated)
            {
                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "YES",
                    NegativeButtonText = "NO"
                };

                var newMessageResult = await this.ShowMessageAsync("WARNING", "Are you sure you want to exit the command editor? You will lose your current configuration.", MessageDialogStyle.AffirmativeAndNegative, newMessageSettings);

                bool clearCommand = newMessageResult == MessageDialogResult.Affirmative;

                if (clearCommand)
                {
                    ((Storyboard)Resources["ExitCommandEditor"]).Begin(this);
                    Globals.newCmdActInt = "0";
                    Globals.newCmdKeyInt = "0";
                    selectAction.IsEnabled = false;
                    button1_Copy6.IsEnabled = false;
                    button1_Copy3.IsEnabled = false;
                    button1_Copy2.IsEnabled = false;
                    button1_Copy10.IsEnabled = false;
                    button1_Copy8.IsEnabled = false;
                    textBox_Copy.Text = "";
                    button1_Copy5.IsEnabled = false;
                    selectAction.Content = "SELECT...";
                    keywords_List.Items.Clear();
                    actions_List.Items.Clear();
                    Globals.commandDataCreated = false;
                    System.IO.File.WriteAllText("lib/newSpeech.txt", null);
                    System.IO.File.WriteAllText("lib/newProgram.txt", null);
                    System.IO.File.WriteAllText("lib/newFile.txt", null);
                    System.IO.File.WriteAllText("lib/newFolder.txt", null);
                    System.IO.File.WriteAllText("lib/newWebsite.txt", null);
                    System.IO.File.WriteAllText("lib/newCMD.txt", null);
                    Globals.speakAdded = -1;
                    Globals.programAdded = -1;
                    Globals.fileAdded = -1;
                    Globals.folderAdded = -1;
                    Globals.webAdded = -1;
                    Globals.cmdAdded = -1;
                    System.IO.File.WriteAllText("lib/newActList.txt", null);
                    Globals.modDelString = null;
                    Globals.isMod = false;

                    button1_Copy8.Content = "Create";
                    button1_Copy8.ToolTip = "Create Your New Command";
                    button1_Copy3.Content = "Clear";
                    button1_Copy3.ToolTip = "Clear The Command Editor";
                }
            }

            else
            {
                ((Storyboard)Resources["ExitCommandEditor"]).Begin(this);
            }
        }

        private void button1_Copy8_Click(object sender, RoutedEventArgs e)
        {
            // Selection is read from the generated ListBoxItem containers; ContainerFromIndex
            // returns null for an item without a container, and such items count as unselected.
            foreach (int index in Enumerable.Range(0, actions_List.Items.Count).Reverse().Where(n => actions_List.ItemContainerGenerator.ContainerFromIndex(n) is ListBoxItem listItem && listItem.IsSelected).ToList())
            {
                string item = (string)actions_List.Items[index];
                int typeIndex = actions_List.Items.OfType<string>().Take(index).Count(entry => entry == item);
                Console.WriteLine(item);

                if (item == ("Speak"))
                {
                    List<string> fileContent = new List<string>(System.IO.File.ReadAllLines("lib/newSpeech.txt"));
                    // RemoveAt throws ArgumentOutOfRangeException when the payload file has fewer
                    // lines than the action's position among its type.
                    fileContent.RemoveAt(typeIndex);
                    System.IO.File.WriteAllLines("lib/newSpeech.txt", fileContent.ToArray());
                    Globals.speakAdded--;
                }

                if (item == ("Open Program"))
                {
                    List<string> fileContent = new List<string>(System.IO.File.ReadAllLines("lib/newProgram.txt"));
                    fileContent.RemoveAt(typeIndex);
                    System.IO.File.WriteAllLines("lib/newProgram.txt", fileContent.ToArray());
                    Globals.programAdded--;
                }

                if (item == ("Open File"))
                {
                    List<string> fileContent = new List<string>(System.IO.File.ReadAllLines("lib/newFile.txt"));
                    fileContent.RemoveAt(typeIndex);
                    System.IO.File.WriteAllLines("lib/newFile.txt", fileContent.ToArray());
                    Globals.fileAdded--;
                }

                if (item == ("Open Folder"))
                {
                    List<string> fileContent = new List<string>(System.IO.File.ReadAllLines("lib/newFolder.txt"));
                    fileContent.RemoveAt(typeIndex);
                    System.IO.File.WriteAllLines("lib/newFolder.txt", fileContent.ToArray());
                    Globals.folderAdded--;
                }

                if (item == ("Open Website"))
                {
                    List<string> fileContent = new List<string>(System.IO.File.ReadAllLines("lib/newWebsite.txt"));
                    fileContent.RemoveAt(typeIndex);
                    System.IO.File.WriteAllLines("lib/newWebsite.txt", fileContent.ToArray());
                    Globals.webAdded--;
                }

                if (item == ("CMD Command"))
                {
                    List<string> fileContent = new List<string>(System.IO.File.ReadAllLines("lib/newCMD.txt"));
                    fileContent.RemoveAt(typeIndex);
                    System.IO.File.WriteAllLines("lib/newCMD.txt", fileContent.ToArray());
                    Globals.cmdAdded--;
                }


                actions_List.Items.RemoveAt(index);
            }
            // Keywords are removed by value; with duplicate keywords ItemCollection.Remove drops
            // the first equal entry.
            foreach (var keyVar in keywords_List.SelectedItems.OfType<string>().ToList()) keywords_List.Items.Remove(keyVar);
            

            // Both counts are refreshed from the lists after removal.
            Globals.newCmdActInt = actions_List.Items.Count.ToString();
            Globals.newCmdKeyInt = keywords_List.Items.Count.ToString();

            Console.WriteLine("act: " + Globals.newCmdActInt);
            Console.WriteLine("key: " + Globals.newCmdKeyInt);

            // With both lists empty the dependent buttons are disabled; with at least one entry in
            // each, button1_Copy2 is enabled; with either list empty, Create or Save is disabled.
            if (Globals.newCmdActInt == "0" & Globals.newCmdKeyInt == "0")
            {
                button1_Copy2.IsEnabled = false;
                button1_Copy10.IsEnabled = false;
                button1_Copy8.IsEnabled = false;
            }

            if (int.Parse(Globals.newCmdActInt) > 0 & int.Parse(Globals.newCmdKeyInt) > 0)
            {
                button1_Copy2.IsEnabled = true;
            }

            if (Globals.newCmdActInt == "0" || Globals.newCmdKeyInt == "0")
            {
                
                button1_Copy8.IsEnabled = false;
            }

            // When exactly one entry remains in a list, its selection is cleared.
            if (Globals.newCmdKeyInt == "1")
            {
                keywords_List.UnselectAll();
            }

            if (Globals.newCmdActInt == "1")
            {
                actions_List.UnselectAll();
            }
        }

        /// <summary>
        /// Keeps selection in one list at a time. Trace: picking an action while the flag is 0
        /// clears the keyword selection, which can raise keywords_List_SelectionChanged; that
        /// handler sees 0, leaves actions_List alone and sets 0, and then this handler sets the
        /// flag to 1.
        /// </summary>
        private void actions_List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            button1_Copy10.IsEnabled = true;


            if (Globals.listBoxSelectionSat == 0)
            {
                keywords_List.UnselectAll();
            }
            Globals.listBoxSelectionSat = 1;

        }

        /// <summary>
        /// Mirror of actions_List_SelectionChanged: a keyword selection clears the actions
        /// selection when actions were selected last, then records keywords as last.
        /// </summary>
        private void keywords_List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            button1_Copy10.IsEnabled = true;

            if (Globals.listBoxSelectionSat == 1)
            {
                actions_List.UnselectAll();
            }
            Globals.listBoxSelectionSat = 0;
        }

        /// <summary>
        /// Creates or saves a command. It snapshots lib/commands.txt and modDelString, removes the
        /// block being edited, adds the keywords to lib/speech1.txt, and checks each keyword
        /// against existing case labels. On a conflict the snapshot is restored and an error shown;
        /// otherwise it appends one case label per keyword, the generated statements for each
        /// action type and a closing break;.
        /// </summary>
        private async void button1_Copy8_Click_1(object sender, RoutedEventArgs e)
        {
            string commandsBeforeSave = File.ReadAllText("lib/commands.txt");
            string modDelBeforeSave = Globals.modDelString;

            if (Globals.modDelString != null)
            {
                // string.Replace removes every occurrence of the opened block; it has to happen
                // before the conflict check, or the command's own keywords would be found as
                // conflicts.
                string commandsWithoutOpened = commandsBeforeSave.Replace(Globals.modDelString, "");

                File.WriteAllText("lib/commands.txt", commandsWithoutOpened);
                // Cleared now; in edit mode the loops below rebuild it from the text this save
                // appends.
                Globals.modDelString = null;
            }

            List<string> keywords_ListCon = Enumerable.Cast<string>(keywords_List.Items).ToList();
            List<string> actions_ListCon = Enumerable.Cast<string>(actions_List.Items).ToList();
            int i = 0;
            int iTwo = 0;
            bool createConflict = false;

            // A line break comes first, so the new block starts on its own line after whatever
            // ends the file.
            File.AppendAllText("lib/commands.txt", Environment.NewLine);

            // Vocabulary is extended before the conflict check and isn't rolled back, so a
            // rejected keyword stays in lib/speech1.txt and in future grammars.
            foreach (var item in keywords_ListCon)
            {
                bool addVocab = true;

                // A keyword is added only when no line of speech1.txt equals it exactly; a
                // difference in letter case counts as a new line.
                if (File.ReadAllLines("lib/speech1.txt").Contains(item))
                {
                    addVocab = false;
                }

                if (addVocab)
                {
                    File.AppendAllText("lib/speech1.txt", item + Environment.NewLine);
                }
            }

            foreach (var item in keywords_ListCon)
            {
                // A keyword conflicts when the file already contains case "keyword": verbatim;
                // saving hello while another command has case "hello": is rejected. When several
                // keywords conflict, the last one found is reported.
                if (File.ReadAllText("lib/commands.txt").Contains("case " + '\u0022' + keywords_ListCon[iTwo] + '\u0022' + ":"))
                {
                    createConflict = true;
                    Globals.conflictKey = keywords_ListCon[iTwo];
                }

                iTwo += 1;
            }

            if (createConflict)
            {
                // Rollback restores the file as it was before this save, the removed block
                // included, and restores modDelString so a retried save removes the same block.
                File.WriteAllText("lib/commands.txt", commandsBeforeSave);
                Globals.modDelString = modDelBeforeSave;

                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK"
                };

                var newMessageResult = await this.ShowMessageAsync("ERROR", "The keyword \"" + Globals.conflictKey + "\" is already used in a diffrent command, please remove this keyword.", MessageDialogStyle.Affirmative, newMessageSettings);
            }

            if (!createConflict)
            {
                foreach (var item in keywords_ListCon)
                {
                    // Several case labels in a row share the block that follows, so any of the
                    // keywords triggers the same actions.
                    File.AppendAllText("lib/commands.txt", "case " + '\u0022' + keywords_ListCon[i] + '\u0022' + ":" + Environment.NewLine);

                    // In edit mode the appended text is collected again so the next save can
                    // remove exactly this block.
                    if (Globals.isMod)
                    {
                        Globals.modDelString = Globals.modDelString + ("case " + '\u0022' + keywords_ListCon[i] + '\u0022' + ":" + Environment.NewLine);
                    }

                    i += 1;
                }

                i = 0;

                // Actions are emitted in list order, but each type's payload file only once,
                // guarded by the toAdd flags.
                foreach (var item in actions_List.Items)
                {
                    // Items[i] is typed object, so == here compares references; it matches because
                    // the entries are the same interned string literals assigned by the selector
                    // handlers and the open handlers.
                    if (actions_List.Items[i] == "Speak")
                    {
                        int counter = 0;
                        string line;

                        System.IO.StreamReader file = new System.IO.StreamReader("lib/newSpeech.txt");
                        if (Globals.toAddSpeak)
                        {
                            while ((line = file.ReadLine()) != null)
                            {
                                // Each speak payload becomes a statement writing the text to
                                // lib/speak.txt under the base directory. The text sits in a
                                // regular string literal, so backslashes and double quotes in it
                                // are read as C# syntax when compiled. Several Speak lines each
                                // overwrite the same file at run time, so only the last is spoken:
                                // lines Hi and Bye leave Bye in speak.txt.
                                File.AppendAllText("lib/commands.txt", "File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/speak.txt" + '\u0022' + ", " + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                if (Globals.isMod)
                                {
                                    Globals.modDelString = Globals.modDelString + ("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/speak.txt" + '\u0022' + ", " + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                }
                                counter++;
                            }

                            Globals.toAddSpeak = false;
                        }
                        file.Close();
                    }

                    if (actions_List.Items[i] == "Open Program")
                    {
                        int counter = 0;
                        string line;

                        System.IO.StreamReader file = new System.IO.StreamReader("lib/newProgram.txt");
                        if (Globals.toAddProgram)
                        {
                            while ((line = file.ReadLine()) != null)
                            {
                                // Program, file and folder paths go into verbatim @ literals, so
                                // backslashes in paths stay literal; a double quote in the path
                                // still ends the literal.
                                File.AppendAllText("lib/commands.txt", "File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openPro.txt" + '\u0022' + ", @" + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                if (Globals.isMod)
                                {
                                    Globals.modDelString = Globals.modDelString + ("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openPro.txt" + '\u0022' + ", @" + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                }
                                counter++;
                            }

                            Globals.toAddProgram = false;
                        }
                        file.Close();
                    }

                    if (actions_List.Items[i] == "Open File")
                    {
                        int counter = 0;
                        string line;

                        System.IO.StreamReader file = new System.IO.StreamReader("lib/newFile.txt");
                        if (Globals.toAddFile)
                        {
                            while ((line = file.ReadLine()) != null)
                            {
                                File.AppendAllText("lib/commands.txt", "File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openFile.txt" + '\u0022' + ", @" + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                if (Globals.isMod)
                                {
                                    Globals.modDelString = Globals.modDelString + ("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openFile.txt" + '\u0022' + ", @" + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                }
                                counter++;
                            }

                            Globals.toAddFile = false;
                        }
                        file.Close();
                    }

                    if (actions_List.Items[i] == "Open Folder")
                    {
                        int counter = 0;
                        string line;

                        System.IO.StreamReader file = new System.IO.StreamReader("lib/newFolder.txt");
                        if (Globals.toAddFolder)
                        {
                            while ((line = file.ReadLine()) != null)
                            {
                                File.AppendAllText("lib/commands.txt", "File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openFolder.txt" + '\u0022' + ", @" + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                if (Globals.isMod)
                                {
                                    Globals.modDelString = Globals.modDelString + ("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openFolder.txt" + '\u0022' + ", @" + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                }
                                counter++;
                            }

                            Globals.toAddFolder = false;
                        }
                        file.Close();
                    }

                    if (actions_List.Items[i] == "Open Website")
                    {
                        int counter = 0;
                        string line;

                        System.IO.StreamReader file = new System.IO.StreamReader("lib/newWebsite.txt");
                        if (Globals.toAddWeb)
                        {
                            while ((line = file.ReadLine()) != null)
                            {
                                // Website payloads use a regular literal, like speak payloads.
                                File.AppendAllText("lib/commands.txt", "File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openWeb.txt" + '\u0022' + ", " + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                if (Globals.isMod)
                                {
                                    Globals.modDelString = Globals.modDelString + ("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/openWeb.txt" + '\u0022' + ", " + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                }
                                counter++;
                            }

                            Globals.toAddWeb = false;
                        }
                        file.Close();
                    }

                    if (actions_List.Items[i] == "CMD Command")
                    {
                        int counter = 0;
                        string line;

                        System.IO.StreamReader file = new System.IO.StreamReader("lib/newCMD.txt");
                        if (Globals.toAddCMD)
                        {
                            while ((line = file.ReadLine()) != null)
                            {
                                // CMD payloads also use a regular literal; the window later wraps
                                // the text in quotes after CMD.exe /C.
                                File.AppendAllText("lib/commands.txt", "File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/cmdCommand.txt" + '\u0022' + ", " + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                if (Globals.isMod)
                                {
                                    Globals.modDelString = Globals.modDelString + ("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + " + '\u0022' + "lib/cmdCommand.txt" + '\u0022' + ", " + '\u0022' + line + '\u0022' + ");" + Environment.NewLine);
                                }
                                counter++;
                            }

                            Globals.toAddCMD = false;
                        }
                        file.Close();
                    }

                    i += 1;
                }

                // break; closes the case block; the open handlers find the end of a block by
                // searching for this text.
                File.AppendAllText("lib/commands.txt", "break;" + Environment.NewLine);
                if (Globals.isMod)
                {
                    Globals.modDelString = Globals.modDelString + ("break;" + Environment.NewLine);
                }

                Console.WriteLine("mod del new: " + Globals.modDelString);

                // All toAdd flags are re-armed for the next save.
                Globals.toAddSpeak = true;
                Globals.toAddProgram = true;
                Globals.toAddFile = true;
                Globals.toAddFolder = true;
                Globals.toAddWeb = true;
                Globals.toAddCMD = true;

                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK"
                };

                var newMessageResult = await this.ShowMessageAsync("COMMAND CREATED", "Your new command was created!", MessageDialogStyle.Affirmative, newMessageSettings);

            }

        }

        /// <summary>
        /// Plays the OpenCommandEditor animation; no editor state is reset here.
        /// </summary>
        private void commandCreatorOpen_Click(object sender, RoutedEventArgs e)
        {
            ((Storyboard)Resources["OpenCommandEditor"]).Begin(this);
        }

        /// <summary>
        /// Debug on: persisted and applied at once, so the next compile uses the object-returning
        /// wrapper and shows dialogs.
        /// </summary>
        private void toggleSwitch1_Copy3_Checked(object sender, RoutedEventArgs e)
        {
            System.IO.File.WriteAllText("lib/debug.txt", "1");
            Globals.debugCheck = "1";
        }

        /// <summary>
        /// Debug off: the next compile uses the void wrapper and compile errors stay silent.
        /// </summary>
        private void toggleSwitch1_Copy3_Unchecked(object sender, RoutedEventArgs e)
        {
            System.IO.File.WriteAllText("lib/debug.txt", "0");
            Globals.debugCheck = "0";
        }

        /// <summary>
        /// Opens CommandTextEdit modally; this window reloads nothing after it closes.
        /// </summary>
        private void openComFile_Click(object sender, RoutedEventArgs e)
        {
            CommandTextEdit cmdEdit = new CommandTextEdit();
            cmdEdit.ShowDialog();
        }

        /// <summary>
        /// Opens an existing command for editing. After the OpenCommand dialog closes with
        /// openComNoClose set, it switches to edit mode, resets the editor, splits the stored
        /// keyword text into keywords, finds their case labels in lib/commands.txt, records the
        /// whole block in modDelString for removal on save, and turns each generated statement back
        /// into an action entry and a payload line.
        /// </summary>
        private void openCmdCre_Click(object sender, RoutedEventArgs e)
        {
            OpenCommand openComFileWindow = new OpenCommand();
            openComFileWindow.ShowDialog();

            // The property is typed object, so == compares its reference with the "true" literal.
            if (Application.Current.Properties["openComNoClose"] == "true")
            {
                Globals.modDelString = null;
                // Edit mode: saving removes the block recorded below and appends the edited one.
                Globals.isMod = true;

                button1_Copy8.Content = "Save";
                button1_Copy8.ToolTip = "Save Your Currently Open Command";
                button1_Copy3.Content = "Cancel";
                button1_Copy3.ToolTip = "Cancel Your Changes And Exit Out Of Your Current Command";

                selectAction.IsEnabled = false;
                button1_Copy6.IsEnabled = false;
                button1_Copy8.IsEnabled = false;
                button1_Copy3.IsEnabled = false;
                button1_Copy2.IsEnabled = false;
                button1_Copy10.IsEnabled = false;
                textBox_Copy.Text = "";
                button1_Copy5.IsEnabled = false;
                selectAction.Content = "SELECT...";
                keywords_List.Items.Clear();
                actions_List.Items.Clear();
                // Marked as holding data so Cancel and Exit prompt before discarding.
                Globals.commandDataCreated = true;
                Globals.newCmdActInt = "0";

                System.IO.File.WriteAllText("lib/newSpeech.txt", null);
                System.IO.File.WriteAllText("lib/newProgram.txt", null);
                System.IO.File.WriteAllText("lib/newFile.txt", null);
                System.IO.File.WriteAllText("lib/newFolder.txt", null);
                System.IO.File.WriteAllText("lib/newWebsite.txt", null);
                System.IO.File.WriteAllText("lib/newCMD.txt", null);
                Globals.speakAdded = -1;
                Globals.programAdded = -1;
                Globals.fileAdded = -1;
                Globals.folderAdded = -1;
                Globals.webAdded = -1;
                Globals.cmdAdded = -1;
                System.IO.File.WriteAllText("lib/newActList.txt", null);

                string caseSearch = null;

                keywords_List.Items.Clear();

                string editCommand = Application.Current.Properties["commandOpenEdit"].ToString();

                // Keywords are separated by " | "; sepCount is the number of '|' characters plus
                // one, the number of keywords.
                int sepCount = editCommand.Split('|').Length - 1;
                sepCount += 1;

                for (int i = 0; i < sepCount; i++)
                {
                    // All keywords but the last are peeled off the front. Example: "hi | hello |
                    // hey" gives sepCount 3; pass 0 takes hi and leaves "hello | hey", pass 1
                    // takes hello and leaves "hey", and pass 2 takes hey as it stands.
                    if (i != sepCount - 1)
                    {
                        // editCommandLeg is the text after the first "| ", the keywords still to
                        // handle.
                        string editCommandLeg = editCommand.Substring(editCommand.IndexOf("| "));
                        editCommandLeg = editCommandLeg.Substring(2, editCommandLeg.Length - 2);

                        // Cut at the first " |" keeping one extra character, then that character
                        // is dropped: "hi | hello" becomes "hi " and then "hi".
                        editCommand = editCommand.Substring(0, editCommand.IndexOf(" |") + 1);
                        editCommand = editCommand.Substring(0, editCommand.Length - 1);

                        // caseSearch rebuilds the exact label lines the save handler writes, with
                        // a line break after each label but the last, so it can be found in
                        // lib/commands.txt.
                        caseSearch = caseSearch + "case " + '\u0022' + editCommand + '\u0022' + ":" + Environment.NewLine;
                        Globals.keywordLocal.Add(editCommand);
                        keywords_List.Items.Add(editCommand);
                        selectAction.IsEnabled = true;
                        Globals.newCmdKeyInt = keywords_List.Items.Count.ToString();
                        Console.WriteLine(Globals.newCmdKeyInt);
                        button1_Copy3.IsEnabled = true;
                        button1_Copy10.IsEnabled = true;
                        button1_Copy2.IsEnabled = true;

                        editCommand = editCommandLeg;
                    }

                    else if (i == sepCount - 1)
                    {
                        // The last label gets no line break, so the search doesn't depend on what
                        // follows it.
                        caseSearch = caseSearch + "case " + '\u0022' + editCommand + '\u0022' + ":";
                        Globals.keywordLocal.Add(editCommand);
                        keywords_List.Items.Add(editCommand);
                        selectAction.IsEnabled = true;
                        Globals.newCmdKeyInt = keywords_List.Items.Count.ToString();
                        Console.WriteLine(Globals.newCmdKeyInt);
                        button1_Copy3.IsEnabled = true;
                        button1_Copy10.IsEnabled = true;
                        button1_Copy2.IsEnabled = true;
                    }
                }

                string getCommandTxt = System.IO.File.ReadAllText("lib/commands.txt");

                string actions = null;
                string[] actionsListImp = null;

                // When the labels aren't found as written, only the keywords are loaded and
                // modDelString stays null, so saving appends a new block instead of replacing one.
                if (getCommandTxt.Contains(caseSearch))
                {
                    // actions runs from the first label up to, but not including, the first break;
                    // after it; the +1 and the later one-character trim cancel out.
                    actions = getCommandTxt.Substring(getCommandTxt.IndexOf(caseSearch));
                    actions = actions.Substring(0, actions.IndexOf("break;") + 1);
                    actions = actions.Substring(0, actions.Length - 1);

                    // Adding break; back gives the exact block text the save handler removes.
                    Globals.modDelString = actions + "break;";
                    Console.WriteLine(actions);

                    // The block goes through lib/commandImp.txt so ReadAllLines can split it into
                    // lines.
                    System.IO.File.WriteAllText("lib/commandImp.txt", actions);

                    actionsListImp = System.IO.File.ReadAllLines("lib/commandImp.txt");

                    foreach (var line in actionsListImp)
                    {
                        // Only generated action statements are parsed; case labels and other lines
                        // are skipped.
                        if (line.Contains("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory"))
                        {
                            // Cuts the line just after the dot of .txt, skips 64 characters, the
                            // length of the generated prefix
                            // File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory + "lib/,
                            // then drops the dot; a speak line yields speak. and then speak.
                            string actionItemAdd = line.Substring(0, line.IndexOf(".txt") + 1); 
                            actionItemAdd = actionItemAdd.Substring(64, actionItemAdd.Length - 64);
                            actionItemAdd = actionItemAdd.Substring(0, actionItemAdd.Length - 1);

                            string actionItemText;

                            if (actionItemAdd == "speak")
                            {
                                // The payload starts after speak.txt", " (13 characters) and ends
                                // before the closing "); that the 3-character trim removes;
                                // ...speak.txt", "Hi"); yields Hi.
                                actionItemText = line.Substring(line.IndexOf("speak.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(13, actionItemText.Length - 13);

                                Globals.selectActionAdd = "Speak";
                                System.IO.File.AppendAllText("lib/newSpeech.txt", actionItemText + Environment.NewLine);

                            }

                            if (actionItemAdd == "openPro")
                            {
                                // Same parse with the 16 characters of openPro.txt", @" before the
                                // path.
                                actionItemText = line.Substring(line.IndexOf("openPro.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(16, actionItemText.Length - 16);

                                Globals.selectActionAdd = "Open Program";
                                System.IO.File.AppendAllText("lib/newProgram.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "openFile")
                            {
                                // Same parse with the 17 characters of openFile.txt", @".
                                actionItemText = line.Substring(line.IndexOf("openFile.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(17, actionItemText.Length - 17);

                                Globals.selectActionAdd = "Open File";
                                System.IO.File.AppendAllText("lib/newFile.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "openFolder")
                            {
                                // Same parse with the 19 characters of openFolder.txt", @".
                                actionItemText = line.Substring(line.IndexOf("openFolder.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(19, actionItemText.Length - 19);
                                Console.WriteLine("foldertest: " + actionItemText);

                                Globals.selectActionAdd = "Open Folder";
                                System.IO.File.AppendAllText("lib/newFolder.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "openWeb")
                            {
                                // Same parse with the 15 characters of openWeb.txt", " and no @,
                                // matching how website payloads are saved.
                                actionItemText = line.Substring(line.IndexOf("openWeb.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(15, actionItemText.Length - 15);

                                Globals.selectActionAdd = "Open Website";
                                System.IO.File.AppendAllText("lib/newWebsite.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "cmdCommand")
                            {
                                // Same parse with the 18 characters of cmdCommand.txt", ".
                                actionItemText = line.Substring(line.IndexOf("cmdCommand.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(18, actionItemText.Length - 18);

                                Globals.selectActionAdd = "CMD Command";
                                System.IO.File.AppendAllText("lib/newCMD.txt", actionItemText + Environment.NewLine);
                            }

                            Console.WriteLine(Globals.newCmdActInt);
                            // The parsed action is recorded as the add-action button would record
                            // it, without the popup: list entry, count, newActList.txt mirror and
                            // type counter.
                            actions_List.Items.Add(Globals.selectActionAdd);

                            if (Globals.selectActionAdd != "")
                            {
                                Globals.newCmdActInt = actions_List.Items.Count.ToString();
                                Console.WriteLine(Globals.newCmdActInt);
                            }

                            if (Globals.newCmdActInt != "0" || Globals.newCmdKeyInt != "0")
                            {
                                button1_Copy8.IsEnabled = true;
                            }

                            // Create a file to write to.
                            string filename = "lib/newActList.txt";
                            string listBoxData = "";

                            foreach (string str in actions_List.Items)
                            {
                                listBoxData = listBoxData + (str + Environment.NewLine);
                            }

                            File.WriteAllText(filename, listBoxData);

                            if (actionItemAdd == "speak")
                            {
                                Globals.speakAdded++;
                                Console.WriteLine(Globals.speakAdded);
                            }

                            if (actionItemAdd == "openPro")
                            {
                                Globals.programAdded++;
                            }

                            if (actionItemAdd == "openFile")
                            {
                                Globals.fileAdded++;
                            }

                            if (actionItemAdd == "openFolder")
                            {
                                Globals.folderAdded++;
                            }

                            if (actionItemAdd == "openWeb")
                            {
                                Globals.webAdded++;
                            }

                            if (actionItemAdd == "cmdCommand")
                            {
                                Globals.cmdAdded++;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Opens an existing command as a template for a new one: keywords and actions load as in
        /// openCmdCre_Click, but isMod stays false and modDelString stays null, so saving appends a
        /// separate block and unchanged keywords are rejected as conflicts.
        /// </summary>
        private async void button1_Copy7_Click(object sender, RoutedEventArgs e)
        {
            OpenCommand openComFileWindow = new OpenCommand();
            openComFileWindow.ShowDialog();

            if (Application.Current.Properties["openComNoClose"] == "true")
            {
                // Not edit mode: the save button reads Create and nothing is scheduled for
                // removal.
                Globals.isMod = false;
                button1_Copy8.Content = "Create";
                button1_Copy8.ToolTip = "Create Your New Command";
                button1_Copy3.Content = "Clear";
                button1_Copy3.ToolTip = "Clear The Command Editor";

                selectAction.IsEnabled = false;
                button1_Copy6.IsEnabled = false;
                button1_Copy8.IsEnabled = false;
                button1_Copy3.IsEnabled = false;
                button1_Copy2.IsEnabled = false;
                button1_Copy10.IsEnabled = false;
                textBox_Copy.Text = "";
                button1_Copy5.IsEnabled = false;
                selectAction.Content = "SELECT...";
                keywords_List.Items.Clear();
                actions_List.Items.Clear();
                Globals.commandDataCreated = true;
                Globals.newCmdActInt = "0";

                System.IO.File.WriteAllText("lib/newSpeech.txt", null);
                System.IO.File.WriteAllText("lib/newProgram.txt", null);
                System.IO.File.WriteAllText("lib/newFile.txt", null);
                System.IO.File.WriteAllText("lib/newFolder.txt", null);
                System.IO.File.WriteAllText("lib/newWebsite.txt", null);
                System.IO.File.WriteAllText("lib/newCMD.txt", null);
                Globals.speakAdded = -1;
                Globals.programAdded = -1;
                Globals.fileAdded = -1;
                Globals.folderAdded = -1;
                Globals.webAdded = -1;
                Globals.cmdAdded = -1;
                System.IO.File.WriteAllText("lib/newActList.txt", null);
                Globals.modDelString = null;

                string caseSearch = null;

                keywords_List.Items.Clear();

                string editCommand = Application.Current.Properties["commandOpenEdit"].ToString();

                int sepCount = editCommand.Split('|').Length - 1;
                sepCount += 1;

                for (int i = 0; i < sepCount; i++)
                {
                    if (i != sepCount - 1)
                    {
                        string editCommandLeg = editCommand.Substring(editCommand.IndexOf("| "));
                        editCommandLeg = editCommandLeg.Substring(2, editCommandLeg.Length - 2);

                        editCommand = editCommand.Substring(0, editCommand.IndexOf(" |") + 1);
                        editCommand = editCommand.Substring(0, editCommand.Length - 1);

                        caseSearch = caseSearch + "case " + '\u0022' + editCommand + '\u0022' + ":" + Environment.NewLine;
                        Globals.keywordLocal.Add(editCommand);
                        keywords_List.Items.Add(editCommand);
                        selectAction.IsEnabled = true;
                        Globals.newCmdKeyInt = keywords_List.Items.Count.ToString();
                        Console.WriteLine(Globals.newCmdKeyInt);
                        button1_Copy3.IsEnabled = true;
                        button1_Copy10.IsEnabled = true;
                        button1_Copy2.IsEnabled = true;

                        editCommand = editCommandLeg;
                    }

                    else if (i == sepCount - 1)
                    {
                        caseSearch = caseSearch + "case " + '\u0022' + editCommand + '\u0022' + ":";
                        Globals.keywordLocal.Add(editCommand);
                        keywords_List.Items.Add(editCommand);
                        selectAction.IsEnabled = true;
                        Globals.newCmdKeyInt = keywords_List.Items.Count.ToString();
                        Console.WriteLine(Globals.newCmdKeyInt);
                        button1_Copy3.IsEnabled = true;
                        button1_Copy10.IsEnabled = true;
                        button1_Copy2.IsEnabled = true;
                    }
                }

                string getCommandTxt = System.IO.File.ReadAllText("lib/commands.txt");

                string actions = null;
                string[] actionsListImp = null;

                // Unlike openCmdCre_Click, the found block isn't stored in modDelString, so the
                // original stays in lib/commands.txt after saving.
                if (getCommandTxt.Contains(caseSearch))
                {
                    actions = getCommandTxt.Substring(getCommandTxt.IndexOf(caseSearch));
                    Console.WriteLine(actions);
                    actions = actions.Substring(0, actions.IndexOf("break;") + 1);
                    actions = actions.Substring(0, actions.Length - 1);
  
                    System.IO.File.WriteAllText("lib/commandImp.txt", actions);

                    actionsListImp = System.IO.File.ReadAllLines("lib/commandImp.txt");

                    foreach (var line in actionsListImp)
                    {
                        if (line.Contains("File.WriteAllText(@AppDomain.CurrentDomain.BaseDirectory"))
                        {
                            string actionItemAdd = line.Substring(0, line.IndexOf(".txt") + 1);
                            actionItemAdd = actionItemAdd.Substring(64, actionItemAdd.Length - 64);
                            actionItemAdd = actionItemAdd.Substring(0, actionItemAdd.Length - 1);

                            string actionItemText;

                            if (actionItemAdd == "speak")
                            {
                                actionItemText = line.Substring(line.IndexOf("speak.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(13, actionItemText.Length - 13);

                                Globals.selectActionAdd = "Speak";
                                System.IO.File.AppendAllText("lib/newSpeech.txt", actionItemText + Environment.NewLine);

                            }

                            if (actionItemAdd == "openPro")
                            {
                                actionItemText = line.Substring(line.IndexOf("openPro.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(16, actionItemText.Length - 16);

                                Globals.selectActionAdd = "Open Program";
                                System.IO.File.AppendAllText("lib/newProgram.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "openFile")
                            {
                                actionItemText = line.Substring(line.IndexOf("openFile.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(17, actionItemText.Length - 17);

                                Globals.selectActionAdd = "Open File";
                                System.IO.File.AppendAllText("lib/newFile.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "openFolder")
                            {
                                actionItemText = line.Substring(line.IndexOf("openFolder.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(19, actionItemText.Length - 19);

                                Globals.selectActionAdd = "Open Folder";
                                System.IO.File.AppendAllText("lib/newFolder.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "openWeb")
                            {
                                actionItemText = line.Substring(line.IndexOf("openWeb.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(15, actionItemText.Length - 15);

                                Globals.selectActionAdd = "Open Website";
                                System.IO.File.AppendAllText("lib/newWebsite.txt", actionItemText + Environment.NewLine);
                            }

                            if (actionItemAdd == "cmdCommand")
                            {
                                actionItemText = line.Substring(line.IndexOf("cmdCommand.txt\", "));
                                actionItemText = actionItemText.Substring(0, actionItemText.Length - 3);
                                actionItemText = actionItemText.Substring(18, actionItemText.Length - 18);

                                Globals.selectActionAdd = "CMD Command";
                                System.IO.File.AppendAllText("lib/newCMD.txt", actionItemText + Environment.NewLine);
                            }

                            Console.WriteLine(Globals.newCmdActInt);
                            actions_List.Items.Add(Globals.selectActionAdd);

                            if (Globals.selectActionAdd != "")
                            {
                                Globals.newCmdActInt = actions_List.Items.Count.ToString();
                                Console.WriteLine(Globals.newCmdActInt);
                            }

                            if (Globals.newCmdActInt != "0" || Globals.newCmdKeyInt != "0")
                            {
                                button1_Copy8.IsEnabled = true;
                            }

                            // Create a file to write to.
                            string filename = "lib/newActList.txt";
                            string listBoxData = "";

                            foreach (string str in actions_List.Items)
                            {
                                listBoxData = listBoxData + (str + Environment.NewLine);
                            }

                            File.WriteAllText(filename, listBoxData);

                            if (actionItemAdd == "speak")
                            {
                                Globals.speakAdded++;
                                Console.WriteLine(Globals.speakAdded);
                            }

                            if (actionItemAdd == "openPro")
                            {
                                Globals.programAdded++;
                            }

                            if (actionItemAdd == "openFile")
                            {
                                Globals.fileAdded++;
                            }

                            if (actionItemAdd == "openFolder")
                            {
                                Globals.folderAdded++;
                            }

                            if (actionItemAdd == "openWeb")
                            {
                                Globals.webAdded++;
                            }

                            if (actionItemAdd == "cmdCommand")
                            {
                                Globals.cmdAdded++;
                            }
                        }
                    }
                }
            }

            // The clone warning is checked after the dialog whether or not openComNoClose was set.
            if (Application.Current.Properties["clonePop"] == "true")
            {
                var newMessageSettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK"
                };

                var newMessageResult = await this.ShowMessageAsync("WARNING", "Since you are cloning a command, you have to change the keywords to something diffrent in order to create your new command.", MessageDialogStyle.Affirmative, newMessageSettings);
            }

        }

        /// <summary>
        /// Opens the contact page through the shell, which uses the default browser.
        /// </summary>
        private void reportToWeb_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.voiceapp.example/index.php#contact");
        }

        /// <summary>
        /// Persisted only; the constructor reads the setting at the next start.
        /// </summary>
        private void autoUpdateCheck_Checked(object sender, RoutedEventArgs e)
        {
            System.IO.File.WriteAllText("lib/checkUpdate.txt", "1");
        }

        private void autoUpdateCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            System.IO.File.WriteAllText("lib/checkUpdate.txt", "0");
        }

        /// <summary>
        /// Flags for SHEmptyRecycleBin, combinable with |: skip the confirmation dialog, the
        /// progress window and the sound.
        /// </summary>
        private enum RecycleFlags : uint
        {
            SHERB_NOCONFIRMATION = 0x00000001,
            SHERB_NOPROGRESSUI = 0x00000002,
            SHERB_NOSOUND = 0x00000004
        }

        /// <summary>
        /// Win32 import; a null pszRootPath empties the recycle bins of all drives, and the uint
        /// return is an HRESULT where 0 means success.
        /// </summary>
        [DllImport("Shell32.dll", CharSet = CharSet.Unicode)]
        static extern uint SHEmptyRecycleBin(IntPtr hwnd, string pszRootPath, RecycleFlags dwFlags);
    }
}
