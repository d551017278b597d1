/*
 * Code-behind for the history search dialog: it loads its markup, then lets the user drag the
 * window by its background.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// HistoryWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class HistoryWindow : Window
    {
        /// <summary>
        /// 履歴検索ダイアログ初期化処理
        /// </summary>
        public HistoryWindow()
        {
            // Must run before the drag handler is attached so the window content exists.
            InitializeComponent();

            // ウィンドウ背景部のドラッグ
            MouseLeftButtonDown += (_, __) => DragMove();
        }
    }
}
