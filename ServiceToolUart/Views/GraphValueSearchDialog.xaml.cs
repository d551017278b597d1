using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// GraphValueSearchDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class GraphValueSearchDialog : Window
    {
        /// <summary>
        /// グラフ仕様値検索画面情報表示ウィンドウ初期化処理
        /// </summary>
        public GraphValueSearchDialog()
        {
            // Loads the XAML; any later code-behind setup must follow this call.
            InitializeComponent();
        }
    }
}
