/*
 * Code-behind for the web activation dialog; its constructor does nothing beyond loading the XAML.
 */
using System.Windows;
using ServiceToolUart.Views;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// WebActivationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class WebActivationDialog : Window
    {
        public WebActivationDialog()
            => InitializeComponent();
    }
}
