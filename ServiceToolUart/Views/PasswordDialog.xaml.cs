using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// PasswordDialog.xaml の相互作用ロジック
    /// パスワード入力ダイアログ
    /// </summary>
    public partial class PasswordDialog : Window
    {

        /// <summary>
        /// パスワード入力ダイアログ初期化処理
        /// </summary>
        public PasswordDialog()
        {
            // Creates the XAML controls; this constructor adds no further setup.
            InitializeComponent();
        }
    }
}
