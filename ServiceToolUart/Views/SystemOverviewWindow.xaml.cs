/*
 * Code-behind for the system overview user control; the constructor only calls
 * InitializeComponent, so all layout, bindings and charts come from the XAML markup and its data
 * context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ServiceToolUart.ViewModels;
using Unity;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using Infragistics.Controls.Charts;
using ServiceToolUart.Entity;
using ServiceToolUart.Properties;

namespace ServiceToolUart.Views {
	/// <summary>
	/// SystemOverviewWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class SystemOverviewWindow : UserControl {
		/// <summary>
		/// インスタンスを初期化する.
		/// </summary>
		public SystemOverviewWindow() {
			InitializeComponent();
		}
	}
}
