/*
 * Drives the progress window for CSV output. An action passed to the constructor is invoked from
 * Initialize. Progress callbacks set the current file name and the two progress bars. On Error or
 * Completed, the window shows a message and closes on the UI thread.
 */
using Livet;
using Livet.Messaging;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;
using System;
using System.Windows;


namespace ServiceToolUart.ViewModels
{
    public class CsvProgressWindowViewModel : ViewModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CsvProgressWindowViewModel()
        {

        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="execute"></param>
        public CsvProgressWindowViewModel(Action execute) : this()
        {
            // Only this constructor sets Execute; with the parameterless one, Initialize does
            // nothing.
            Execute = execute;
        }

        #region プロパティ

        /// <summary>
        /// 実行箇所
        /// </summary>
        public Action Execute { get; }
        /// <summary>
        /// ファイル名の進捗状況を監視するプロパティ
        /// </summary>
        public ReactivePropertySlim<double> OutputDataProgressValue { get; set; } = new ReactivePropertySlim<double>();
        /// <summary>
        /// フォルダ名の進捗状況を監視するプロパティ
        /// </summary>
        public ReactivePropertySlim<double> OutputFileProgressValue { get; set; } = new ReactivePropertySlim<double>();
        /// <summary>
        /// ファイル名を監視するプロパティ
        /// </summary>
        public ReactivePropertySlim<string> DestinationFile { get; set; } = new ReactivePropertySlim<string>();

        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Runs the supplied action on the calling thread, so a long-running action delays
            // Initialize's return.
            Execute?.Invoke();
        }

        #region フィードバック操作

        /// <summary>
        /// Running shows the destination's file name without its folder. Error shows the exception
        /// and Completed shows the completion message; both then close the window on the UI thread.
        /// Any other state does nothing.
        /// </summary>
        public void ConvertStateChanged(ProcessState state, string destination, Exception e)
        {
            switch (state)
            {
                // 出力開始
                case ProcessState.Running:
                    DestinationFile.Value = System.IO.Path.GetFileName(destination);
                    break;
                // エラー
                case ProcessState.Error:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.RaiseExceptionMessage(e, "InformationMessage", true);
                        Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                    });
                    break;
                // 出力完了
                case ProcessState.Completed:
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.RaiseInformationMessage(Resources.CsvProgressWinsdow_CompletedMessage, "InformationMessage");
                        Messenger.Raise(new WindowActionMessage(WindowAction.Close, "WindowMessageAction"));
                    });
                    break;
            }
        }
        public void DataProgressChanged(int percentage, string message)
        {
            // Converts a 0–100 percentage to the 0.0–1.0 range, so 50 becomes 0.5; the message is
            // not used.
            OutputDataProgressValue.Value = percentage / 100.0;
        }
        public void FileProgressChanged(int percentage, string message)
        {
            // Uses the same scaling as the data progress, so 25 becomes 0.25; the message is not
            // used.
            OutputFileProgressValue.Value = percentage / 100.0;
        }

        #endregion
    }
}
