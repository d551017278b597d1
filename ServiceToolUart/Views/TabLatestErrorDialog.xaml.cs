using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// TabLatestErrorDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class TabLatestErrorDialog : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TabLatestErrorDialog()
        {
            InitializeComponent();
        }
    }
}
