/*
 * Code-behind for the information window; construction just loads its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// InformationWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class InformationWindow : Window
    {
        public InformationWindow()
            => InitializeComponent();
    }
}
