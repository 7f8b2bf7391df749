/*
 * Stand-in for the MahApps.Metro package (not served by NuGet here): the controls that the
 * program's windows use, as plain WPF controls. MetroWindow and the tab control take their
 * background from ThemeManager's resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public MetroWindow()
        {
            SetResourceReference(BackgroundProperty, ThemeManager.BackgroundKey);
        }
    }

    public class ToggleSwitch : CheckBox
    {
    }

    public class MetroAnimatedSingleRowTabControl : TabControl
    {
        public MetroAnimatedSingleRowTabControl()
        {
            SetResourceReference(BackgroundProperty, ThemeManager.BackgroundKey);
        }
    }

    /// <summary>
    /// A button that shows its Items in a drop-down list below it when clicked.
    /// </summary>
    public class DropDownButton : Button
    {
        private readonly ContextMenu menu = new ContextMenu();

        public ItemCollection Items
        {
            get { return menu.Items; }
        }

        protected override void OnClick()
        {
            base.OnClick();
            menu.PlacementTarget = this;
            menu.Placement = PlacementMode.Bottom;
            menu.IsOpen = true;
        }
    }
}
