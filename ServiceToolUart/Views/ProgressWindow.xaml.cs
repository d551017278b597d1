/*
 * Code-behind for the progress window; the constructor only loads its markup, with no progress
 * logic here.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// ProgressWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ProgressWindow : Window
    {
        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProgressWindow()
        {
            // Loads the XAML content; any displayed progress comes from the markup.
            InitializeComponent();
        }
        #endregion
    }
}
