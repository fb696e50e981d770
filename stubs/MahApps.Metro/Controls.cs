// Stand-in for MahApps.Metro, which the package registry here does not serve:
// only the two controls that the preview window uses, as plain WPF controls, with no styles or themes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// Empty body: unlike MahApps.Metro's MetroWindow, this adds no custom title bar or window
    /// chrome.
    /// </summary>
    public class MetroWindow : Window
    {
    }

    /// <summary>
    /// A drop-down selector of its items, with SelectedIndex and SelectionChanged.
    /// </summary>
    public class SplitButton : ComboBox
    {
    }
}
