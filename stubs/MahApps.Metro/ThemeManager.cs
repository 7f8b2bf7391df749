/*
 * Stand-in for the MahApps.Metro package (not served by NuGet here): switches the windows of the
 * application between a dark and a light look. MetroWindow and the tab control take their
 * background from the application's resources, and labels, the text that stands on that
 * background, get the theme's text colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MahApps.Metro
{
    public class Accent
    {
        public string Name { get; set; }
    }

    public class AppTheme
    {
        public string Name { get; set; }

        public Brush Background { get; set; }

        public Brush Foreground { get; set; }
    }

    public static class ThemeManager
    {
        public const string BackgroundKey = "MahApps.Metro.ThemeBackground";

        private static AppTheme currentTheme;
        private static Accent currentAccent;

        public static Tuple<AppTheme, Accent> DetectAppStyle(Application app)
        {
            return Tuple.Create(currentTheme, currentAccent);
        }

        public static Accent GetAccent(string accentName)
        {
            return new Accent { Name = accentName };
        }

        public static AppTheme GetAppTheme(string appThemeName)
        {
            bool dark = appThemeName == "BaseDark";
            return new AppTheme
            {
                Name = appThemeName,
                Background = dark ? new SolidColorBrush(Color.FromRgb(0x25, 0x25, 0x25)) : Brushes.White,
                Foreground = dark ? Brushes.White : Brushes.Black
            };
        }

        public static void ChangeAppStyle(Application app, Accent newAccent, AppTheme newTheme)
        {
            Style labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter(Control.ForegroundProperty, newTheme.Foreground));
            app.Resources[typeof(Label)] = labelStyle;
            app.Resources[BackgroundKey] = newTheme.Background;
            currentTheme = newTheme;
            currentAccent = newAccent;
        }
    }
}
