/*
 * Refrigerant cycle check area, built as a UserControl rather than a window, so it is shown inside
 * a host view.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// 冷媒サイクル確認 エリア内のロジックです。
    /// </summary>
    public partial class RefrigerantCycleWindow : UserControl
    {
        #region "初期化処理"
        /// <summary>
        /// 初期化処理
        /// </summary>
        public RefrigerantCycleWindow()
        {
            // Loads the control's XAML content before the host displays it.
            InitializeComponent();
        }
        #endregion
    }
}
