using System.Windows;
using System.Windows.Controls;
using System.Reflection.Metadata;
using ServiceToolUart.ViewModels;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;
using ServiceToolUart.Activation;
using ServiceToolUart.Views;
using ServiceToolUart.Common.Utils;
using Unity;
using Prism.Modularity;
using Livet.Messaging.Windows;
using ToastNotifications.Lifetime;
using ToastNotifications.Position;
using ServiceToolUart.Extensions;
using ServiceToolUart.Context;

namespace ServiceToolUart.Views {
	/// <summary>
	/// TestOperationWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class TestOperationWindow : Window {
		/// <summary>
		/// インスタンスを初期化する.
		/// </summary>
		public TestOperationWindow() {
			// InitializeComponent loads the markup for this window; any code that touches its
			// elements has to come after this call, or those elements will not exist yet.
			InitializeComponent();
		}
	}
}
