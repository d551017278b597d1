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
        ///   チェックコード のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CodeListWindow_CheckCode {
            get {
                return ResourceManager.GetString("CodeListWindow_CheckCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ● のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CodeListWindow_IPDUCheckMark {
            get {
                return ResourceManager.GetString("CodeListWindow_IPDUCheckMark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結合に失敗しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialog_CombineErrorMessage {
            get {
                return ResourceManager.GetString("CombineDialog_CombineErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結合が完了しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialog_CompletedMessage {
            get {
                return ResourceManager.GetString("CombineDialog_CompletedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結合を開始します。よろしいですか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialog_ConfirmMessage {
            get {
                return ResourceManager.GetString("CombineDialog_ConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結合ファイル作成先 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialog_FileGroupBox {
            get {
                return ResourceManager.GetString("CombineDialog_FileGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結合するファイルが選択されていません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialog_NotSelectedMessage {
            get {
                return ResourceManager.GetString("CombineDialog_NotSelectedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   結合ファイルの作成先が指定されていません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialog_NotSpecifiedMessage {
            get {
                return ResourceManager.GetString("CombineDialog_NotSpecifiedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ結合 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CombineDialogTitle {
            get {
                return ResourceManager.GetString("CombineDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   圧縮が完了しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_CompletedMessage {
            get {
                return ResourceManager.GetString("CompressDialog_CompletedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   圧縮処理でエラーが発生しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_CompressErrorMessage {
            get {
                return ResourceManager.GetString("CompressDialog_CompressErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   圧縮を開始します。よろしいですか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_ConfirmMessage {
            get {
                return ResourceManager.GetString("CompressDialog_ConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   圧縮ファイル作成先 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_FileGroupBox {
            get {
                return ResourceManager.GetString("CompressDialog_FileGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   分割サイズは2GB以下で指定してください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_FileSizeOverMessage {
            get {
                return ResourceManager.GetString("CompressDialog_FileSizeOverMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   圧縮するファイルが選択されていません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_NotSelectedMessage {
            get {
                return ResourceManager.GetString("CompressDialog_NotSelectedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   圧縮ファイルの作成先が指定されていません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialog_NotSpecifiedMessage {
            get {
                return ResourceManager.GetString("CompressDialog_NotSpecifiedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ圧縮 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CompressDialogTitle {
            get {
                return ResourceManager.GetString("CompressDialogTitle", resourceCulture);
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
        ///   CSV出力を開始します。よろしいですか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CsvOutputDialog_Confirm {
            get {
                return ResourceManager.GetString("CsvOutputDialog_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSV出力が完了しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string CsvProgressWinsdow_CompletedMessage {
            get {
                return ResourceManager.GetString("CsvProgressWinsdow_CompletedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   構成情報ファイル (*.info)|*.info のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_CollectData {
            get {
                return ResourceManager.GetString("DataFilesFilter_CollectData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVファイル (*.csv)|*.csv のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_CollectDataCSV {
            get {
                return ResourceManager.GetString("DataFilesFilter_CollectDataCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データファイル ({0})|{0} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_ddw {
            get {
                return ResourceManager.GetString("DataFilesFilter_ddw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データファイル ({0};*.dat)|{0};*.dat のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_ddwdat {
            get {
                return ResourceManager.GetString("DataFilesFilter_ddwdat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EEPROMダンプファイル (*.*)|*.* のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_EEPROM {
            get {
                return ResourceManager.GetString("DataFilesFilter_EEPROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVファイル (*.csv)|*.csv のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_EEPROMCSV {
            get {
                return ResourceManager.GetString("DataFilesFilter_EEPROMCSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ZIPファイル (*.zip)|*.zip のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string DataFilesFilter_Zip {
            get {
                return ResourceManager.GetString("DataFilesFilter_Zip", resourceCulture);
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
        ///   ファイル情報の更新に失敗しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EditRecordDialog_Message {
            get {
                return ResourceManager.GetString("EditRecordDialog_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   記録データの編集 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EditRecordDialogTitle {
            get {
                return ResourceManager.GetString("EditRecordDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   異常回数 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tab_ErrorCount {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tab_ErrorCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最新通知履歴 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tab_LatestNoticeHistory {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tab_LatestNoticeHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   運転履歴情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tab_OperationHistoryInformation {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tab_OperationHistoryInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   室外機異常履歴 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tab_OutdoorErrorHistory {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tab_OutdoorErrorHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   システム情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tab_SystemInformation {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tab_SystemInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   通信速度優先モードでデータを取得します。取得中は運転データを更新しません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tool_InformationHighSpeed {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tool_InformationHighSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   標準モードでデータを取得します。取得には時間がかかる場合があります。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialog_Tool_InformationStandard {
            get {
                return ResourceManager.GetString("EepromInformationDialog_Tool_InformationStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EEPROM情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromInformationDialogTitle {
            get {
                return ResourceManager.GetString("EepromInformationDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   EEPROM のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromProgressDialog_EEPROM {
            get {
                return ResourceManager.GetString("EepromProgressDialog_EEPROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   製品情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromProgressDialog_Product {
            get {
                return ResourceManager.GetString("EepromProgressDialog_Product", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}を受信中です... ({1}/{2}) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromProgressDialog_ReceivingMessage {
            get {
                return ResourceManager.GetString("EepromProgressDialog_ReceivingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}の取得を開始しています... のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromProgressDialog_RunningMessage {
            get {
                return ResourceManager.GetString("EepromProgressDialog_RunningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   タイムアウトしました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromProgressDialog_TimeoutMessage {
            get {
                return ResourceManager.GetString("EepromProgressDialog_TimeoutMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}取得 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string EepromProgressDialogTitle {
            get {
                return ResourceManager.GetString("EepromProgressDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   バージョン {0} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string FormatVersion {
            get {
                return ResourceManager.GetString("FormatVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   能力(HP) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphIndoorItemDialog_HP {
            get {
                return ResourceManager.GetString("GraphIndoorItemDialog_HP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   能力(kBtu) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphIndoorItemDialog_kBtu {
            get {
                return ResourceManager.GetString("GraphIndoorItemDialog_kBtu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   能力(Ton) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphIndoorItemDialog_Ton {
            get {
                return ResourceManager.GetString("GraphIndoorItemDialog_Ton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   室内機グラフ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphIndoorItemDialogTitle {
            get {
                return ResourceManager.GetString("GraphIndoorItemDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グラフ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphLegend_GraphNo {
            get {
                return ResourceManager.GetString("GraphLegend_GraphNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォロワー のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphOutdoorItemDialog_Follower {
            get {
                return ResourceManager.GetString("GraphOutdoorItemDialog_Follower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘッダー のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphOutdoorItemDialog_Header {
            get {
                return ResourceManager.GetString("GraphOutdoorItemDialog_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   室外機グラフ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphOutdoorItemDialogTitle {
            get {
                return ResourceManager.GetString("GraphOutdoorItemDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横軸の分割数は1～10で指定してください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Error_Haxis {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Error_Haxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横軸の最小値は最大値より小さくしてください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Error_HMinMax {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Error_HMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   開始レコードNo.は終了レコードNo.より小さくしてください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Error_RecordNo {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Error_RecordNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦軸の分割数は1～8で指定してください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Error_Vaxis {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Error_Vaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦軸の最小値は最大値より小さくしてください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Error_VMinMax {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Error_VMinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   分 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Horizontall_Minute {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Horizontall_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   秒 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphSettingDialog_Horizontall_Second {
            get {
                return ResourceManager.GetString("GraphSettingDialog_Horizontall_Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最大値 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphValueSearchDialog_Maximum {
            get {
                return ResourceManager.GetString("GraphValueSearchDialog_Maximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最小値 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string GraphValueSearchDialog_Minimum {
            get {
                return ResourceManager.GetString("GraphValueSearchDialog_Minimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   履歴 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string HistoryWindowTitle {
            get {
                return ResourceManager.GetString("HistoryWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   能力(HP) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string IndoorDataListWindow_HP {
            get {
                return ResourceManager.GetString("IndoorDataListWindow_HP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   能力(kBtu) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string IndoorDataListWindow_kBtu {
            get {
                return ResourceManager.GetString("IndoorDataListWindow_kBtu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   能力(Ton) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string IndoorDataListWindow_Ton {
            get {
                return ResourceManager.GetString("IndoorDataListWindow_Ton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string InformationMessage {
            get {
                return ResourceManager.GetString("InformationMessage", resourceCulture);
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
        ///   {0} を閉じます。よろしいですか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindow_ConfirmLoad {
            get {
                return ResourceManager.GetString("MasterWindow_ConfirmLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} への記録を停止します。よろしいですか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindow_ConfirmSave {
            get {
                return ResourceManager.GetString("MasterWindow_ConfirmSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   言語の変更はアプリケーションの再起動後に反映されます。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindow_LanguageMessage {
            get {
                return ResourceManager.GetString("MasterWindow_LanguageMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   kg/cm2G のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_At {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_At", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ℃ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Celsius {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Celsius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ℉ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Fahrenhait {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Fahrenhait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HP のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_HP {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_HP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   kBtu のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_KBtu {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_KBtu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   kg のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Kg {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Kg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   lbs のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Lbs {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Lbs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MPa のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_MPa {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_MPa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オフライン のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_OffLine {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_OffLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オンライン のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_OnLine {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_OnLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Psi のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Psi {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Psi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   参照中: {0} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Referings {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Referings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存中: {0} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Saving {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ton のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MasterWindowMenu_Message_Ton {
            get {
                return ResourceManager.GetString("MasterWindowMenu_Message_Ton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライセンス認証済み のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MenuWindow_Licensed {
            get {
                return ResourceManager.GetString("MenuWindow_Licensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   この地域では利用が承認されていません のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MenuWindow_NotApprovedAppRegion {
            get {
                return ResourceManager.GetString("MenuWindow_NotApprovedAppRegion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライセンス未認証 (残り {0} 日) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string MenuWindow_NotLicensed {
            get {
                return ResourceManager.GetString("MenuWindow_NotLicensed", resourceCulture);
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
        ///   記録データを開く のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string OpenRecordDialogTitle {
            get {
                return ResourceManager.GetString("OpenRecordDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   印刷 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string PrintingImageDialogTitle {
            get {
                return ResourceManager.GetString("PrintingImageDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   製品情報を取得します。よろしいですか？ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProductInformationDialog_ConfirmMessage {
            get {
                return ResourceManager.GetString("ProductInformationDialog_ConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   製品情報 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProductInformationDialogTitle {
            get {
                return ResourceManager.GetString("ProductInformationDialogTitle", resourceCulture);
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
        ///   記録データがありません。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string RecordDataDialog_NotStoredMessage {
            get {
                return ResourceManager.GetString("RecordDataDialog_NotStoredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの読み込みに失敗しました。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string RecordDataDialog_ReadingFailedMessage {
            get {
                return ResourceManager.GetString("RecordDataDialog_ReadingFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルを選択してください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string RecordDataDialog_StatusBar {
            get {
                return ResourceManager.GetString("RecordDataDialog_StatusBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存するファイルを指定してください。 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveRecordDialog_StatusBar {
            get {
                return ResourceManager.GetString("SaveRecordDialog_StatusBar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   記録データの保存 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SaveRecordDialogTitle {
            get {
                return ResourceManager.GetString("SaveRecordDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ServiceToolUart のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SoftwareTitle {
            get {
                return ResourceManager.GetString("SoftwareTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   合計能力(HP) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SystemDiagramOverviewTitleTotalHP {
            get {
                return ResourceManager.GetString("SystemDiagramOverviewTitleTotalHP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   合計能力(kBtu) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SystemDiagramOverviewTitleTotalkBtu {
            get {
                return ResourceManager.GetString("SystemDiagramOverviewTitleTotalkBtu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   合計能力(Ton) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SystemDiagramOverviewTitleTotalTon {
            get {
                return ResourceManager.GetString("SystemDiagramOverviewTitleTotalTon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アドレス: {0}
        ///機種: {1}
        ///製造番号: {2}
        ///チェックコード: {3}
        ///通知コード: {4} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SystemOverviewToolTipFormatIndoor {
            get {
                return ResourceManager.GetString("SystemOverviewToolTipFormatIndoor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   室外機 {0}
        ///機種: {1}
        ///製造番号: {2}
        ///チェックコード: {3}
        ///通知コード: {4} のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string SystemOverviewToolTipFormatOutdoor {
            get {
                return ResourceManager.GetString("SystemOverviewToolTipFormatOutdoor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   受信 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabCommunicationHistoryDialog_Receive {
            get {
                return ResourceManager.GetString("TabCommunicationHistoryDialog_Receive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送信 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabCommunicationHistoryDialog_Transmit {
            get {
                return ResourceManager.GetString("TabCommunicationHistoryDialog_Transmit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最新異常履歴(室内機) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabLatestErrorDialog_IndoorErrorHistory {
            get {
                return ResourceManager.GetString("TabLatestErrorDialog_IndoorErrorHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最新異常履歴(室外機) のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabLatestErrorDialog_OutdoorErrorHistory {
            get {
                return ResourceManager.GetString("TabLatestErrorDialog_OutdoorErrorHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   1回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_1timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_1timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   2回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_2timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_2timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   3回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_3timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_3timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   4回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_4timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_4timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   5回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_5timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_5timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   6回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_6timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_6timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   7回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_7timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_7timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   8回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_8timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_8timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   9回前 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_9timebefore {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_9timebefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   最新 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TabOutdoorMultiDialog_Latest {
            get {
                return ResourceManager.GetString("TabOutdoorMultiDialog_Latest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   風量 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_AIRSPEED {
            get {
                return ResourceManager.GetString("TestOperationWindow_AIRSPEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   自動 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_AUTO {
            get {
                return ResourceManager.GetString("TestOperationWindow_AUTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   冷房 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_COOL {
            get {
                return ResourceManager.GetString("TestOperationWindow_COOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ドライ のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_DRY {
            get {
                return ResourceManager.GetString("TestOperationWindow_DRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   送風 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_FAN {
            get {
                return ResourceManager.GetString("TestOperationWindow_FAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   暖房 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_HEAT {
            get {
                return ResourceManager.GetString("TestOperationWindow_HEAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   強 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_HIGH {
            get {
                return ResourceManager.GetString("TestOperationWindow_HIGH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   弱 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_LOW {
            get {
                return ResourceManager.GetString("TestOperationWindow_LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_MIDDLE {
            get {
                return ResourceManager.GetString("TestOperationWindow_MIDDLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   モード のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_MODE {
            get {
                return ResourceManager.GetString("TestOperationWindow_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   なし のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_NONE {
            get {
                return ResourceManager.GetString("TestOperationWindow_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   停止 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_OFF {
            get {
                return ResourceManager.GetString("TestOperationWindow_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   運転 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_ON {
            get {
                return ResourceManager.GetString("TestOperationWindow_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   試運転 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TestOperationWindow_TEST {
            get {
                return ResourceManager.GetString("TestOperationWindow_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   .ddw のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string Text_ExtensionDDW {
            get {
                return ResourceManager.GetString("Text_ExtensionDDW", resourceCulture);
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
        ///   フォロワー のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextFollower {
            get {
                return ResourceManager.GetString("TextFollower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘッダー のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextHeader {
            get {
                return ResourceManager.GetString("TextHeader", resourceCulture);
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
        ///   参照 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextReference {
            get {
                return ResourceManager.GetString("TextReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新 のようにローカライズされた文字列を検索します。
        /// </summary>
        internal static string TextRenewal {
            get {
                return ResourceManager.GetString("TextRenewal", resourceCulture);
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
