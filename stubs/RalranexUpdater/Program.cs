/*
 * Stand-in for the Ralranex Updater, a separate program that isn't part of this project. It
 * updates nothing: it reads path.txt beside itself, the folder that Ralranex wrote there before its
 * update check, and starts Ralranex.exe from that folder again, with that folder as working
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RalranexUpdater
{
    public static class Program
    {
        public static void Main()
        {
            string folder = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "path.txt"));
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(folder, "Ralranex.exe"));
            startInfo.WorkingDirectory = folder;
            Process.Start(startInfo);
        }
    }
}
