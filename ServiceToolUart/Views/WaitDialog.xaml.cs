/*
 * Code-behind for the wait dialog user control; it only loads its XAML content and holds no logic.
 */
using Prism.Ioc;
using ServiceToolUart.Extensions;
using ServiceToolUart.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace ServiceToolUart.Views {
	/// <summary>
	/// WaitDialog.xaml の相互作用ロジック
	/// </summary>
	public partial class WaitDialog : UserControl {
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public WaitDialog() {
			InitializeComponent();
		}
	}
}
