/*
 * Code-behind for the menu window, which loads its markup and can be dragged by the mouse.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    /// <summary>
    /// Menu.xaml の相互作用ロジック
    /// </summary>
    public partial class MenuWindow : Window
    {
        public MenuWindow()
        {
            InitializeComponent();
            // DragMove requires the left button to be down, which this event guarantees.
            MouseLeftButtonDown += (_, __) => DragMove();
        }
    }
}
