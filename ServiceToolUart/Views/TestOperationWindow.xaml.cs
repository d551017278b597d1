/*
 * Code-behind for the test operation window; the constructor only calls InitializeComponent, so
 * all content, bindings and commands of this window are defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection.Metadata;
using ServiceToolUart.ViewModels;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;
using ServiceToolUart.Views;
using ServiceToolUart.Common.Utils;
using Unity;
using Livet.Messaging.Windows;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Views {
	/// <summary>
	/// TestOperationWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class TestOperationWindow : Window {
		/// <summary>
		/// インスタンスを初期化する.
		/// </summary>
		public TestOperationWindow() {
			InitializeComponent();
		}
	}
}
