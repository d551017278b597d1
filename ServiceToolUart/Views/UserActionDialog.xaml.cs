/*
 * Code-behind for the user action dialog window; it only loads the XAML content and defines no
 * logic here.
 */
using System.Windows;
using Unity;
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.Views {
    /// <summary>
    /// UserActionDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class UserActionDialog : Window {
        /// <summary>
        /// インスタンスを初期化する.
        /// </summary>
        public UserActionDialog() {
            InitializeComponent();
        }
    }
}
