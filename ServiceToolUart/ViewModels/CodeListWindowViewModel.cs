/*
 * Loads a check-code list from an XML file chosen by the connected equipment, and exposes the
 * selected entry's fields and IPDU table to the code list view. The four read-only Selected*
 * properties are derived from SelectedItem and are disposed along with the view model. Initialize
 * reads the connected equipment from Parameter, so it must run after Parameter is injected.
 * SetDetailedInformation takes a chosen entry and updates the IPDU grid flag, the two column
 * visibilities and SelectedIpdu.
 */
using System.ComponentModel.Design;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection.Metadata;
using System.Security.Policy;
using System.Windows;
using FastEnumUtility;
using Infragistics;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;
using Unity;

namespace ServiceToolUart.ViewModels {
	/// <summary>
	/// CodeListDialog.xamlビューのためのViewModel
	/// </summary>
	public class CodeListWindowViewModel :ViewModel {

		/// <summary>
        /// 接続機器情報
        /// </summary>
		[Dependency]
        public IParameter Parameter { get; set; }
		
		/// <summary>
		/// チェックコード.
		/// </summary>
		public string CheckCode => Resources.CodeListWindow_CheckCode;

		/// <summary>
		/// 選択中のチェックコード
		/// </summary>
		public ReadOnlyReactiveProperty<string> SelectedCheckCode { get; private set; }

		/// <summary>
		/// 選択中の操作要素
		/// </summary>
		public ReadOnlyReactiveProperty<string> SelectedOperatingElement { get; private set; }

		/// <summary>
		/// 選択中の判定方法
		/// </summary>
		public ReadOnlyReactiveProperty<string> SelectedDeterminingMethod { get; private set; }

		/// <summary>
		/// 選択中の確認内容
		/// </summary>
		public ReadOnlyReactiveProperty<string> SelectedCheckContents { get; private set; }

		/// <summary>
		/// チェックコード一覧を設定する
		/// </summary>
		public ReactiveProperty<CheckCodeCollection > CheckCodeList { get; private set; } = new ReactiveProperty<CheckCodeCollection > (new CheckCodeCollection());

		/// <summary>
		/// 選択中のアイテム
		/// </summary>
		public ReactiveProperty<CheckCodeEntity> SelectedItem { get; set; } = new ReactiveProperty<CheckCodeEntity>(new CheckCodeEntity());

		/// <summary>
		/// A-3 3列目表示
		/// </summary>
		public ReactiveProperty<Visibility> A3ThirdColumnVisible { get; set; } = new ReactiveProperty<Visibility>(Visibility.Visible);

		/// <summary>
		/// ファンのメンテナンスコマンド 2列目表示
		/// </summary>
		public ReactiveProperty<Visibility> FanSecondColumnVisible { get; set; } = new ReactiveProperty<Visibility>(Visibility.Visible);

		/// <summary>
		/// IPDU情報 表示
		/// </summary>
		public ReactiveProperty<bool> IpduGridVisible { get; set; } = new ReactiveProperty<bool>(false);

		/// <summary>
		/// IPDU情報
		/// </summary>
		public ReactiveProperty<IPDUDataModel[]> SelectedIpdu { get; set; } = new ReactiveProperty<IPDUDataModel[]>();

		/// <summary>
		/// インスタンスを初期化する
		/// </summary>
		public CodeListWindowViewModel() {
			// ReactiveProperty sends its current value to each new subscriber, so these properties
			// take their first value from the initial empty CheckCodeEntity; a null item or a null
			// field gives an empty string.
			SelectedCheckCode = SelectedItem.Select(x => x?.Code ?? string.Empty).ToReadOnlyReactiveProperty(string.Empty);
			SelectedOperatingElement = SelectedItem.Select(x => x?.Name ?? string.Empty).ToReadOnlyReactiveProperty(string.Empty);
			SelectedDeterminingMethod = SelectedItem.Select(x => x?.DeterminingMethod ?? string.Empty).ToReadOnlyReactiveProperty(string.Empty);
			SelectedCheckContents = SelectedItem.Select(x => x?.CheckContents ?? string.Empty).ToReadOnlyReactiveProperty(string.Empty);

			// Registering the derived properties in the Livet CompositeDisposable ends their
			// subscriptions to SelectedItem when the view model is disposed.
			CompositeDisposable.Add(SelectedCheckCode);
			CompositeDisposable.Add(SelectedOperatingElement);
			CompositeDisposable.Add(SelectedDeterminingMethod);
			CompositeDisposable.Add(SelectedCheckContents);
		}

		/// <summary>
		/// 関連プロパティを初期化する.
		/// </summary>
		public void Initialize() {
			// The equipment's CheckCode value is used as an application file path and then turned
			// into its language-specific path, so the list matches the connected equipment and the
			// UI language.
			var path = LocalizeUtil.ConvertToLanguagePath(AppUtils.GetAppFilePath($"{Parameter.GetConnectedEquipment().CheckCode}"));

			var reader = new GenericXmlSerializer<CheckCodeCollection>();
			// Setting Value replaces the whole collection at once, and the bound list is notified
			// a single time.
			CheckCodeList.Value = reader.ReadObject(path);
		}

		/// <summary>
		/// 詳細情報設定
		/// </summary>
		/// <param name="selectedItem"></param>
		public void SetDetailedInformation(CheckCodeEntity selectedItem) {
			// A null selection leaves every visibility flag and SelectedIpdu at its previous
			// value.
			if(selectedItem is null) {
				return;
			}
			this.IpduGridVisible.Value = selectedItem.Ipdu.Items.Any();
			// When the entry has no IPDU items, only the grid is hidden; the column flags and
			// SelectedIpdu keep the values from the previously shown entry.
			if(this.IpduGridVisible.Value) {
				// The first IPDU column sets the fan column: a BitCount of 3 collapses it, and any
				// other count, including the fallback 0, keeps it visible.
				this.FanSecondColumnVisible.Value = selectedItem.Ipdu.Columns.GetIndexItem(0).GetOrDefault(x => x.BitCount, 0) == 3 ? Visibility.Collapsed : Visibility.Visible;
				// The second IPDU column works the same way with BitCount 2; for example, 2
				// collapses the A-3 third column and 3 leaves it visible.
				this.A3ThirdColumnVisible.Value = selectedItem.Ipdu.Columns.GetIndexItem(1).GetOrDefault(x => x.BitCount, 0) == 2 ? Visibility.Collapsed : Visibility.Visible;
				// A new array is built each time, so the binding sees a new value even if the item
				// count is unchanged.
				this.SelectedIpdu.Value = selectedItem.Ipdu.Items.Select(x => new IPDUDataModel(x)).ToArray();

			}
		}

	}
}
