/*
 * Code-behind for the SWRT monitor window; it only loads the XAML-defined content and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Prism.Mvvm;
using Unity;
using ServiceToolUart.Models;
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.Views {
	/// <summary>
	/// SwrtMonitorWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class SwrtMonitorWindow : Window {
		/// <summary>
		/// インスタンスを初期化する.
		/// </summary>
		public SwrtMonitorWindow() {
			InitializeComponent();
		}
	}
}
