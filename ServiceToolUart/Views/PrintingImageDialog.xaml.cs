using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// PrintingImageDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class PrintingImageDialog : Window
    {
        /// <summary>
        /// 印刷画像準備ウィンドウ初期化処理
        /// </summary>
        public PrintingImageDialog()
        {
            // Loads the XAML layout; the constructor performs no other initialisation.
            InitializeComponent();
        }
    }
}
