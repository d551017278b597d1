using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// TabErrorCountDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class TabErrorCountDialog : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TabErrorCountDialog()
        {
            InitializeComponent();
        }
    }
}
