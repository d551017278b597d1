/*
 * Backs a dialog where the user picks files from drive folders, chooses a destination archive path
 * and, optionally, a split size, then runs the compression behind a progress window. File browsing
 * and the list of files to archive live in a shared DataArchiveModel. The constructor exposes that
 * model's collections directly, so the view binds to the same instances the model updates. A run
 * starts at ToolStripClick, which validates input in Check, asks for confirmation, and only then
 * calls Execute to build a CompressController. Execute wires the controller's events to this view
 * model and to a progress view model, raises the transition that shows the progress window, and
 * unhooks the events afterwards.
 */
#nullable enable

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Reactive.Bindings;
using ServiceToolUart.Common;
using ServiceToolUart.Controller;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;

namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// 圧縮ダイアログ のビジネスロジックを定義するViewModelクラスです。
    /// </summary>
    public class CompressDialogViewModel : ViewModel,
        IDataArchiveDialogViewModel
    {
        #region 変数

        /// <summary>
        /// Zipの最大サイズ
        /// </summary>
        private const long ZipMaximumSize = 2147483648;

        #endregion

        #region プロパティ

        /// <summary>
        /// パラメータ
        /// </summary>
        public IParameter Parameter
        {
            get;
            set;
        }

        /// <summary>
        /// ダイアログのタイトル
        /// </summary>
        public string? Title => Resources.CompressDialogTitle;

        /// <summary>
        /// ファイルグループボックスのタイトル
        /// </summary>
        public string? FileGroupBox => Resources.CompressDialog_FileGroupBox;

        /// <summary>
        /// ファイルフィルタ
        /// </summary>
        public string? FileFilter => Resources.DataFilesFilter_Zip;

        /// <summary>
        /// データアーカイブ処理
        /// </summary>
        public DataArchiveModel Model
        {
            // The initializer creates the model before the constructor body runs, so the
            // constructor can hand it the parameter and take its collections.
            get;
            set;
        } = new DataArchiveModel(false);

        /// <summary>
        /// ツリービューソース
        /// </summary>
        public IEnumerable<TreeNode> TreeSource { get { return DriveInfo.GetDrives().Where(x => x.IsReady).Select(x => new TreeNode(x.Name)); } }

        /// <summary>
        /// 圧縮ファイル作成先エクスプローラーテキストボックス
        /// </summary>
        public ReactiveProperty<string>? FilePath { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// カレントディレクトリに存在するファイルリスト
        /// </summary>
        public ObservableSynchronizedCollection<FileInformation>? CurrentDirectoryFileList { get; set; } = new ObservableSynchronizedCollection<FileInformation>();

        /// <summary>
        /// アーカイブファイルリスト
        /// </summary>
        public ObservableSynchronizedCollection<FileInformation>? TargetFileList { get; set; } = new ObservableSynchronizedCollection<FileInformation>();

        /// <summary>
        /// 分割容量選択コンボボックス
        /// </summary>
        public ReactiveProperty<KeyValuePair<SplitSetting, string>>? SelectedSplitSetting { get; set; } = new ReactiveProperty<KeyValuePair<SplitSetting, string>>();

        /// <summary>
        /// 分割文字
        /// </summary>
        public ReactiveProperty<string>? ComboboxText { get; set; } = new ReactiveProperty<string>();

        /// <summary>
        /// UP
        /// </summary>
        public ReactiveProperty<bool>? CanUpList { get; set; } = new ReactiveProperty<bool>(false);

        /// <summary>
        /// DOWN
        /// </summary>
        public ReactiveProperty<bool>? CanDownList { get; set; } = new ReactiveProperty<bool>(false);

        /// <summary>
        /// 圧縮
        /// </summary>
        public ReactiveProperty<bool>? IsCompressChecked { get; set; } = new ReactiveProperty<bool>(false);

        /// <summary>
        /// 未指定メッセージ
        /// </summary>
        public string? NotSpecifiedMessage => Resources.CompressDialog_NotSpecifiedMessage;

        /// <summary>
        /// ファイル未選択メッセージ
        /// </summary>
        public string? NotSelectedMessage => Resources.CompressDialog_NotSelectedMessage;

        /// <summary>
        /// 確認メッセージ
        /// </summary>
        public string? ConfirmMessage => Resources.CompressDialog_ConfirmMessage;

        /// <summary>
        /// 完了メッセージ
        /// </summary>
        public string? CompletedMessage => Resources.CompressDialog_CompletedMessage;

        /// <summary>
        /// 圧縮エラーメッセージ
        /// </summary>
        public string? CompressErrorMessage => Resources.CompressDialog_CompressErrorMessage;

        /// <summary>
        /// 非数値メッセージ
        /// </summary>
        public string? NotNumericValueMessage => Resources.CompressDialog_CompressErrorMessage;

        /// <summary>
        /// ファイルサイズオーバーメッセージ
        /// </summary>
        public string? FileSizeOverMessage => Resources.CompressDialog_FileSizeOverMessage;

        /// <summary>
        /// 圧縮のダイアログ
        /// </summary>
        public bool IsCompressDialog { get; } = true;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CompressDialogViewModel(IParameter Parameter)
        {
            this.Parameter = Parameter;

            // The model receives the same parameter object, so the dialog and the model read the
            // same settings.
            Model.Parameter = Parameter;
            // These assignments replace the collections created by the initializers with the
            // model's own, so items the model adds or removes appear in the bound lists without
            // any copying.
            this.CurrentDirectoryFileList = Model.CurrentDirectoryFileList;
            this.TargetFileList = Model.TargetFileList;
        }

        #endregion

        #region ファイル設定

        /// <summary>
        /// フォルダ参照ダイアログで決定したフルパスにテキストボックスを変更する
        /// </summary>
        public void UpdateFilePath(SavingFileSelectionMessage message)
        {
            // A null message, or a dialog closed without a response, leaves the current path
            // unchanged.
            if (message?.Response == null)
            {
                return;
            }

            // Only the first returned path is used. An empty response yields null, which Check
            // then reports as an unspecified path.
            this.FilePath.Value = message.Response.FirstOrDefault();
        }

        /// <summary>
        /// 選択ノードからカレントディレクトリのファイルリストを作成する
        /// </summary>
        public void SetFileList(TreeNode selectedNode)
        {
            Model.SetFileList(selectedNode);
        }

        #endregion

        #region 操作

        /// <summary>
        /// UP（リスト）
        /// </summary>
        public void AppendFile(IList? selectedItems)
        {
            // The selection is passed on as is, including null, so handling of an empty or null
            // selection is left to the model.
            Model.AppendFile(selectedItems);
        }

        /// <summary>
        /// DOWN（リスト）
        /// </summary>
        public void RemoveFile(IList? selectedItems)
        {
            Model.RemoveFile(selectedItems);
        }

        /// <summary>
        /// UP（走査）
        /// </summary>
        public void UPDownChanged()
        {
            return;
        }

        /// <summary>
        /// UP（走査）
        /// </summary>
        public void UPDownChanged(IList? selectedItems)
        {
            return;
        }

        /// <summary>
        /// Toolstrip(圧縮)
        /// </summary>
        public void ToolStripClick()
        {
            // This is the only entry point for compression in this class; the private method does
            // the validation, confirmation and execution.
            this.CompressExecte();
        }

        /// <summary>
        /// 圧縮
        /// </summary>
        private void CompressExecte()
        {
            try
            {
                // Check throws an ApplicationException for each input problem, so the confirmation
                // is never shown while input is invalid.
                this.Check();

                var confirm = new ConfirmationMessage(this.ConfirmMessage, this.Title, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxButton.OKCancel, "ConfirmMessage");
                Messenger.Raise(confirm);

                // Response is a nullable bool. Only an explicit OK (true) runs the compression;
                // Cancel or a closed dialog leaves it false or null.
                if (confirm.Response == true)
                {
                    this.Execute();
                }
            }
            catch (ApplicationException ex)
            {
                // 概ねユーザ操作に起因する例外
                this.RaiseApplicationExceptionMessage(ex, "InformationMessage", true);
            }
            catch (Exception ex)
            {
                // 予期せぬ例外
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        private void Check()
        {
            // 未設定
            if (string.IsNullOrEmpty(this.FilePath.Value))
            {
                // The focus request is raised before the throw, so the cursor is already in the
                // path box when the error message appears.
                Messenger.Raise(new InteractionMessage("FocusToTextBox"));
                throw new ApplicationException(this.NotSpecifiedMessage);
            }

            // 未選択
            if (this.TargetFileList.Count == 0)
            {
                // An empty archive list is rejected after the path check, so a missing path is
                // always reported first.
                throw new ApplicationException(this.NotSelectedMessage);
            }

            // 圧縮する場合のチェック
            if (IsCompressChecked.Value)
            {
                // 自由入力配列配列にない場合
                if (SelectedSplitSetting.Value.Key == SplitSetting.None
                    || !SelectedSplitSetting.Value.Value.Equals(ComboboxText.Value))
                {
                    // 自由入力値に非数値はNG
                    if (!long.TryParse(ComboboxText.Value, out _))
                    {
                        // A value counts as custom input when no entry is selected (None)
                        // or the text no longer matches the selected entry. Only custom
                        // input is parsed; predefined entries are not checked.
                        throw new ApplicationException(this.NotNumericValueMessage);
                    }

                    // 2GByte以上はNG
                    if (long.Parse(ComboboxText.Value) > CompressDialogViewModel.ZipMaximumSize)
                    {
                        // ZipMaximumSize is 2147483648 bytes (2^31). The test is strictly
                        // greater-than, so exactly 2147483648 passes and 2147483649 is rejected.
                        throw new ApplicationException(this.FileSizeOverMessage);
                    }
                }
            }
        }

        /// <summary>
        /// 実行
        /// </summary>
        private void Execute()
        {
            var compress = IsCompressChecked.Value;
            // The split size stays 0 when the compress box is unchecked, and the controller
            // receives that 0.
            var divide = 0L;

            if(compress)
            {
                // 自由入力は文字列をByteに変換
                if (SelectedSplitSetting.Value.Key == SplitSetting.None
                    || !SelectedSplitSetting.Value.Value.Equals(ComboboxText.Value))
                {
                    // This uses the same custom-input test as Check, so the text Check parsed and
                    // bounded is the text read here. For example, typing "104857600" with nothing
                    // selected gives divide = 104857600.
                    divide = long.Parse(ComboboxText.Value);
                }
                // 定義済みは定義済み配列を使う
                else
                {
                    // When the text still matches the selected entry, its byte size comes from the
                    // SplitSetting key rather than from parsing the displayed text.
                    divide = SelectedSplitSetting.Value.Key.ToByteValue();
                }

            }
            
            using CompressController process = new CompressController(
                FilePath.Value,
                compress,
                divide);

            // データ取得とファイル出力部
            process.SetSourceFile(Model.GetTargetFiles());

            // The progress view model receives BeginExecute as a delegate, so the work is started
            // from the progress window rather than directly here.
            ProgressWindowViewModel progress = new ProgressWindowViewModel(process.BeginExecute);

            // Subscriptions are made before the window is shown, so no state or progress event
            // raised while it runs is missed.
            process.CompressStateChanged += CompressStateChanged;
            process.ProcessStateChanged += progress.ProcessStateChanged;
            process.ProgressChanged += progress.ProgressChanged;

            Messenger.Raise(new TransitionMessage(progress, "ShowProgress"));

            // Once Raise returns, the handlers are removed, and the using declaration then
            // disposes the controller at the end of this method.
            process.CompressStateChanged -= CompressStateChanged;
            process.ProcessStateChanged -= progress.ProcessStateChanged;
            process.ProgressChanged -= progress.ProgressChanged;
        }

        #endregion

        #region コントローライベントハンドラ

        /// <summary>
        /// 状態変更時
        /// </summary>
        private void CompressStateChanged(object sender, CompressStateChangedEventArgs e)
        {
            try
            {
                // Only Error and Completed produce a message here; any other state is ignored, and
                // progress display is left to the progress view model's handlers.
                switch (e.State)
                {
                    case ProcessState.Error:
                        // The exception is written to the trace because the message the user sees
                        // is a fixed resource text that does not include it.
                        Tracer.TraceWrite(e.Exception);
                        Messenger.Raise(new InformationMessage(this.CompressErrorMessage, this.Title, "InformationMessage"));
                        break;
                    case ProcessState.Completed:
                        Messenger.Raise(new InformationMessage(this.CompletedMessage, this.Title, "InformationMessage"));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure while showing a message is reported here instead of propagating back
                // into the controller that raised the event.
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }

        #endregion
    }
}
