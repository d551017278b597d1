using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// EepromProgressDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class EepromProgressDialog : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EepromProgressDialog()
        {
            InitializeComponent();
        }
    }
}
