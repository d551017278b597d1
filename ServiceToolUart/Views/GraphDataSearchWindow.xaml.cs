using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// GraphDataSearchWindow.xaml の相互作用ロジック
    /// 計測グラフ - データ検索ウィンドウ
    /// </summary>
    public partial class GraphDataSearchWindow : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GraphDataSearchWindow()
        {
            // Builds the elements declared in XAML; code must not touch them before this.
            InitializeComponent();
        }
    }
}
