/*
 * Code-behind for the outdoor unit information window; it adds no logic beyond loading its markup.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// グラフ室外ユニット情報表示ウィンドウ
    /// </summary>
    public partial class GraphOutdoorItemDialog : Window
    {

        /// <summary>
        /// グラフ室外ユニット情報表示ウィンドウ初期化処理
        /// </summary>
        public GraphOutdoorItemDialog()
        {
            // Loads the XAML content; named elements are not usable before this call.
            InitializeComponent();
        }
    }
}
