/*
 * Collects an output folder, then converts the current recording into one CSV file per output
 * group and number, with a separate progress window. OK asks for confirmation and then runs
 * ShowProgress on a background task. ShowProgress calls Build, which loads the recording once,
 * reads the indication and output group settings, and creates one configured OutputController per
 * group that has indications. All of these controllers go into a composite controller. Build
 * reports Start, Completed or Error through OnBuildStateChanged, which drives IsBusy. If Build
 * succeeds, the controller's events are forwarded to a CsvProgressWindowViewModel, and the
 * progress window is opened on the UI thread while this dialog closes.
 */
using FastEnumUtility;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.File;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using ServiceToolUart.Properties;
using ServiceToolUart.Ranges;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Unity;

namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// Parameter is set through Unity property injection, not by the constructor, so every method
    /// that reads it needs the view model to be resolved through the container first.
    /// </summary>
    public class CsvOutputDialogViewModel : ViewModel
    {
        /// <summary>
        /// The value is 3000 × 30 = 90,000. It is given to the single SplitOutputRangeFactory that
        /// every controller in a build shares.
        /// </summary>
        private const int SplitCount = 3000 * 30;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CsvOutputDialogViewModel()
        {

        }

        #region プロパティ

        /// <summary>
        /// アプリケーションの基本パラメータ
        /// </summary>
        [Dependency]
        public IParameter Parameter { get; set; }

        /// <summary>
        /// フォルダ
        /// </summary>
        public ReactiveProperty<string> FolderPath { get; private set; } = new ReactiveProperty<string>();

        /// <summary>
        /// OKボタンの有効状態
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> CanWrite => FolderPath.Select(Directory.Exists).ToReadOnlyReactivePropertySlim();

        /// <summary>
        /// ビジー状態通知プロパティ
        /// </summary>
        public ReactiveProperty<bool> IsBusy { get; private set; } = new ReactiveProperty<bool>();

        #endregion

        /// <summary>
        /// フォルダ選択結果の反映
        /// </summary>
        /// <param name="message"></param>
        public void UpdateFolderPath(FolderSelectionMessage message)
        {
            // A null message or a null response, as when the folder dialog is cancelled, leaves
            // FolderPath unchanged.
            if (message?.Response == null)
            {
                return;
            }
            // Takes the first selected folder; CanWrite then enables OK only while that path
            // exists as a directory.
            FolderPath.Value = message.Response[0];
        }

        /// <summary>
        /// ダイアログOKボタン操作
        /// </summary>
        public void OKActionDialog()
        {
            // ConfirmExecute returns true to mean "stop", so output runs only when it returns
            // false.
            if(ConfirmExecute())
            {
                return;
            }
            Output();
        }
        /// <summary>
        /// CSV出力
        /// </summary>
        public void Output()
        {
            // The build and the window transition run on a thread-pool task, and this method
            // returns without waiting for them.
            Task.Run(ShowProgress);
        }

        /// <summary>
        /// 確認ダイアログ
        /// </summary>
        /// <returns>確認結果</returns>
        public bool ConfirmExecute()
        {
            // The confirmation uses the product name as its caption and offers OK and Cancel.
            var confirm = new ConfirmationMessage(
                Resources.CsvOutputDialog_Confirm,
                AppUtils.GetProductName(),
                System.Windows.MessageBoxImage.Information,
                System.Windows.MessageBoxButton.OKCancel,
                "ConfirmationMessage");
            Messenger.Raise(confirm);
            // No answer, as when the box is closed, counts as a cancel and returns true.
            if (!confirm.Response.HasValue)
            {
                return true;
            }
            // Inverts the answer: OK (true) returns false so the output proceeds, and Cancel
            // (false) returns true.
            return !confirm.Response.Value;
        }
        /// <summary>
        /// CSV出力作成状態を監視(出力実行ビューとのやり取り)
        /// </summary>
        /// <param name="state"></param>
        public void OnBuildStateChanged(ProcessState state)
        {
            // Only Start, Completed and Error change IsBusy; any other state leaves it as it is.
            switch (state)
            {
                case ProcessState.Start:    // 処理中
                    IsBusy.Value = true;
                    break;
                case ProcessState.Completed:    // 完了とき
                case ProcessState.Error:    // 解析エラーのとき
                    IsBusy.Value = false;
                    break;
            }
        }
        /// <summary>
        /// CSV出力ビルター
        /// </summary>
        /// <returns></returns>
        private AbstractOutputController Build()
        {
            // Any exception during the build reports Error and returns null instead of throwing,
            // and ShowProgress treats that null as a reason to stop.
            try
            {
                OnBuildStateChanged(ProcessState.Start);
                // Collects one child controller per group number that has indications.
                var result = new OutputCompositeController();

                // One UnitStatusEntity is shared by every analyzer and every status action in this
                // build.
                var unitStatus = new UnitStatusEntity();
                var sourceIndication = GetSourceIndication();
                var sourceOutputGroup = GetSourceOutputGroup();
                var indicationFilterEngine = new IndicationFilterEngine();
                var factory = new SplitOutputRangeFactory(SplitCount);
                // The recording is loaded once here, and every child controller gets its own list
                // copied from its ViewBuffer.
                var recorder = CreateRecordController();

                foreach (var param in CreateGroupParameter(recorder))
                {
                    foreach (var no in param.NoList)
                    {
                        // First throws if no source group matches param.Type, which leads to the
                        // Error path; Generate then builds the group for this number.
                        var group = sourceOutputGroup.First(g => g.Type == param.Type).Generate(no);
                        // Only Outdoor groups look up an identification number, at the zero-based
                        // index no − 1 (number 1 reads index 0); every other group type filters
                        // with id 0.
                        var id = group.Type == OutputGroupType.Outdoor ? Convert.ToInt32(Parameter.UnitStatus.GetOutdoorValue(no - 1, "IdentificationNo")) : 0;
                        // Matching indications are sorted by ColumnIndex.
                        var indications = IndicationFilterEngine.Filter(sourceIndication, group.FilterSettings, id).OrderBy(x => x.ColumnIndex).ToList();

                        // A group number with no matching indications gets no controller.
                        if (indications.IsEmpty())
                        {
                            continue;
                        }

                        // The first indication whose name is the HP keyword is renamed to the
                        // configured capacity unit text; any later matches keep their name.
                        if (indications.Any(x => x.Name.IsKeyword("HP")))
                        {
                            indications.First(x => x.Name.IsKeyword("HP")).Name = Parameter.CapacityUnit.FastToString();
                        }

                        // Each controller gets a new analyzer and destination, while the status
                        // entity, the range factory and the status action's indication set are
                        // shared across controllers.
                        var controller = new OutputController
                        {
                            Analyzer = CreateAnalyzer(unitStatus),
                            SourceSetting = CreateConvertSourceInfo(),
                            DestinationSetting = CreateConvertDestinationInfo(group),
                            IndicationCollection = indications,
                            SetStatusAction = CreateSetStatusAction(unitStatus, sourceIndication),
                            OutputRangeFactory = factory,
                            MinimumIntervalSeconds = 0
                        };

                        // ToList takes a snapshot of the loaded buffer as this controller's source
                        // frames.
                        controller.SourceFrames.Add(recorder.ViewBuffer.ToList());
                        result.Children.Add(controller);
                    }
                }

                // Completed is reported once all controllers are built, before any conversion
                // starts, so IsBusy clears at that point.
                OnBuildStateChanged(ProcessState.Completed);

                return result;
            }
            catch
            {
                // Clears IsBusy; the caller receives null.
                OnBuildStateChanged(ProcessState.Error);
                return null;
            }
        }

        /// <summary>
        /// レコードコントローラー作成
        /// </summary>
        /// <returns></returns>
        private RecordController CreateRecordController()
        {
            // The recorder type is chosen by the serial communication format, and the record and
            // serial settings are assigned before Load reads the data.
            var recorder = RecordControllerFactory.Create(Parameter.SerialSetting.Value.CommunicationFormat);
            recorder.RecordEntity = Parameter.RecordSetting.Value;
            recorder.SerialSetting = Parameter.SerialSetting.Value;
            recorder.BufferPool = new BufferPool();
            // Set to true before Load, and applies to every recording loaded here.
            recorder.IsCompactable = true;  // 現在データファイルを再生する場合は、すべてコンパクトデータ

            recorder.Load();
            return recorder;
        }

        /// <summary>
        /// グループパラメーター作成
        /// </summary>
        /// <param name="recorder"></param>
        /// <returns></returns>
        private IEnumerable<GroupParameter> CreateGroupParameter(RecordController recorder)
        {
            // Yields the type and number list that drives the nested loops in Build.
            return Models.GroupParameter.Create(Parameter, recorder);
        }
        /// <summary>
        /// 入力情報の作成
        /// </summary>
        /// <returns></returns>
        private ConvertEntity CreateConvertSourceInfo()
        {
            // The source is the recording file named in the record settings, using its own type
            // and version.
            return new ConvertEntity
            {
                CommunicationFormat = Parameter.SerialSetting.Value.CommunicationFormat,
                FileType = Parameter.RecordSetting.Value.FileType,
                FileVersion = Parameter.RecordSetting.Value.FileVersion,
                FilePathCollection = { Parameter.RecordSetting.Value.FileName }
            };
        }
        /// <summary>
        /// 出力情報の作成
        /// </summary>
        /// <returns></returns>
        private ConvertEntity CreateConvertDestinationInfo(OutputGroup group)
        {
            // CSV出力先ファイル作成
            var fileName = Path.Combine(FolderPath.Value, Path.GetFileName(Parameter.RecordSetting.Value.FileName));
            // The recording's file name is placed in the chosen folder and handed to
            // CreateFileName with the group suffix and ".csv", so each group gets its own output
            // file.
            return CreateDestinationInfo(FileUtils.CreateFileName(fileName, group.Suffix, ".csv", true));
        }
        /// <summary>
        /// 出力情報の作成
        /// </summary>
        /// <returns></returns>
        private ConvertEntity CreateDestinationInfo(string destinationPath)
        {
            // The destination uses the current communication format with the Csv type and a single
            // path.
            return new ConvertEntity
            {
                CommunicationFormat = Parameter.SerialSetting.Value.CommunicationFormat,
                FileType = FileType.Csv,
                FilePathCollection = { destinationPath }
            };
        }
        /// <summary>
        /// アナライザー作成
        /// </summary>
        /// <returns></returns>
        private IProtocolAnalyzer CreateAnalyzer(UnitStatusEntity unitStatus)
        {
            // Each call creates a new analyzer with the configured pressure, temperature and
            // capacity units, and a drawing buffer for the recording's file type and format.
            var analyzer = new EnhancedProtocolAnalyzer(Parameter.SystemUnit, unitStatus)
            {
                PressureUnit = Parameter.PressureUnit,
                TemperatureUnit = Parameter.TemperatureUnit,
                CapacityUnit = Parameter.CapacityUnit,
                DrawingBuffer = new DrawingBuffer(Parameter.RecordSetting.Value.FileType, Parameter.SerialSetting.Value.CommunicationFormat)
            };

            var keyValueManager = new KeyValueManager();
            // The key/value dictionary file is the connected equipment's Translate path under the
            // application folder, converted to its localized path, and it is reloaded for every
            // controller.
            var dicFile = LocalizeUtil.ConvertToLocalizePath(Path.Combine(AppUtils.GetAppPath(), Parameter.GetConnectedEquipment().Translate));
            keyValueManager.Load(dicFile);
            analyzer.KeyValueManager = keyValueManager;

            return analyzer;
        }
        /// <summary>
        /// インディゲーションのコレクション
        /// </summary>
        /// <returns></returns>
        private IndicationCollection GetSourceIndication()
        {
            var equipment = Parameter.GetConnectedEquipment();
            // The indication definitions come from the connected equipment's Csv file, converted
            // to the language-specific path.
            var csv = LocalizeUtil.ConvertToLanguagePath(AppUtils.GetAppFilePath(equipment.Csv));
            var indicationManager = new IndicationManager();

            return indicationManager.Read(csv, true);
        }
        /// <summary>
        /// アウトプットグループのコレクション取得
        /// </summary>
        /// <returns></returns>
        private OutputGroupCollection GetSourceOutputGroup()
        {
            var outputSetting = new GenericXmlSerializer<OutputGroupCollection>();

            // Deserializes the OutputGroup setting file, converted to the language-specific path,
            // into the group templates that Build searches by type.
            return outputSetting.ReadObject(LocalizeUtil.ConvertToLanguagePath(AppUtils.GetAppSettingPath("OutputGroup")));
        }

        /// <summary>
        /// ステータス更新アクション
        /// </summary>
        /// <param name="unitStatus"></param>
        /// <param name="sourceIndication"></param>
        /// <returns></returns>
        private Action<IProtocolAnalyzer> CreateSetStatusAction(UnitStatusEntity unitStatus, IndicationCollection sourceIndication)
        {
            // The BaseData unit-status indications are selected once, and the returned closure
            // reuses that same list on every call.
            var indications = sourceIndication.GetIndicationCollection(IndicationGroup.UnitStatus, "BaseData");
            return analyzer => Update(unitStatus, indications, analyzer);
        }
        /// <summary>
        /// ユニットステータスの更新
        /// </summary>
        /// <param name="unitStatus"></param>
        /// <param name="unitStatusIndications"></param>
        /// <param name="analyzer"></param>
        private void Update(UnitStatusEntity unitStatus, IList<IndicationItem> unitStatusIndications, IProtocolAnalyzer analyzer)
        {
            // Routes each item by its Title prefix, ignoring case: outdoor, indoor and refrigerant
            // each have their own setter, and anything else uses SetValue. Order is one-based, so
            // Order 2 writes index 1. Only the first analyzed value is stored.
            for (var i = 0; i < unitStatusIndications.Count; i++)
            {
                var item = unitStatusIndications[i];

                if (item.Title.ToLower().StartsWith("outdoor"))
                {
                    unitStatus.SetOutdoorValue(item.Order - 1, item.Name, analyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
                }
                else if (item.Title.ToLower().StartsWith("indoor"))
                {
                    unitStatus.SetIndoorValue(item.Order - 1, item.Name, analyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
                }
                else if (item.Title.ToLower().StartsWith("refrigerant"))
                {
                    unitStatus.SetRefrigerantValues(item.Name, analyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
                }
                else
                {
                    unitStatus.SetValue(item.Name, analyzer.Analyze(item.Address, item.Type, item.SubParameter)[0]);
                }
            }
        }

        /// <summary>
        /// 出力処理の作成と進捗画面の表示
        /// </summary>
        private void ShowProgress()
        {
            // Runs on the background task started by Output; a null result means Error has already
            // cleared IsBusy, so the method just returns.
            var controller = Build();
            if (controller == null)
            {
                return;
            }

            // BeginExecute becomes the progress view model's Execute, so the conversion starts
            // only when that view model's Initialize runs.
            var progressViewModel = new CsvProgressWindowViewModel(controller.BeginExecute);

            // All three event handlers are attached before the progress window is shown, so
            // progress from the first conversion reaches it.
            controller.ConvertStateChanged += (s, e) => progressViewModel.ConvertStateChanged(e.State, e.Destination, e.Exception);
            controller.DataProgressChanged += (s, e) => progressViewModel.DataProgressChanged(e.Percentage, e.Message);
            controller.ProgressChanged += (s, e) => progressViewModel.FileProgressChanged(e.Percentage, e.Message);

            // The window messages are raised on the UI dispatcher because this method is running
            // on a thread-pool thread.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Messenger.Raise(new TransitionMessage(progressViewModel, "ShowProgress"));
                // The progress window is opened first, and only then is this dialog closed.
                Messenger.Raise(new TransitionMessage("CloseDialog"));
            });
        }
    }
}
