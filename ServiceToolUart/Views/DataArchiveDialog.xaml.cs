using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// DataArchiveDialog.xaml の相互作用ロジック
    /// 圧縮ダイアログ・結合ダイアログ
    /// </summary>
    public partial class DataArchiveDialog : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataArchiveDialog()
        {
            InitializeComponent();
        }
    }
}
