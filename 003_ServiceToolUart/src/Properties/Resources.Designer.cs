namespace ServiceToolUart.Properties {


    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        ///   このクラスのインスタンスを作成するときに使用する、標準の構造体です。
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ServiceToolUart.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   について... のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonAbout {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   戻る のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonBack {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonBrowse {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonBrowse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クリップボードにコピー のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonClipBoardToolTip {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonClipBoardToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   次へ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonNext {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonRegistration {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ButtonSave {
            get {
                return ResourceManager.GetString("ActivationDialog_ButtonSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクティベーションアドレス のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_LabelAcrivationAddress {
            get {
                return ResourceManager.GetString("ActivationDialog_LabelAcrivationAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクティベートファイル名 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_LicenseFileName {
            get {
                return ResourceManager.GetString("ActivationDialog_LicenseFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライセンスファイル(*.ltx) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_LicenseFilter {
            get {
                return ResourceManager.GetString("ActivationDialog_LicenseFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送り先アドレス のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_LicenseSendAddress {
            get {
                return ResourceManager.GetString("ActivationDialog_LicenseSendAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送り先へのアクセスを示すローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_LicenseSendAddressToolTip {
            get {
                return ResourceManager.GetString("ActivationDialog_LicenseSendAddressToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   _Installed Soft Id	{0}
        ///_OS	{1}
        ///_Device Id	{2}
        ///_FIle
        ///_に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_MailBody {
            get {
                return ResourceManager.GetString("ActivationDialog_MailBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   mailto:...?subject={0}&amp;body={1} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_MailFormat {
            get {
                return ResourceManager.GetString("ActivationDialog_MailFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   the next tool activation request のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_MailSubject {
            get {
                return ResourceManager.GetString("ActivationDialog_MailSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシ設定 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_ProxyOptions {
            get {
                return ResourceManager.GetString("ActivationDialog_ProxyOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録する のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_RadioButtonCreate {
            get {
                return ResourceManager.GetString("ActivationDialog_RadioButtonCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクティベートファイルを使用して登録する のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_RadioButtonRegist {
            get {
                return ResourceManager.GetString("ActivationDialog_RadioButtonRegist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録に失敗しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_RegistrationFail {
            get {
                return ResourceManager.GetString("ActivationDialog_RegistrationFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録に成功しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_RegistrationSuccess {
            get {
                return ResourceManager.GetString("ActivationDialog_RegistrationSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存しました のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_SaveLabelAfterSaved {
            get {
                return ResourceManager.GetString("ActivationDialog_SaveLabelAfterSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存ファイル名 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_SaveLabelFileName {
            get {
                return ResourceManager.GetString("ActivationDialog_SaveLabelFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アクティベーション のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_Title {
            get {
                return ResourceManager.GetString("ActivationDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   会社 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelCompany {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メールアドレス(確認用) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelConfirmEmail {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelConfirmEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   国又は地域 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelCountry {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部署/ブランド のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelDivision {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelDivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メールアドレス のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelEmail {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelFirstName {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelFirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザーID のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelID {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   職種 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelJob {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   姓 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelLastName {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   地域 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelRegion {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   電話番号 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelTelephone {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelTelephone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アカウント名 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ActivationDialog_UserLabelUserName {
            get {
                return ResourceManager.GetString("ActivationDialog_UserLabelUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Copy16 {
            get {
                object obj = ResourceManager.GetObject("Copy16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   ダウンロード中 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadProgressWindow_Downloading {
            get {
                return ResourceManager.GetString("DownloadProgressWindow_Downloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   必要なファイルの展開処理を実行中です。しばらくお待ちください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadProgressWindow_Extracting {
            get {
                return ResourceManager.GetString("DownloadProgressWindow_Extracting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理状況 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadProgressWindow_ProcessStatus {
            get {
                return ResourceManager.GetString("DownloadProgressWindow_ProcessStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アップデートを行います...
        ///ダウンロードが終わり次第、アプリケーションが自動で起動しますので、そのままお待ちください... のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadProgressWindow_UpdateApplicationMessage {
            get {
                return ResourceManager.GetString("DownloadProgressWindow_UpdateApplicationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} ver {1} のダウンロードを開始しますか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadWindow_Message {
            get {
                return ResourceManager.GetString("DownloadWindow_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ダウンロードの必要があります のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadWindow_SetupInfo {
            get {
                return ResourceManager.GetString("DownloadWindow_SetupInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アップデート情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DownloadWindowTitle {
            get {
                return ResourceManager.GetString("DownloadWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   日付 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string InformationWindow_Date {
            get {
                return ResourceManager.GetString("InformationWindow_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更点 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string InformationWindow_Note {
            get {
                return ResourceManager.GetString("InformationWindow_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バージョン のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string InformationWindow_Version {
            get {
                return ResourceManager.GetString("InformationWindow_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新情報・バージョン情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string InformationWindowTitle {
            get {
                return ResourceManager.GetString("InformationWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アップデートファイルが見つかりませんでした のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_NotFount {
            get {
                return ResourceManager.GetString("Message_NotFount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定ファイルにすでに存在するファイルの入力はできません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string Message_ValidationFileName {
            get {
                return ResourceManager.GetString("Message_ValidationFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アドレス のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_Address {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャッシュ すべての要求でキャッシュが更新されます のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_CacheOff {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_CacheOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャンセル のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_Cancel {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すべてのアドレスにプロキシを介さずにアクセスする のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_DoNotUseProxy {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_DoNotUseProxy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_Information {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_OK {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   パスワード のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_Password {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ポート のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_Port {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシサーバーアドレス のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_ProxyIPAddress {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_ProxyIPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Proxyサーバーを手動で設定する のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_SetManually {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_SetManually", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシサーバー設定 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_Title {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証を行う のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_UseAuthorization {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_UseAuthorization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Internet Explorerの設定を使用する のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_UseIE {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_UseIE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アプリケーションからProxyサーバーを使用する のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProxyServerSettingDialog_UseProxy {
            get {
                return ResourceManager.GetString("ProxyServerSettingDialog_UseProxy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   キャンセル のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextCancel {
            get {
                return ResourceManager.GetString("TextCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ダウンロード のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextDownload {
            get {
                return ResourceManager.GetString("TextDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextOK {
            get {
                return ResourceManager.GetString("TextOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   いいえ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_ButtonNo {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_ButtonNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   はい のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_ButtonYes {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_ButtonYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プライバシー通知 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_PrivacyNotice {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_PrivacyNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プライバシー声明を承諾しますか のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_PrivacyNoticeConfirm {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_PrivacyNoticeConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プライバシーポリシーの URL を表すローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_PrivacyNoticeURL {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_PrivacyNoticeURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プライバシー条項 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_PrivacyNoticeURLTitle {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_PrivacyNoticeURLTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー登録 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string UserRegistrationDialog_Title {
            get {
                return ResourceManager.GetString("UserRegistrationDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録する のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_AboutCreate {
            get {
                return ResourceManager.GetString("WebActivationDialog_AboutCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_ButtonSend {
            get {
                return ResourceManager.GetString("WebActivationDialog_ButtonSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ユーザー登録 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_ForInquiries {
            get {
                return ResourceManager.GetString("WebActivationDialog_ForInquiries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信先アドレス のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_LabelAddress {
            get {
                return ResourceManager.GetString("WebActivationDialog_LabelAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシ設定 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_ProxySetting {
            get {
                return ResourceManager.GetString("WebActivationDialog_ProxySetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録に失敗しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_RegistrationFail {
            get {
                return ResourceManager.GetString("WebActivationDialog_RegistrationFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録に成功しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_RegistrationSuccess {
            get {
                return ResourceManager.GetString("WebActivationDialog_RegistrationSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ご入出力いただいた通信情報は、各年次の製品利用状況や機能利用動向の把握といった企画開発に関わる基盤整備や、開発効率化を図ることを目的に、収集、匿名加工、分析を行うために使用させていただきます。これらにより、取得した情報を統計的に集計した形で今後の企画開発を推進する上での参考資料にさせていただきます。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_UserInputAbout {
            get {
                return ResourceManager.GetString("WebActivationDialog_UserInputAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部署/ブランド のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_UserLabelDivision {
            get {
                return ResourceManager.GetString("WebActivationDialog_UserLabelDivision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   職種 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string WebActivationDialog_UserLabelJob {
            get {
                return ResourceManager.GetString("WebActivationDialog_UserLabelJob", resourceCulture);
            }
        }
    }
}
