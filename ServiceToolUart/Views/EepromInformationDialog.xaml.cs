using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// EepromInformationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class EepromInformationDialog : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EepromInformationDialog()
        {
            InitializeComponent();
        }
    }
}
