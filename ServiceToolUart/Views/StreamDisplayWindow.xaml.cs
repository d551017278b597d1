/*
 * Code-behind for a WPF UserControl, which is hosted inside another view rather than opened alone;
 * the constructor only builds its XAML layout.
 */
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;

namespace ServiceToolUart.Views
{
    public partial class StreamDisplayWindow : UserControl
    {
        public StreamDisplayWindow()
        {
            InitializeComponent();
        }
    }
}
