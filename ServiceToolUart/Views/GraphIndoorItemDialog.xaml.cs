using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// GraphIndoorItemDialog.xaml 的交互逻辑
    /// 計測グラフ - 室内ユニット情報表示ウィンドウ
    /// </summary>
    public partial class GraphIndoorItemDialog : Window
    {
        /// <summary>
        /// グラフ室内ユニット情報表示ウィンドウ初期化処理
        /// </summary>
        public GraphIndoorItemDialog()
        {
            // Loads the XAML layout; no other setup happens in this constructor.
            InitializeComponent();
        }
    }
}
