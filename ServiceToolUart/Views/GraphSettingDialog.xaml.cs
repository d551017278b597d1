/*
 * Code-behind for the graph display settings dialog; all behaviour is defined in its markup.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// グラフ表示設定の見出しダイアログ
    /// </summary>
    public partial class GraphSettingDialog : Window
    {
        /// <summary>
        /// グラフ表示設定の見出しダイアログ初期化処理
        /// </summary>
        public GraphSettingDialog()
        {
            // Builds the dialog's visual tree from its XAML before it can be shown.
            InitializeComponent();
        }
    }
}
