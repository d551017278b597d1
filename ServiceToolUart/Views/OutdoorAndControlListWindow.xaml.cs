/*
 * Code-behind for the outdoor and control list window; all behaviour lives in its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// OutdoorAndControlListWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class OutdoorAndControlListWindow : Window
    {
        public OutdoorAndControlListWindow()
        {
            // Loads the window's XAML content and named elements.
            InitializeComponent();
        }
    }
}
