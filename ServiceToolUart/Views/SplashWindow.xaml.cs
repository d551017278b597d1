/*
 * Code-behind for a WPF window; the constructor only builds the layout declared in its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();
        }
    }
}
