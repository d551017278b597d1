/*
 * Drives a four-page activation dialog: CurrentPage holds the current page, each IsPage* flag
 * follows it, and MovePageNext and MovePageBack move between pages. One path collects user
 * details, writes them to a chosen license file and can open a mail client with them. The other
 * path reads a license file, registers its password with LicenseActivator, and stores the user
 * data encrypted in local app data. When already licensed, the constructor loads that stored data
 * and opens on the user information page. Exceptions in the public handlers are caught and
 * reported through the Messenger.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controllers;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;

namespace ServiceToolUart.ViewModels;

public class ActivationDialogViewModel : Livet.ViewModel
{
  /// <summary>
  /// Each value makes exactly one of the IsPage* flags true.
  /// </summary>
  private enum PageType
  {
    SelectOperation,
    UserInformation,
    SaveLicense,
    RegistrationLicense
  }

  /// <summary>
  /// Set once in the constructor, and true only when LicenseActivator.RemainDays is below zero.
  /// </summary>
  public bool IsLicensed { get; private set; }

  // Page情報
  private ReactivePropertySlim<PageType> CurrentPage { get; set; } = new ReactivePropertySlim<PageType>(PageType.SelectOperation);

  /// <summary>
  /// Sets the name order in CombineUserName, and so also the stored user name and the default file
  /// name.
  /// </summary>
  public bool IsTopFirstName { get; private set; } = true;

  /// <summary>
  /// When true, leaving SelectOperation goes to the license registration page and skips the user
  /// registration check.
  /// </summary>
  public bool IsOperationRegistration
  {
    get; set;
  }

  public ReadOnlyReactivePropertySlim<bool> IsPageOperation { get; private set; }

  public ReadOnlyReactivePropertySlim<bool> IsPageUserInformation { get; private set; }

  public ReadOnlyReactivePropertySlim<bool> IsPageSaveLicense { get; private set; }

  public ReadOnlyReactivePropertySlim<bool> IsPageRegistration { get; private set; }

  /// <summary>
  /// True only while both HasNameError and HasNotInput are false.
  /// </summary>
  public ReadOnlyReactivePropertySlim<bool> CanSaveLicense { get; private set; }

  // ユーザー情報ページ
  public ReactivePropertySlim<string> UserCountry { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> UserCompany { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> UserFirstName { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> UserLastName { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  /// <summary>
  /// Reads the stored user name, not the first and last name fields, so it changes only when
  /// CurrentUser is loaded or saved.
  /// </summary>
  public string? UserFullName
  {
    get
    {
      return this.CurrentUser?.UserName;
    }
  }

  public ReactivePropertySlim<string> UserEmail { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> UserDivision { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> UserJob { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> UserPhone { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReactivePropertySlim<string> LicenseFilePath { get; set; } = new ReactivePropertySlim<string>(string.Empty);

  public ReadOnlyReactivePropertySlim<bool> HasLicenseFilePath { get; private set; }

  /// <summary>
  /// Rebuilt on every read from the name, an eight-digit month-day-hour-minute stamp and a
  /// localized suffix. MovePageNext raises its change notification before showing the save page so
  /// the view gets a fresh time.
  /// </summary>
  public string DefaultLicenseFileName
  {
    get
    {
      return $"{this.CombineUserName} {DateTime.Now:MMddHHmm} {L10n.Localize("ActivationDialog_LicenseFileName")}";
    }
  }

  /// <summary>
  /// When true, SaveLicenseFile opens the mail client after writing the file.
  /// </summary>
  public bool CanSendMailAfterSave
  {
    get; set;
  }

  /// <summary>
  /// Holds the decrypted data when licensed and a new instance otherwise; RegistrationLicenseFile
  /// replaces it with the file's contents.
  /// </summary>
  private UserInformation? CurrentUser { get; set; }

  /// <summary>
  /// True when either name part holds a character not allowed in file names, because the name
  /// becomes part of DefaultLicenseFileName.
  /// </summary>
  private ReadOnlyReactivePropertySlim<bool> HasNameError { get; set; }

  /// <summary>
  /// True while any required field is null, empty or whitespace; division and job are optional.
  /// </summary>
  private ReadOnlyReactivePropertySlim<bool> HasNotInput { get; set; }

  /// <summary>
  /// For first "A" and last "B", gives "A B" when IsTopFirstName is true and "B A" otherwise.
  /// </summary>
  private string CombineUserName
  {
    get
    {
      return this.IsTopFirstName ?
        this.UserFirstName.Value + " " + this.UserLastName.Value :
        this.UserLastName.Value + " " + this.UserFirstName.Value;
    }
  }

  /// <summary>
  /// Resolves to "&lt;entry assembly name&gt;.Information.bin" in the app's local data folder.
  /// </summary>
  private string UserInforFilePath
  {
    get
    {
      var appName = AppUtils.GetEntryAssembly().GetName().Name;
      return Path.Combine(AppUtils.GetAppLocalDataPath(), appName + ".Information.bin");
    }
  }

  public ActivationDialogViewModel()
  {
    // Page情報
    IsPageOperation = CurrentPage.Select(x => x == PageType.SelectOperation).ToReadOnlyReactivePropertySlim(true);
    IsPageUserInformation = CurrentPage.Select(x => x == PageType.UserInformation).ToReadOnlyReactivePropertySlim();
    IsPageSaveLicense = CurrentPage.Select(x => x == PageType.SaveLicense).ToReadOnlyReactivePropertySlim();
    IsPageRegistration = CurrentPage.Select(x => x == PageType.RegistrationLicense).ToReadOnlyReactivePropertySlim();

    // Must be set before anything reads CombineUserName.
    this.IsTopFirstName = Preference.IsGlobal;

    this.IsLicensed = LicenseActivator.RemainDays < 0;

    // CurrentUser must be assigned before the field copies below. First and last name are not
    // copied, so they start empty even when stored data exists.
    this.CurrentUser = this.IsLicensed ? UserInformation.Decryption(this.UserInforFilePath, true) : new UserInformation();

    // 最初に表示するページ
    this.CurrentPage.Value = this.IsLicensed ? PageType.UserInformation : PageType.SelectOperation;

    // ユーザー情報
    this.UserCountry.Value = this.CurrentUser.Country;
    this.UserCompany.Value = this.CurrentUser.Sales;
    this.UserEmail.Value = this.CurrentUser.MailAddress;
    this.UserDivision.Value = this.CurrentUser.Section;
    this.UserJob.Value = this.CurrentUser.Title;
    this.UserPhone.Value = this.CurrentUser.Telephone;
    // AddTo ties each subscription to the view model's CompositeDisposable so it ends when the
    // view model is disposed.
    this.HasLicenseFilePath = this.LicenseFilePath.Select(x => x.IsNotEmpty()).ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);
    // ReactivePropertySlim emits its current value on subscribe, so CombineLatest yields a result
    // at once and then again on every edit of either name.
    this.HasNameError = new[] { this.UserFirstName, this.UserLastName }
      .CombineLatest(x => x.Any(y => StringUtils.HasInvalidFileNameChar(y, out _)))
      .ToReadOnlyReactivePropertySlim()
      .AddTo(CompositeDisposable);
    this.HasNotInput = new[] { this.UserCountry, this.UserCompany, this.UserFirstName, this.UserLastName, this.UserEmail, this.UserPhone }
      .CombineLatest(x => x.Any(y => string.IsNullOrWhiteSpace(y)))
      .ToReadOnlyReactivePropertySlim()
      .AddTo(CompositeDisposable);
    // Merges the two error flags into one enable flag for the save step.
    this.CanSaveLicense = new[] { this.HasNameError, this.HasNotInput }.CombineLatest(x => x.All(y => !y)).ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);
  }

  public void MovePageNext()
  {
    try
    {
      switch (this.CurrentPage.Value)
      {
        case PageType.SelectOperation:
          if (this.IsOperationRegistration)
          {
            this.CurrentPage.Value = PageType.RegistrationLicense;
          }
          else
          {
            // Opens the user registration dialog and stays on this page if it reports that
            // registration is not possible.
            if (!CanUserRegistration())
              return;
            this.CurrentPage.Value = PageType.UserInformation;
          }
          break;

        case PageType.UserInformation:
          this.RaisePropertyChanged("DefaultLicenseFileName");
          this.CurrentPage.Value = PageType.SaveLicense;
          break;

        case PageType.SaveLicense:
          // If saving throws, the close below is skipped and the catch reports the error, so the
          // dialog stays open for another try.
          SaveLicenseFile();
          this.Messenger.Raise(new TransitionMessage("CloseDialog"));
          break;

        case PageType.RegistrationLicense:
          // A failed registration throws an ApplicationException with an error code; it is caught
          // here and the dialog stays open.
          RegistrationLicenseFile();
          this.Messenger.Raise(new TransitionMessage("CloseDialog"));
          break;

        default:
          break;
      }
    }
    catch (Exception e)
    {
      LivetViewModelExtensions.RaiseExceptionMessage(this, e, "InformationMessage", true);
    }
  }

  public void MovePageBack()
  {
    try
    {
      // SelectOperation has no previous page, so it falls to the throw, which the catch below
      // reports as a message.
      this.CurrentPage.Value = this.CurrentPage.Value switch
      {
        PageType.UserInformation => PageType.SelectOperation,
        PageType.SaveLicense => PageType.UserInformation,
        PageType.RegistrationLicense => PageType.SelectOperation,
        _ => throw new ArgumentException("非対応ページが指定されている。"),
      };
    }
    catch (Exception e)
    {
      LivetViewModelExtensions.RaiseExceptionMessage(this, e, "InformationMessage", true);
    }
  }

  public void MovePageLicenseInformation()
  {
    try
    {
      var vm = new UserRegistrationDialogViewModel(true);
      this.Messenger.Raise(new TransitionMessage(vm, "UserRegistration"));
    }
    catch (Exception e)
    {
      LivetViewModelExtensions.RaiseExceptionMessage(this, e, "InformationMessage", true);
    }
  }

  public void ClickMailAddress(string url)
  {
    try
    {
      // The localized format gets the address, the URL-encoded subject and an empty body as its
      // three arguments.
      ProcessUtil.StartURI(string.Format(
          L10n.Localize("ActivationDialog_MailFormat"),
          url,
          L10n.Localize("ActivationDialog_MailSubject").URLEncode(),
          string.Empty));
    }
    catch (Exception e)
    {
      LivetViewModelExtensions.RaiseExceptionMessage(this, e, "InformationMessage", true);
    }
  }

  public void CopyURL(string url)
  {
    try
    {
      // The true argument keeps the text on the clipboard after the application exits.
      Clipboard.SetDataObject(url, true);
    }
    catch (Exception e)
    {
      LivetViewModelExtensions.RaiseExceptionMessage(this, e, "InformationMessage", true);
    }
  }

  public void BrowseFile(FileSelectionMessage message)
  {
    try
    {
      // A cancelled file dialog leaves Response null, so the path stays unchanged. An empty
      // response gives FirstOrDefault null as the path.
      if (message?.Response == null)
        return;

      this.LicenseFilePath.Value = message.Response.FirstOrDefault();
    }
    catch (Exception e)
    {
      LivetViewModelExtensions.RaiseExceptionMessage(this, e, "InformationMessage", true);
    }
  }

  private bool CanUserRegistration()
  {
    // CanRegistration is read after Raise returns, so it reflects what the dialog set while it was
    // open.
    var vm = new UserRegistrationDialogViewModel(false);
    this.Messenger.Raise(new TransitionMessage(vm, "UserRegistration"));
    return vm.CanRegistration;
  }

  /// <summary>
  /// Copies the page fields into CurrentUser, adds machine key, license key, assembly data and
  /// creation time, then writes it to the chosen path.
  /// </summary>
  private void SaveLicenseFile()
  {
    this.CurrentUser.Country = this.UserCountry.Value;
    this.CurrentUser.Sales = this.UserCompany.Value;
    this.CurrentUser.UserName = this.CombineUserName;
    this.CurrentUser.MailAddress = this.UserEmail.Value;
    this.CurrentUser.Section = this.UserDivision.Value;
    this.CurrentUser.Title = this.UserJob.Value;
    this.CurrentUser.Telephone = this.UserPhone.Value;
    this.CurrentUser.MachineKey = LicenseActivator.MachineKey;
    this.CurrentUser.License = LicenseActivator.LicenseKeyString;
    this.CurrentUser.AssemblyTitle = AppUtils.GetAssemblyTitle();
    this.CurrentUser.AssemblyVersion = AppUtils.GetFileVersion();
    this.CurrentUser.Created = DateTime.Now;
    UserInformation.Write(this.LicenseFilePath.Value, this.CurrentUser);

    // The mail body repeats each saved field as one "label : value" line. Subject and body are
    // URL-encoded so they fit in the mailto-style URI.
    if (this.CanSendMailAfterSave)
    {
      string body = new StringBuilder()
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelCountry")} : {this.CurrentUser.Country}")
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelCompany")} : {this.CurrentUser.Sales}")
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelUserName")} : {this.CurrentUser.UserName}")
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelEmail")} : {this.CurrentUser.MailAddress}")
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelDivision")} : {this.CurrentUser.Section}")
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelJob")} : {this.CurrentUser.Title}")
        .AppendLine($"{L10n.Localize("ActivationDialog_UserLabelTelephone")} : {this.CurrentUser.Telephone}")
        .ToString();

      // メーラ起動
      ProcessUtil.StartURI(string.Format(
          L10n.Localize("ActivationDialog_MailFormat"),
          L10n.Localize("ActivationDialog_LicenseSendAddress"),
          L10n.Localize("ActivationDialog_MailSubject").URLEncode(),
          (L10n.Localize("ActivationDialog_MailBody") + body).URLEncode()));
    }
  }

  /// <summary>
  /// Reads a license file, registers its password, stores the data encrypted and shows a success
  /// message. Known failures are rethrown as ApplicationException with an error code prefix.
  /// </summary>
  private void RegistrationLicenseFile()
  {
    try
    {
      if (!System.IO.File.Exists(this.LicenseFilePath.Value))
      {
        // FileNotFoundException is not one of the types caught below, so it reaches MovePageNext
        // unwrapped.
        throw new FileNotFoundException(string.Format(L10n.Localize("Message_NotFount"), this.LicenseFilePath.Value));
      }

      this.CurrentUser = UserInformation.Read(this.LicenseFilePath.Value);

#pragma warning disable CS8604 // Possible null reference argument.
      LicenseActivator.Registration(this.CurrentUser.Password);
#pragma warning restore CS8604 // Possible null reference argument.

      // Saved where the constructor reads it back when IsLicensed is true.
      UserInformation.Encryption(this.UserInforFilePath, this.CurrentUser);

      var message = new InformationMessage(
          L10n.Localize("ActivationDialog_RegistrationSuccess"),
          AppUtils.GetProductName(),
          MessageBoxImage.Information,
          "InformationMessage");
      this.Messenger.Raise(message);
    }
    catch (ApplicationException)
    {
      // Any ApplicationException from the calls above is reported with the file read error code.
      throw new ApplicationException("[" + ActivationErrorCode.FailedToReadFile.No + "] " + L10n.Localize("ActivationDialog_RegistrationFail"));
    }
    catch (InvalidOperationException)
    {
      // An InvalidOperationException, such as from reading the file, is reported with the file
      // parse error code.
      throw new ApplicationException("[" + ActivationErrorCode.FailedToParseFile.No + "] " + L10n.Localize("ActivationDialog_RegistrationFail"));
    }
    catch (ActivationException e)
    {
      throw new ApplicationException("[" + e.ErrorCode.No + "] " + (L10n.Localize("ActivationDialog_RegistrationFail")));
    }
  }
}
