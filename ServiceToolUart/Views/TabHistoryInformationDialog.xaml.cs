/*
 * User control with no logic of its own; its content is defined in the paired XAML.
 */
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// TabHistoryInformationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class TabHistoryInformationDialog : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TabHistoryInformationDialog()
        {
            // Builds the elements declared in the XAML; without it the control stays empty.
            InitializeComponent();
        }
    }
}
