/*
 * Code-behind for a WPF dialog window; the constructor only builds its XAML-defined layout.
 */
using System.Windows;

namespace ServiceToolUart.Views
{
    public partial class SerialSettingDialog : Window
    {
        public SerialSettingDialog()
        {
            InitializeComponent();
        }
    }
}
