/*
 * Code-behind for the user registration dialog; the constructor only loads its XAML.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// UserRegistrationDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class UserRegistrationDialog : Window
    {
        public UserRegistrationDialog()
            => InitializeComponent();
    }
}
