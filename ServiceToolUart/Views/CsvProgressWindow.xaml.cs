/*
 * Progress window whose only code loads the layout declared in its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// CsvProgressWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CsvProgressWindow : Window
    {
        public CsvProgressWindow()
        {
            InitializeComponent();
        }
    }
}
