/*
 * Declares the contract for a view model of a dialog that works in either a compress or an expand
 * mode, chosen by IsCompressDialog. The mode also decides the title, the group box header and the
 * file filter. A selected tree node is passed to SetFileList for the left list. Selected items are
 * passed to AppendFile and RemoveFile, and the UPDownChanged overloads refresh the two up/down
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using Reactive.Bindings;
using ServiceToolUart.Models;
using Livet;
using Livet.Messaging.IO;

namespace ServiceToolUart.ViewModels
{
    public interface IDataArchiveDialogViewModel
    {
        /// <summary>
        /// Parameter and Model are both settable, so an implementation can be given its settings
        /// and archive model after it is constructed.
        /// </summary>
        IParameter Parameter { get; set; }

        DataArchiveModel Model { get; set; }

        /// <summary>
        /// 圧縮ダイアログならTrue
        /// </summary>
        bool IsCompressDialog { get; }

        /// <summary>
        /// ダイアログのタイトル
        /// </summary>
        string Title { get; }

        /// <summary>
        /// GroupBox1のHeader
        /// </summary>
        string FileGroupBox { get; }

        /// <summary>
        /// 展開ダイアログのフィルターテキスト
        /// 圧縮ダイアログは空文字を返す
        /// </summary>
        string FileFilter { get; }

        /// <summary>
        /// ファイルネーム
        /// </summary>
        ReactiveProperty<string> FilePath { get; set; }

        /// <summary>
        /// ツリー
        /// </summary>
        IEnumerable<TreeNode> TreeSource { get; }

        /// <summary>
        /// リスト＿左側
        /// </summary>
        ObservableSynchronizedCollection<FileInformation> CurrentDirectoryFileList { get; set; }

        /// <summary>
        /// リスト＿右側
        /// </summary>
        ObservableSynchronizedCollection<FileInformation> TargetFileList { get; set; }

        /// <summary>
        /// ▲を押下可能かどうか
        /// </summary>
        ReactiveProperty<bool> CanUpList { get; set; }

        /// <summary>
        /// ▼を押下可能かどうか
        /// </summary>
        ReactiveProperty<bool> CanDownList { get; set; }

        /// <summary>
        /// 圧縮するかどうか
        /// 圧縮ダイアログの場合のみ使用可能
        /// </summary>
        ReactiveProperty<bool> IsCompressChecked { get; set; }

        /// <summary>
        /// Receives the Livet save-file selection message so the chosen path can be written into
        /// FilePath.
        /// </summary>
        void UpdateFilePath(SavingFileSelectionMessage message);
        void SetFileList(TreeNode selectedNode);
        void AppendFile(IList selectedItems);
        void RemoveFile(IList selectedItems);
        /// <summary>
        /// One overload takes no arguments and one takes the current selection, so the up/down
        /// flags can be recomputed with or without a selection.
        /// </summary>
        void UPDownChanged();
        void UPDownChanged(IList selectedItems);
    }
}
