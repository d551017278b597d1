/*
 * Code-behind for the activation window; the constructor builds its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// ActivationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ActivationDialog : Window
    {
        public ActivationDialog()
        {
            InitializeComponent();
        }
    }
}
