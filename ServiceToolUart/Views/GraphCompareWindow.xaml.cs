using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// 計測グラフ - 室内ユニット能力・温度比較ウィンドウ
    /// </summary>
    public partial class GraphCompareWindow : Window
    {
        /// <summary>
        /// 比較ウィンドウ初期化処理
        /// </summary>
        public GraphCompareWindow()
        {
            InitializeComponent();
        }
    }
}
