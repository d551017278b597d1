using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// RecordDataDialog.xaml の相互作用ロジック
    /// 計測データ付加ダイアログ
    /// </summary>
    public partial class RecordDataDialog : Window
    {
        /// <summary>
        /// 計測データ付加ダイアログ初期化処理
        /// </summary>
        public RecordDataDialog()
        {
            // Loads the XAML layout; named controls cannot be used until this returns.
            InitializeComponent();
        }
    }
}
