using Livet.Messaging;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using System;
using System.Linq;

namespace ServiceToolUart.ViewModels
{
    public partial class CombineDialogViewModel
    {
        /// <summary>
        /// 結合処理
        /// The files are combined in the order of the target list, each with the time range the
        /// model read for it (to the millisecond); the progress window starts the run.
        /// </summary>
        private void Execute()
        {
            var process = new CombineController
            {
                FileType = CombineFileType,
                FileVersion = CombineFileVersion,
                SystemType = SystemType.Multi,
                Format = Parameter.SerialSetting.Value.CommunicationFormat,
                Destination = FilePath.Value
            };
            process.Sources.AddRange(TargetFileList.Select(x =>
            {
                DateTime startDate = DateTime.MinValue, finalDate = DateTime.MaxValue;
                Model.GetRange(x.FilePath, ref startDate, ref finalDate);
                return new CombineEntity { FilePath = x.FilePath, StartDate = startDate, FinalDate = finalDate };
            }));

            ProgressWindowViewModel progress = new ProgressWindowViewModel(process.BeginExecute);

            process.ProcessStateChanged += ProcessStateChanged;
            process.ProcessStateChanged += progress.ProcessStateChanged;
            process.ProgressChanged += progress.ProgressChanged;

            Messenger.Raise(new TransitionMessage(progress, "ShowProgress"));

            process.ProcessStateChanged -= ProcessStateChanged;
            process.ProcessStateChanged -= progress.ProcessStateChanged;
            process.ProgressChanged -= progress.ProgressChanged;
        }
    }
}
