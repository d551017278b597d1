using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// GraphWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class GraphWindow : Window
    {
        /// <summary>
        /// グラフ表示画面初期化処理
        /// </summary>
        public GraphWindow()
        {
            // Builds the window from XAML; nothing else is initialised here.
            InitializeComponent();
        }
    }
}
