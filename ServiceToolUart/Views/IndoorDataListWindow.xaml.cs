/*
 * Code-behind for the indoor data list window; it only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceToolUart.Views
{
    public partial class IndoorDataListWindow : Window
    {
        public IndoorDataListWindow()
        {
            InitializeComponent();
        }
    }
}
