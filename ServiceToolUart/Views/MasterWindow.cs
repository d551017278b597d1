using System.Windows;
using Infragistics.Windows.Ribbon;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// MasterWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MasterWindow : XamRibbonWindow
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MasterWindow()
        {
            // The base class must match the XAML root, here a ribbon window.
            InitializeComponent();
        }
    }
}
