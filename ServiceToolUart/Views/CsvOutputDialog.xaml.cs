/*
 * Dialog window whose only code loads the layout declared in its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// CsvOutputDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CsvOutputDialog : Window
    {
        public CsvOutputDialog()
        {
            InitializeComponent();
        }
    }
}
