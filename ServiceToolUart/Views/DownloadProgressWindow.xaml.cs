/*
 * Code-behind for the download progress window; the constructor only loads the XAML-defined
 * content.
 */
using System.Windows;
using ServiceToolUart.ViewModels;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// DownloadProgressWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DownloadProgressWindow : Window
    {
        public DownloadProgressWindow()
            => InitializeComponent();
    }
}
