/*
 * Code-behind for the product information dialog; it adds no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// ProductInformationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class ProductInformationDialog : Window
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProductInformationDialog()
        {
            // Builds the dialog's content from XAML so it can be shown.
            InitializeComponent();
        }
    }
}
