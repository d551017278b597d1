/*
 * Runs the dialog that gathers data files into an ordered target list and combines them into one
 * file at a chosen path. The constructor passes the application parameter to a DataArchiveModel
 * and takes the model's file lists and up/down flags as its own, so the view binds to the same
 * collections the model edits. The tree, list and button handlers only forward to that model. A
 * combine request first checks the save path and the target list, then asks for confirmation, and
 * only after OK calls Execute. Validation failures and other exceptions are caught and shown as
 * messages instead of reaching the caller.
 */
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Reactive.Bindings;
using ServiceToolUart.Controller;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;


namespace ServiceToolUart.ViewModels
{
    public partial class CombineDialogViewModel : ViewModel, IDataArchiveDialogViewModel
    {
        /// <summary>
        /// Backing field for CompositeFormatFilter, which parses the filter resource on first use
        /// and reuses the parsed format for every later FileFilter read.
        /// </summary>
        private CompositeFormat _compositeFormatFilter;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CombineDialogViewModel(Models.IParameter Parameter)
        {
            // The same parameter object is given to both this view model and the model, so both
            // read one set of settings.
            this.Parameter = Parameter;
            Model.Parameter = Parameter;
            // The collection and flag instances are taken from the model rather than built here,
            // so changes the model makes to them show in the bound view without copying.
            CurrentDirectoryFileList = Model.CurrentDirectoryFileList;
            TargetFileList = Model.TargetFileList;
            CanUpList = Model.CanUpList;
            CanDownList = Model.CanDownList;
            // Sets the initial enabled state of the ▲▼ buttons once the flags are shared, before
            // any user selection.
            UPDownChanged();
        }

        /// <summary>
        /// データアーカイブ作成モデル
        /// </summary>
        public DataArchiveModel Model { get; set; } = new DataArchiveModel(true);
        /// <summary>
        /// 結合ファイル保存先
        /// </summary>
        public ReactiveProperty<string> FilePath { get; set; } = new ReactiveProperty<string>();
        /// <summary>
        /// 選択中のディレクトリのファイルリスト
        /// </summary>
        public ObservableSynchronizedCollection<FileInformation> CurrentDirectoryFileList { get; set; } = new ObservableSynchronizedCollection<FileInformation>();
        /// <summary>
        /// 出力対象ファイルリスト
        /// </summary>
        public ObservableSynchronizedCollection<FileInformation> TargetFileList { get; set; } = new ObservableSynchronizedCollection<FileInformation>();
        /// <summary>
        /// ▲ボタン
        /// </summary>
        public ReactiveProperty<bool> CanUpList { get; set; } = new ReactiveProperty<bool>();
        /// <summary>
        /// ▼ボタン
        /// </summary>
        public ReactiveProperty<bool> CanDownList { get; set; } = new ReactiveProperty<bool>();
        /// <summary>
        /// 画像も含めるチェック
        /// </summary>
        public ReactiveProperty<bool> IsCompressChecked { get; set; } = new ReactiveProperty<bool>();
        /// <summary>
        /// 圧縮ダイアログかどうかの判定
        /// </summary>
        public bool IsCompressDialog => false;
        /// <summary>
        /// ダイアログタイトル
        /// </summary>
        public string Title => Resources.CombineDialogTitle;
        /// <summary>
        /// グループボックスラベル
        /// </summary>
        public string FileGroupBox => Resources.CombineDialog_FileGroupBox;
        /// <summary>
        /// 結合対象ファイルのフィルタ文字列
        /// </summary>
        public string FileFilter => string.Format(null, CompositeFormatFilter, Parameter.GetReferableFilterExtensions());

        /// <summary>
        /// アプリケーションの基本パラメータ
        /// </summary>
        public Models.IParameter Parameter { get; set; }

        /// <summary>
        /// ツリービュー表示の情報
        /// </summary>
        public System.Collections.Generic.IEnumerable<TreeNode> TreeSource =>
            System.IO.DriveInfo.GetDrives()
                .Where(x => x.IsReady)
                .Select(x => new TreeNode(x.Name));

        #region メッセージ

        /// <summary>
        /// ファイルおよびフォルダ選択が未設定
        /// </summary>
        public static string NotSpecifiedMessage => Resources.CombineDialog_NotSpecifiedMessage;
        /// <summary>
        /// ファイルおよびフォルダが未選択
        /// </summary>
        public static string NotSelectedMessage => Resources.CombineDialog_NotSelectedMessage;
        /// <summary>
        /// 結合処理開始確認メッセージ
        /// </summary>
        public static string ConfirmMessage => Resources.CombineDialog_ConfirmMessage;
        /// <summary>
        /// 結合処理完了メッセージ
        /// </summary>
        public static string CompletedMessage => Resources.CombineDialog_CompletedMessage;
        /// <summary>
        /// 結合処理異常終了メッセージ
        /// </summary>
        public static string CombineErrorMessage => Resources.CombineDialog_CombineErrorMessage;

        #endregion

        /// <summary>
        /// 選択ディレクトリ
        /// </summary>
        private string SelectedDirectory { get; set; }
        /// <summary>
        /// 作成するファイルタイプ
        /// </summary>
        private FileType CombineFileType => FileType.DD5;
        /// <summary>
        /// 作成するファイルバージョン
        /// </summary>
        private int CombineFileVersion => 0;
        /// <summary>
        /// 結合対象ファイルのフィルタ文字列
        /// </summary>
        private CompositeFormat CompositeFormatFilter => _compositeFormatFilter ?? (_compositeFormatFilter = CompositeFormat.Parse(Resources.DataFilesFilter_ddw));

        /// <summary>
        /// 結合ファイルパスの参照完了メッセージを受信したときに結合ファイルパスを設定します
        /// </summary>
        /// <param name="message"></param>
        public void UpdateFilePath(SavingFileSelectionMessage message)
        {
            // A null message or a null response leaves the current save path unchanged.
            if (message?.Response == null)
                return;

            // Only the first returned path is used; an empty response sets null, which Check later
            // rejects as unspecified.
            FilePath.Value = message.Response.FirstOrDefault();
        }
        /// <summary>
        /// ツリービューの選択中フォルダのファイルリストの作成
        /// </summary>
        /// <param name="selectedNode"></param>
        public void SetFileList(TreeNode selectedNode)
        {
            // The model rebuilds CurrentDirectoryFileList from the selected node, and the view
            // sees it through the shared collection.
            Model.SetFileList(selectedNode);
        }
        /// <summary>
        /// ファイル追加
        /// </summary>
        /// <param name="selectedItems"></param>
        public void AppendFile(IList selectedItems)
        {
            // The model adds the selected items to TargetFileList, which is the list Check counts
            // before combining.
            Model.AppendFile(selectedItems);
        }
        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="selectedItems"></param>
        public void RemoveFile(IList selectedItems)
        {
            // Removes the selected items from the shared target list through the model.
            Model.RemoveFile(selectedItems);
        }
        /// <summary>
        /// ▲ボタン
        /// </summary>
        /// <param name="selectedIndex"></param>
        public void UpListItem(int selectedIndex)
        {
            // Moves the item at the given index up in the target list, and with it the order used
            // for the combine.
            Model.UpListItem(selectedIndex);
        }
        /// <summary>
        /// ▼ボタン
        /// </summary>
        /// <param name="selectedIndex"></param>
        public void DownListItem(int selectedIndex)
        {
            // Moves the item at the given index down in the target list through the model.
            Model.DownListItem(selectedIndex);
        }
        /// <summary>
        /// ▲▼ボタンの有効状態
        /// </summary>
        public void UPDownChanged()
        {
            // Recomputes CanUpList and CanDownList in the model without a selection.
            Model.UPDownChanged();
        }
        /// <summary>
        /// ▲▼ボタンの有効状態
        /// </summary>
        /// <param name="selectedItems"></param>
        public void UPDownChanged(IList selectedItems)
        {
            // Recomputes CanUpList and CanDownList in the model from the current selection.
            Model.UPDownChanged(selectedItems);
        }
        /// <summary>
        /// 結合実行
        /// </summary>
        public void ToolStripClick()
        {
            // Errors are shown as messages inside CombineExecute and are not passed to the caller.
            CombineExecute();
        }

        /// <summary>
        /// 結合実行
        /// </summary>
        private void CombineExecute()
        {
            // Validation, confirmation and execution share one try, so a failure in any of them
            // ends the request with a message.
            try
            {
                // Check throws ApplicationException when the path or the list is missing, which
                // skips the confirmation entirely.
                Check();
                var confirm = new ConfirmationMessage(
                    ConfirmMessage,
                    Title,
                    System.Windows.MessageBoxImage.Question,
                    System.Windows.MessageBoxButton.OKCancel,
                    "ConfirmMessage");
                Messenger.Raise(confirm);
                // The response is a nullable bool; GetValueOrDefault treats a dialog closed
                // without an answer the same as Cancel, so Execute runs only after OK.
                if (confirm.Response.GetValueOrDefault())
                {
                    Execute();
                }
            }
            catch (ApplicationException ex)
            {
                // ApplicationException carries the validation text from Check, so it is shown
                // through the application-message path rather than the general one.
                this.RaiseApplicationExceptionMessage(ex, "InformationMessage", true);
            }
            catch (Exception ex)
            {
                // Any other failure during confirmation or execution is reported here instead of
                // propagating to the view.
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }
        /// <summary>
        /// ビルド前のチェック
        /// </summary>
        private void Check()
        {
            // An empty or null save path is rejected first, so an empty path is reported even when
            // the target list is also empty.
            if (string.IsNullOrEmpty(FilePath.Value))
            {
                // Focus is moved to the path text box before the throw, so the user lands on the
                // field named in the message.
                Messenger.Raise(new InteractionMessage("FocusToTextBox"));
                throw new ApplicationException(NotSpecifiedMessage);
            }
            // With a path set but no target files, the combine is refused with the not-selected
            // message.
            if (TargetFileList.Count == 0)
            {
                throw new ApplicationException(NotSelectedMessage);
            }
        }
        /// <summary>
        /// 結合状態監視
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProcessStateChanged(object sender, ProcessStateChangedEventArgs e)
        {
            try
            {
                // Error traces the exception and shows the failure message, Completed shows the
                // completion message, and Start and any other state show nothing.
                switch (e.State)
                {
                    // 異常終了時
                    case ProcessState.Error:
                        Common.Tracer.TraceWrite(e.Exception);
                        Messenger.Raise(new InformationMessage(CombineErrorMessage, Title, "InformationMessage"));
                        break;
                    // 完了時
                    case ProcessState.Completed:
                        Messenger.Raise(new InformationMessage(CompletedMessage, Title, "InformationMessage"));
                        break;
                    // 解析開始
                    case ProcessState.Start:
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception while tracing or showing a message is reported here instead of
                // being thrown back to whatever raised the state change.
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }
    }
}
