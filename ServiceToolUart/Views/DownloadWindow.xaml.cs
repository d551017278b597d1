/*
 * Code-behind for the download window; construction just loads its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// DownloadWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DownloadWindow : Window
    {
        public DownloadWindow()
            => InitializeComponent();
    }
}
