/*
 * Drives a two-page registration dialog: one page for choosing an operation and one for entering
 * user details. The constructor picks the starting page from the activator and prefills the fields
 * from the stored user information or, failing that, from a legacy file. It then folds several
 * reactive flags (bad name characters, blank fields, mismatched email, sending in progress) into
 * the single CanSaveLicense value. SendUserRequest copies the fields into a user object and
 * submits it asynchronously, closing the dialog on success and re-enabling the form otherwise. The
 * other commands open sub-dialogs through Livet messages, launch a mail link, copy a URL and save
 * proxy settings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Windows;
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceTool.WebActivation;
using ServiceTool.WebActivation.Models;
using ServiceToolUart.Common;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.ViewModels
{
	/// <summary>
	/// DALRELIO WEB認証画面用ビューモデル。
	/// </summary>
	public class WebActivationDialogViewModel : Livet.ViewModel
	{
		/// <summary>
		/// CurrentPage holds one of these values, and IsPageOperation and IsPageUserInformation are
		/// both derived from it, so exactly one of them is true at a time.
		/// </summary>
		private enum PageType
		{
			/// <summary>
			/// 操作選択画面。
			/// </summary>
			SelectOperation,

			/// <summary>
			/// ユーザー情報登録画面。
			/// </summary>
			UserInformation
		}

		#region Bindable properties

		/// <summary>
		/// 直接申請ボタンの有効状態を取得する。
		/// </summary>
		public bool CanDirectUserInformation { get; private set; }

		/// <summary>
		/// 操作選択画面を表示しているかどうかを取得する。
		/// </summary>
		public ReadOnlyReactivePropertySlim<bool> IsPageOperation { get; private set; }

		/// <summary>
		/// 個人情報申請画面に表示しているかどうかを取得する。
		/// </summary>
		public ReadOnlyReactivePropertySlim<bool> IsPageUserInformation { get; private set; }

		/// <summary>
		/// DALRELIO登録申請ボタンの有効状態を取得する。
		/// </summary>
		public bool CanSend { get; private set; }

		/// <summary>
		/// ユーザー登録ボタンを有効状態にする。
		/// </summary>
		public ReadOnlyReactivePropertySlim<bool> CanSaveLicense { get; private set; }

		/// <summary>
		/// ユーザーIDを取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserID { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 地域を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserRegion { get; private set; } = new ReactivePropertySlim<string>(mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 国を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserCountry { get; private set; } = new ReactivePropertySlim<string>(mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 会社名を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserCompany { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 名を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserFirstName { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 姓を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserLastName { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// メールアドレスを取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserEmail { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 確認用メールアドレスを取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserConfirmEmail { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 部署名を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserDivision { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 職種を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserJob { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 電話番号を取得する。
		/// </summary>
		public ReactivePropertySlim<string> UserPhone { get; private set; } = new ReactivePropertySlim<string>(string.Empty, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 利用者申請中かどうかを取得する。
		/// </summary>
		public ReactivePropertySlim<bool> SendUser { get; private set; } = new ReactivePropertySlim<bool>(false, mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);

		/// <summary>
		/// 最初の名前だとグローバル、最後の名前だとローカルであることを取得する。
		/// </summary>
		public bool IsTopFirstName { get; private set; } = Preference.IsGlobal;

		/// <summary>
		/// ユーザー登録情報の使用者名を取得します。
		/// </summary>
		public string UserFullName => CurrentUser?.UserName;

		#endregion

		/// <summary>
		/// 現在の画面種別
		/// </summary>
		private ReactivePropertySlim<PageType> CurrentPage { get; set; } = new ReactivePropertySlim<PageType>(PageType.SelectOperation);

		/// <summary>
		/// ユーザー情報を取得する。
		/// </summary>
		private WebUserInformation CurrentUser { get; set; }

		/// <summary>
		/// 名前エラーが発生しているかどうかを取得する。
		/// </summary>
		private ReadOnlyReactivePropertySlim<bool> HasNameError { get; set; }

		/// <summary>
		/// 未入力状態かどうかを取得する。
		/// </summary>
		private ReadOnlyReactivePropertySlim<bool> HasNotInput { get; set; }

		/// <summary>
		/// 送信出来ない状態かどうか
		/// </summary>
		private ReadOnlyReactivePropertySlim<bool> NotEqualEMail { get; set; }

		/// <summary>
		/// ユーザー登録申請中かどうかを取得する。
		/// </summary>
		private ReadOnlyReactivePropertySlim<bool> NotSending { get; set; }

		/// <summary>
		/// ファーストネーム + ラストネーム をユーザーネームにして返却する。
		/// </summary>
		private string CombineUserName => IsTopFirstName ? $"{UserFirstName.Value} {UserLastName.Value}" : $"{UserLastName.Value} {UserFirstName.Value}";

		/// <summary>
		/// 従来のユーザー情報登録済みを確認するためのファイルパス
		/// </summary>
		private static string LegacyUserInfoPath => Path.Combine(AppUtils.GetAppLocalDataPath(), AppUtils.GetEntryAssembly().GetName().Name + ".Information.bin");

		/// <summary>
		/// Parsed on first use and then reused; the localized format is later given three
		/// arguments: the address, the URL-encoded subject and an empty string.
		/// </summary>
		private CompositeFormat _compositeFormatAddress;
		private CompositeFormat CompositeFormatAddress => _compositeFormatAddress ??= CompositeFormat.Parse(L10n.Localize("ActivationDialog_MailFormat"));

		/// <summary>
		/// WebActivationDialogViewModelの新しいインスタンスを初期化。
		/// </summary>
		public WebActivationDialogViewModel()
		{
			// 書くページの可視状態を初期化
			IsPageOperation = CurrentPage.Select(x => x == PageType.SelectOperation).ToReadOnlyReactivePropertySlim(true);
			// This starts false because no initial value is given; afterwards both derived flags
			// follow every change to CurrentPage, including the assignment a few lines below.
			IsPageUserInformation = CurrentPage.Select(x => x == PageType.UserInformation).ToReadOnlyReactivePropertySlim();

			// 直接申請ボタンの有効無効
			CanDirectUserInformation = WebLicenseActivator.CanDirectUserInformation;
			// The result is dereferenced immediately below without a null check, so the
			// constructor requires a non-null user object here.
			CurrentUser = WebLicenseActivator.GetUserInformation(true);
			// When direct entry is not allowed, the dialog opens straight on the user page and the
			// operation choice is skipped.
			CurrentPage.Value = WebLicenseActivator.CanDirectUserInformation ? PageType.SelectOperation : PageType.UserInformation;

			// 送信許可状態を反転
			CanSend = !WebLicenseActivator.CanSendRegistration;

			// ユーザー情報を読み込む
			if (CurrentUser.HasRegistrationID)
			{
				UserID.Value = CurrentUser.RegistrationID;
				UserRegion.Value = CurrentUser.Region;
				UserCountry.Value = CurrentUser.Country;
				UserFirstName.Value = CurrentUser.FirstName;
				UserLastName.Value = CurrentUser.LastName;
				UserCompany.Value = CurrentUser.CompanyName;
				UserEmail.Value = CurrentUser.MailAddress;
				// The confirmation address is copied from the same stored address, so the email
				// match check is already satisfied when a registered user opens the dialog.
				UserConfirmEmail.Value = CurrentUser.MailAddress;
				UserDivision.Value = CurrentUser.Add1;
				UserJob.Value = CurrentUser.Add2;
				UserPhone.Value = CurrentUser.Telephone;
			}
			else if (System.IO.File.Exists(LegacyUserInfoPath))
			{
				// Only some fields come from the legacy file: region is never set and stays null,
				// and the country goes onto CurrentUser rather than UserCountry. Both fields
				// therefore count as blank, and the confirmation email stays empty until retyped,
				// so saving stays disabled until the user fills them in.
				var information = LegacyUserInformation.Decryption(LegacyUserInfoPath);

				UserCompany.Value = information.Sales;
				UserEmail.Value = information.MailAddress;
				UserDivision.Value = information.Section;
				UserJob.Value = information.Title;
				UserPhone.Value = information.Telephone;
				CurrentUser.UserName = information.UserName;
				CurrentUser.UserName = information.UserName;
				CurrentUser.Country = information.Country;
				// The same negated name-order flag is passed to both calls, so the stored full
				// name is split into first and last parts consistently.
				UserFirstName.Value = information.GetFirstName(!IsTopFirstName);
				UserLastName.Value = information.GetLastName(!IsTopFirstName);
			}

			// 名前エラーの状態
			HasNameError = new[] { UserFirstName, UserLastName }
				.CombineLatest(x => x.Any(y => StringUtils.HasInvalidFileNameChar(y, out _)))
				.ToReadOnlyReactivePropertySlim()
				.AddTo(CompositeDisposable);

			// 未入力状態の確認
			HasNotInput = new[] { UserRegion, UserCountry, UserCompany, UserFirstName, UserLastName, UserEmail, UserConfirmEmail, UserPhone }
				.CombineLatest(x => x.Any(string.IsNullOrWhiteSpace))
				.ToReadOnlyReactivePropertySlim()
				.AddTo(CompositeDisposable);

			// メールアドレス一致チェック
			NotEqualEMail = UserEmail.CombineLatest(UserConfirmEmail, (x, y) => !x.IsNotEmpty() || !x.Equals(y))
				.ToReadOnlyReactivePropertySlim()
				.AddTo(CompositeDisposable);

			// 送信許可状態を変換
			NotSending = SendUser.ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);

			// ユーザー登録ボタンの状態
			CanSaveLicense = new[] { HasNameError, HasNotInput, NotEqualEMail, NotSending }
				.CombineLatest(x => x.All(y => !y))
				.ToReadOnlyReactivePropertySlim()
				.AddTo(CompositeDisposable);
		}

		#region Commands

		/// <summary>
		/// コマンド：ページ変更
		/// </summary>
		public void MovePageNext()
		{
			try
			{
				// Only the operation-selection page has a forward step; on the user page this
				// command does nothing.
				switch (CurrentPage.Value)
				{
					case PageType.SelectOperation:
						// The page advances only when the registration sub-dialog's view model
						// reports that registration is allowed; otherwise the dialog stays on the
						// operation page.
						if (CanUserRegistration())
						{
							CurrentPage.Value = PageType.UserInformation;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				this.RaiseExceptionMessage(ex);
			}
		}

		/// <summary>
		/// コマンド：ページ変更
		/// </summary>
		public void MovePageBack()
		{
			try
			{
				// Going back is only valid from the user page; any other page throws, and the
				// catch below turns that into an error message.
				if (CurrentPage.Value != PageType.UserInformation)
				{
					throw new ArgumentException("非対応ページが指定されている。");
				}

				CurrentPage.Value = PageType.SelectOperation;
			}
			catch (Exception ex)
			{
				this.RaiseExceptionMessage(ex);
			}
		}

		/// <summary>
		/// コマンド：ユーザー登録
		/// </summary>
		public void SendUserRequest()
		{
			// Setting this first turns CanSaveLicense false, so the save button cannot submit a
			// second request while this one is running.
			SendUser.Value = true;

			// 入力情報を取得
			var user = WebLicenseActivator.RegistCommonUserImformation(CurrentUser, LegacyUserInfoPath);
			// The entered values overwrite whatever the common registration call returned, so the
			// form always wins over stored data.
			user.Region = UserRegion.Value;
			user.Country = UserCountry.Value;
			user.CompanyName = UserCompany.Value;
			user.FirstName = UserFirstName.Value;
			user.LastName = UserLastName.Value;
			user.MailAddress = UserEmail.Value;
			user.Add1 = UserDivision.Value;
			user.Add2 = UserJob.Value;
			user.Telephone = UserPhone.Value;
			// The display name follows the name-order flag; for example, first name "Ann" and last
			// name "Lee" give "Ann Lee" when IsTopFirstName is true and "Lee Ann" when it is
			// false.
			user.UserName = CombineUserName;

			// 登録実行
			WebLicenseActivator.UserRegistration(user).ContinueWith(task =>
			{
				// The exception is checked before Result, because reading Result on a faulted task
				// throws again instead of returning a value.
				if (task.Exception == null)
				{
					// On success SendUser is left true, so the form stays disabled while the
					// success message is shown and the dialog closes.
					if (task.Result)
					{
						Messenger.Raise(new InformationMessage(L10n.Localize("WebActivationDialog_RegistrationSuccess"), AppUtils.GetProductName(), MessageBoxImage.Information, "InformationMessage"));
						Messenger.Raise(new Livet.Messaging.TransitionMessage("CloseDialog"));
					}
					else
					{
						Messenger.Raise(new InformationMessage(L10n.Localize("WebActivationDialog_RegistrationFail"), AppUtils.GetProductName(), MessageBoxImage.Warning, "InformationMessage"));
						// Resetting the flag re-enables the save button so the user can correct
						// the input and retry.
						SendUser.Value = false;
					}
				}
				else if (task.Exception != null)
				{
					// The fault is logged, and the user sees the same generic failure message as
					// for a rejected registration.
					Tracer.Write(task.Exception);
					Messenger.Raise(new InformationMessage(L10n.Localize("WebActivationDialog_RegistrationFail"), AppUtils.GetProductName(), MessageBoxImage.Warning, "InformationMessage"));
					SendUser.Value = false;
				}
				else
				{
					this.RaiseExceptionMessage(task.Exception);
					SendUser.Value = false;
				}
			});
		}

		/// <summary>
		/// ライセンス情報入力画面へ遷移する
		/// </summary>
		public void MovePageLicenseInformation()
		{
			try
			{
				// This path only shows the sub-dialog and ignores its result, unlike
				// CanUserRegistration, which passes false and reads CanRegistration afterwards.
				var viewModel = new UserRegistrationDialogViewModel(true);
				Messenger.Raise(new Livet.Messaging.TransitionMessage(viewModel, "UserRegistration"));
			}
			catch (Exception ex)
			{
				this.RaiseExceptionMessage(ex);
			}
		}

		/// <summary>
		/// メールアドレスリンククリック
		/// </summary>
		/// <param name="address">メールアドレス</param>
		public void ClickMailAddress(string address)
		{
			try
			{
				// A null provider formats with the current culture; only the subject is
				// URL-encoded before being placed into the mail link, and the address is inserted
				// as given.
				ProcessUtil.StartURI(string.Format(null, CompositeFormatAddress, address, L10n.Localize("ActivationDialog_MailSubject").URLEncode(), string.Empty));
			}
			catch (Exception ex)
			{
				this.RaiseExceptionMessage(ex);
			}
		}

		/// <summary>
		/// URLをコピーする
		/// </summary>
		/// <param name="url">URL</param>
		public void CopyURL(string url)
		{
			try
			{
				// Passing true keeps the data on the clipboard after the application exits;
				// clipboard failures are caught and shown as a message.
				Clipboard.SetDataObject(url, true);
			}
			catch (Exception ex)
			{
				this.RaiseExceptionMessage(ex);
			}
		}

		/// <summary>
		/// プロキシサーバーの設定
		/// </summary>
		public void ShowProxyServerSetting()
		{
			try
			{
				// オブジェクト生成
				var viewModel = new ProxyServerSettingDialogViewModel(WebLicenseActivator.ProxySetting);
				// The sub-dialog starts from the activator's current proxy setting, and its result
				// is read from the view model after the message is raised.
				Messenger.Raise(new Livet.Messaging.TransitionMessage(viewModel, "ShowProxyServerSetting"));

				// When the sub-dialog does not report CanRegistration, the existing proxy setting
				// is kept unchanged.
				if (!viewModel.CanRegistration)
				{
					return;
				}

				WebLicenseActivator.SaveProxySetting(viewModel.ProxySetting);
			}
			catch (Exception ex)
			{
				this.RaiseExceptionMessage(ex);
			}
		}

		#endregion

		/// <summary>
		/// ユーザーがWEB登録可能かどうかを確認する。
		/// </summary>
		/// <returns>登録可能かどうか</returns>
		private bool CanUserRegistration()
		{
			// The sub-dialog decides whether web registration may proceed; MovePageNext uses the
			// returned flag to decide whether to switch to the user page.
			var viewModel = new UserRegistrationDialogViewModel(false);
			Messenger.Raise(new Livet.Messaging.TransitionMessage(viewModel, "UserRegistration"));
			return viewModel.CanRegistration;
		}
	}
}
