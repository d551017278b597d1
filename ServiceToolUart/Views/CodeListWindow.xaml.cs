/*
 * Window whose constructor only loads the layout declared in its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// CodeListWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CodeListWindow : Window
    {
        public CodeListWindow()
        {
            InitializeComponent();
        }
    }
}
