/*
 * Code-behind for the proxy settings dialog; the constructor only loads its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// ProxyServerSettingDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ProxyServerSettingDialog : Window
    {
        public ProxyServerSettingDialog()
            => InitializeComponent();
    }
}
