using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// SelectModelWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectModelWindow : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectModelWindow()
        {
            // Loads the XAML layout; nothing else is initialised in this constructor.
            InitializeComponent();
        }
    }
}
