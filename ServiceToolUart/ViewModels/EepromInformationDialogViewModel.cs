/*
 * Shows the contents of an EEPROM data file in a set of grid sheets, writes those sheets to a CSV
 * file, and starts a new collection from the connected unit. Initialize must run once Parameter is
 * injected: it builds a private analyzer with its own unit status, two drawing buffers and twelve
 * sheet sources that all share that analyzer. Opening a file, whether from the dialog or after a
 * finished collection, sets FilePath and runs DisplayValue. DisplayValue reads the indication
 * definition, fills both buffers from the file, computes base status values, names sections,
 * builds rows, reorders them by the history pointers, splits rows per unit and localizes names. It
 * then pushes each source into its bound property and raises SetSheetData. Failures in the
 * commands and in DisplayValue are reported to the view through RaiseExceptionMessage and are not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using Reactive.Bindings;
using ServiceToolUart.Common.Models;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Documents;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using ServiceToolUart.Measurement;
using ServiceToolUart.Models;
using Unity;

namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// Parameter is injected by Unity through [Dependency], while Controller and Scrutineer are
    /// plain settable properties that are only passed on to the progress dialog view model.
    /// </summary>
    public class EepromInformationDialogViewModel : ViewModel
    {
        #region "フィールド"
        /// <summary>
        /// Separate from Parameter.Analyzer; every sheet source gets this reference in Initialize,
        /// so a later reassignment would not reach the sources.
        /// </summary>
        private EnhancedProtocolAnalyzer analyzer;
        /// <summary>
        /// Passed to the analyzer's constructor; DisplayValue clears it and SetStatusValue refills
        /// it from the BaseData section before any rows are built.
        /// </summary>
        private UnitStatusEntity unitStatus;
        /// <summary>
        /// Collects the cycle frames from the opened file and is the analyzer's DrawingBuffer
        /// whenever Analyze runs here.
        /// </summary>
        private DrawingBuffer cycleBuffer;
        /// <summary>
        /// Holds the raw dump of the opened file as a single frame; every SetItem call receives it
        /// together with cycleBuffer.
        /// </summary>
        private DrawingBuffer eepromBuffer;
        /// <summary>
        /// Each sheet source is created in Initialize, gets its section in DisplayValue, and is
        /// exposed through its bound property only after its rows are complete.
        /// </summary>
        private EepromDataSource systemInformation;
        private EepromDataSource operationHistory;
        /// <summary>
        /// The four ErrorRoundSource fields never call SetItem; UpdateDataSource gives them rows
        /// filtered from the two ErrorMultiSource fields.
        /// </summary>
        private ErrorRoundSource errorSingle1Viewer;
        private ErrorRoundSource errorSingle2Viewer;
        /// <summary>
        /// Outdoor error history: reordered by the ErrorPointer value in PointerSort, then split
        /// into the two per-unit error viewers.
        /// </summary>
        private ErrorMultiSource outdoorErrorSectionName;
        /// <summary>
        /// Row 0 is localized as a header, row 1 receives the first cell of the row at the error
        /// pointer, and only rows 0 and 1 are kept after UpdateDataSource.
        /// </summary>
        private EepromDataSource outdoorLatestErrorGroupBox;
        private EepromDataSource indoorLatestErrorGroupBox;
        private EepromDataSource errorCount1;
        private EepromDataSource errorCount2;
        private ErrorRoundSource noticeSingle1Viewer;
        private ErrorRoundSource noticeSingle2Viewer;
        /// <summary>
        /// Outdoor notice history: reordered by the NoticePointer value, then split into the two
        /// per-unit notice viewers.
        /// </summary>
        private ErrorMultiSource outdoorNoticeSectionNames;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// パラメータ
        /// </summary>
        [Dependency]
        public IParameter Parameter { get; set; }

        /// <summary>
        /// レコーダ
        /// </summary>
        public RecordController Recorder { get; set; }

        /// <summary>
        /// コントローラ
        /// </summary>
        public UartController Controller { get; set; }

        /// <summary>
        /// 品質検証制御
        /// </summary>
        public AbstractScrutineer Scrutineer { get; set; }

        #region "表示モデル用プロパティ"
        /// <summary>
        /// 出力ボタン用
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> CanOutput => FilePath
            .Select(x => !string.IsNullOrEmpty(x))
            .ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.Default);

        /// <summary>
        /// タイトルバー用
        /// </summary>
        public ReadOnlyReactivePropertySlim<string> Title => FilePath
            .Select(x => string.IsNullOrEmpty(x) ? Properties.Resources.EepromInformationDialogTitle : Path.GetFileName(x) + " - " + Properties.Resources.EepromInformationDialogTitle + " ")
            .ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.Default);

        /// <summary>
        /// 隠しモードタブ可視属性用
        /// </summary>
        public ReadOnlyReactivePropertySlim<Visibility> HiddenModeTabVisibility => Parameter.Permission
            .Select(x => x.HasFlag(Permissions.HiddenMode) ? Visibility.Visible : Visibility.Collapsed)
            .ToReadOnlyReactivePropertySlim(initialValue: Visibility.Collapsed, mode: ReactivePropertyMode.None);
        #endregion

        #region "dxgridコントロールバインド用プロパティ"
        /// <summary>
        /// Maps sheet field names to section keys, which also form the middle of the localization
        /// keys EEPROM_{section}_{cell}. The error, notice and latest-error entries get a New or
        /// Old prefix in DisplayValue; the others are used as they stand.
        /// </summary>
        private readonly Dictionary<string, string> SectionList = new Dictionary<string, string>
        {
            {"systemInformation", "SystemInformation"},

            {"operationHistory", "OperationHistory"},

            {"outdoorErrorSectionName", "OutdoorErrorMulti"},
            {"outdoorLatestErrorGroupBox", "LatestErrorOutdoor"},
            {"indoorLatestErrorGroupBox", "LatestErrorIndoor"},
            {"errorCount1", "ErrorCount1"},
            {"errorCount2", "ErrorCount2"},

            {"outdoorNoticeSectionNames", "OutdoorNoticeMulti"}
        };
        /// <summary>
        /// システム情報
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> SystemInformation { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 運転履歴情報
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> OperationHistory { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// エラー情報一号機
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> ErrorSingle1 { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// エラー情報二号機
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> ErrorSingle2 { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 室外エラー履歴
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> OutdoorErrorMulti { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 室内最新異常
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> IndoorLastestError { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 室外最新異常
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> OutdoorLastestError { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// エラー回数情報一号機
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> ErrorCount1 { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// エラー回数情報二号機
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> ErrorCount2 { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 警報情報一号機
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> NoticeSingle1 { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 警報情報二号機
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> NoticeSingle2 { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// 室外警報情報
        /// </summary>
        public ReactivePropertySlim<EepromDataSource> OutdoorLatestNotice { get; set; } = new ReactivePropertySlim<EepromDataSource>();

        /// <summary>
        /// DXGridのインポート・エクスポートに使用するファイルパスプロパティ
        /// </summary>
        public ReactiveProperty<string> FilePath { get; set; } = new ReactiveProperty<string>();
        #endregion
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// Left empty for Unity; nothing works until Parameter is set and Initialize has been
        /// called.
        /// </summary>
        public EepromInformationDialogViewModel() {}
        #endregion

        #region "初期化処理"
        /// <summary>
        /// Order matters: InitializeAnalyzer reads Parameter, InitializeBuffer assigns a buffer to
        /// the new analyzer, and each source below copies the analyzer reference.
        /// </summary>
        public void Initialize()
        {
            // プロトコル解析機初期化
            InitializeAnalyzer();

            // 描画バッファ初期化
            InitializeBuffer();

            // データソース初期化
            systemInformation = new EepromDataSource { Analyzer = analyzer };
            operationHistory = new EepromDataSource { Analyzer = analyzer };
            errorSingle1Viewer = new ErrorRoundSource { Analyzer = analyzer };
            errorSingle2Viewer = new ErrorRoundSource { Analyzer = analyzer };
            outdoorErrorSectionName = new ErrorMultiSource { Analyzer = analyzer };
            outdoorLatestErrorGroupBox = new EepromDataSource { Analyzer = analyzer };
            indoorLatestErrorGroupBox = new EepromDataSource { Analyzer = analyzer };
            errorCount1 = new EepromDataSource { Analyzer = analyzer };
            errorCount2 = new EepromDataSource { Analyzer = analyzer };
            noticeSingle1Viewer = new ErrorRoundSource { Analyzer = analyzer };
            noticeSingle2Viewer = new ErrorRoundSource { Analyzer = analyzer };
            outdoorNoticeSectionNames = new ErrorMultiSource { Analyzer = analyzer };
        }
        #endregion

        #region "コマンド (View -> ViewModel)"
        /// <summary>
        /// ファイルを開くダイアログを表示し読み込む
        /// </summary>
        public void ShowOpenFileDialog()
        {
            try
            {
                // インポート用のダイアログを表示
                var message = new OpeningFileSelectionMessage("OpenFileDialog")
                {
                    FileName = FilePath.Value,
                    Filter = Properties.Resources.DataFilesFilter_EEPROM
                };
                // Raise returns after the view has handled the message, so Response can be checked
                // at once; a null Response means the dialog was cancelled.
                Messenger.Raise(message);

                // 入力がキャンセルされた場合中止する
                if (message?.Response == null) return;

                // 選択されたファイルを開く
                OpenFile(message.Response.FirstOrDefault());
            }
            catch (Exception ex)
            {
                // Any failure is shown through the view's InformationMessage key and is not
                // rethrown.
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }
        /// <summary>
        /// ファイル保存ダイアログを表示
        /// </summary>
        public void SaveFileDialog()
        {
            try
            {
                // 保存用のダイアログを表示
                var saveFileDialog = new SavingFileSelectionMessage("SaveFileDialog")
                {
                    FileName = Path.GetFileNameWithoutExtension(FilePath.Value),
                    Filter = Properties.Resources.DataFilesFilter_EEPROMCSV
                };
                // The suggested name is the loaded path without its folder or extension, so a path
                // ending in unit.dat suggests unit.
                Messenger.Raise(saveFileDialog);
                
                // 入力がキャンセルされた場合中止する
                if (saveFileDialog?.Response == null) return;

                // 選択されたファイルを保存する
                var filePath = saveFileDialog.Response.FirstOrDefault();
                // SaveFile first deletes any file already at this path, then appends every sheet
                // to it.
                SaveFile(filePath);
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }

        /// <summary>
        /// データ取得ダイアログ表示
        /// </summary>
        public void DataCollectDialog(CollectMode collectMode)
        {
            // The mode chooses which information text is shown before anything else happens.
            try
            {
                // メッセージコンテンツ
                var content = collectMode == CollectMode.HighSpeed ? Properties.Resources.EepromInformationDialog_Tool_InformationHighSpeed : Properties.Resources.EepromInformationDialog_Tool_InformationStandard;
                // 情報提供ダイアログ
                var messageBoxResult = new ConfirmationMessage(content, AppUtils.GetProductName(), MessageBoxImage.Information, MessageBoxButton.OKCancel, "ConfirmationMessage");
                Messenger.Raise(messageBoxResult);
                // Response is a nullable bool; null or false, as after Cancel, stops here before
                // any state has been changed.
                if (!messageBoxResult.Response.HasValue || !messageBoxResult.Response.Value) return;

                // 保存先選択ダイアログを表示
                var saveFileDialog = new SavingFileSelectionMessage("SaveFileDialog")
                {
                    Filter = Properties.Resources.DataFilesFilter_EEPROM
                };
                // Unlike SaveFileDialog, no file name is suggested here.
                Messenger.Raise(saveFileDialog);
                
                // 入力がキャンセルされた場合中止する
                if (saveFileDialog?.Response == null) return;

                // 選択されたファイルを保存する
                var filePath = saveFileDialog.Response.FirstOrDefault();

                // From here on, IsBusy is reset only by the finally block, which also covers early
                // exits and exceptions.
                Parameter.IsBusy.Value = true;

                // A running recording is paused during the collection and restarted afterwards
                // only if it was running before.
                var beforeState = Parameter.Recorder.RecordState;
                if (beforeState == RecordState.Running) Parameter.Recorder.Pause();

                // The queue limit is saved so it can be restored. Standard mode sets the limit to
                // 0 while the collection runs; high-speed mode leaves it alone and sets
                // SkipSetStatusValueAsync instead.
                var queueSize = Parameter.SerialSetting.Value.ReadQueueLimit;
                if (collectMode == CollectMode.HighSpeed)
                {
                    // 通信速度優先モード
                    Parameter.SkipSetStatusValueAsync = true;
                }
                else
                {
                    // 標準モード
                    Parameter.SerialSetting.Value.ReadQueueLimit = 0;
                }
                // Gets the mode, target path and the shared Parameter, Controller and Scrutineer;
                // its Response and FilePath are read right after Raise, so the view must show the
                // dialog before Raise returns.
                var viewModel = new EepromProgressDialogViewModel(collectMode, filePath, Parameter, Controller, Scrutineer);
                Messenger.Raise(new TransitionMessage(viewModel, "ShowProgressDialog"));

                // If an exception is thrown before this point, the recorder state and queue limit
                // stay changed, because the finally block resets only the skip flag and IsBusy.
                if (beforeState == RecordState.Running) Parameter.Recorder.Start();
                Parameter.SerialSetting.Value.ReadQueueLimit = queueSize;

                // ダイアログの応答によって処理を継続する。
                if (viewModel.Response)
                {
                    // A successful collection is loaded from the path that the progress dialog
                    // reports, just as if the file had been opened.
                    OpenFile(viewModel.FilePath);
                }
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
            finally
            {
                // Reset in every mode, even when standard mode never set it.
                Parameter.SkipSetStatusValueAsync = false;
                Parameter.IsBusy.Value = false;
            }
        }
        #endregion

        #region "内部処理"
        /// <summary>
        /// The analyzer works over the configured system unit and a fresh unit status, using
        /// Parameter's display units. Its translation table comes from Parameter.Analyzer when
        /// there is one; otherwise it is loaded from the connected equipment's Translate file
        /// through its localized path.
        /// </summary>
        private void InitializeAnalyzer()
        {
            unitStatus = new UnitStatusEntity();
            analyzer = new EnhancedProtocolAnalyzer(Parameter.SystemUnit, unitStatus)
            {
                CapacityUnit = Parameter.CapacityUnit,
                PressureUnit = Parameter.PressureUnit,
                TemperatureUnit = Parameter.TemperatureUnit,
                WeightUnit = Parameter.WeightUnit
            };
            // The null-conditional covers both a missing Parameter.Analyzer and one that has no
            // KeyValueManager.
            if (Parameter.Analyzer?.KeyValueManager == null)
            {
                var equipment = Parameter.GetConnectedEquipment();
                analyzer.KeyValueManager = new KeyValueManager();
                analyzer.KeyValueManager.Load(LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(equipment.Translate)));
            }
            else
            {
                // Reuses the main analyzer's table instead of loading the translation file again.
                analyzer.KeyValueManager = Parameter.Analyzer.KeyValueManager;
            }
        }

        /// <summary>
        /// Both buffers use the recorded file type and the serial communication format; the
        /// analyzer starts out on cycleBuffer.
        /// </summary>
        private void InitializeBuffer()
        {
            cycleBuffer = new DrawingBuffer(Parameter.RecordSetting.Value.FileType, Parameter.SerialSetting.Value.CommunicationFormat);
            eepromBuffer = new DrawingBuffer(Parameter.RecordSetting.Value.FileType, Parameter.SerialSetting.Value.CommunicationFormat);
            analyzer.DrawingBuffer = cycleBuffer;
        }

        /// <summary>
        /// Setting FilePath first also refreshes Title and CanOutput, and the loaders in
        /// DisplayValue read the file through FilePath.Value.
        /// </summary>
        private void OpenFile(string filePath)
        {
            FilePath.Value = filePath;
            DisplayValue();
        }

        /// <summary>
        /// Sheets are appended to one file in a fixed order under localized names; the per-unit
        /// sheets use the shared history name plus -1 or -2, while the multi-unit sheet uses the
        /// name alone.
        /// </summary>
        private void SaveFile(string filePath)
        {
            // 同じファイルが存在していたら削除
            if (System.IO.File.Exists(filePath)) System.IO.File.Delete(filePath);

            // 全てのシートに挿入する
            ReadIndication();
            systemInformation.AppendData(filePath, L10n.Localize("EepromInformationDialog_Tab_SystemInformation"));
            operationHistory.AppendData(filePath, L10n.Localize("EepromInformationDialog_Tab_OperationHistoryInformation"));

            // The same localized history name serves the two per-unit error sheets and the
            // combined outdoor error sheet.
            var prefix = L10n.Localize("EepromInformationDialog_Tab_OutdoorErrorHistory");
            errorSingle1Viewer.AppendData(filePath, prefix + "-1");
            errorSingle2Viewer.AppendData(filePath, prefix + "-2");
            outdoorErrorSectionName.AppendData(filePath, prefix);
            outdoorLatestErrorGroupBox.AppendData(filePath, L10n.Localize("TabLatestErrorDialog_OutdoorErrorHistory"));
            indoorLatestErrorGroupBox.AppendData(filePath, L10n.Localize("TabLatestErrorDialog_IndoorErrorHistory"));
            errorCount1.AppendData(filePath, L10n.Localize("EepromInformationDialog_Tab_ErrorCount"));
            // Both error count sheets are appended under the same localized name.
            errorCount2.AppendData(filePath, L10n.Localize("EepromInformationDialog_Tab_ErrorCount"));

            // The notice sheets follow the same naming pattern as the error sheets, with the
            // notice history name as the prefix.
            prefix = L10n.Localize("EepromInformationDialog_Tab_LatestNoticeHistory");
            noticeSingle1Viewer.AppendData(filePath, prefix + "-1");
            noticeSingle2Viewer.AppendData(filePath, prefix + "-2");
            outdoorNoticeSectionNames.AppendData(filePath, prefix);
        }

        /// <summary>
        /// The steps depend on each other: status values need the cycle buffer, SetItem needs the
        /// sections, the per-unit split needs the sorted rows, and localization needs the trimmed
        /// rows.
        /// </summary>
        private void DisplayValue()
        {
            try
            {
                // 読み込んだファイルの情報を抽出する
                unitStatus.Clear();
                // The indication definition comes from the connected equipment's Eeprom file, not
                // from the opened data file.
                var indication = ReadIndication();
                // Must run before SetStatusValue, which analyzes values through the analyzer's
                // DrawingBuffer, which is cycleBuffer.
                LoadCycleData();
                LoadEepromData();
                // Fills unitStatus so that row building below can use the computed base values.
                SetStatusValue(indication);

                // エラーセクション名を決定する (New or Old)
                var prefix = GetErrorSectionPrefix(indication);
                // The error and notice history sections, and the two latest-error sections below,
                // are the only ones that take the New or Old prefix.
                string errorHistorySection = prefix + SectionList["outdoorErrorSectionName"];
                string noticeHistorySection = prefix + SectionList["outdoorNoticeSectionNames"];

                // 全てのシートのセクション名を設定する
                systemInformation.Section = SectionList["systemInformation"];
                operationHistory.Section = SectionList["operationHistory"];
                // Per-unit viewers share the history section because their rows are later taken
                // from that history sheet.
                errorSingle1Viewer.Section = errorHistorySection;
                errorSingle2Viewer.Section = errorHistorySection;
                outdoorErrorSectionName.Section = errorHistorySection;
                outdoorLatestErrorGroupBox.Section = prefix + SectionList["outdoorLatestErrorGroupBox"];
                indoorLatestErrorGroupBox.Section = prefix + SectionList["indoorLatestErrorGroupBox"];
                // The error count, system and operation sections never take a prefix.
                errorCount1.Section = SectionList["errorCount1"];
                errorCount2.Section = SectionList["errorCount2"];
                noticeSingle1Viewer.Section = noticeHistorySection;
                noticeSingle2Viewer.Section = noticeHistorySection;
                outdoorNoticeSectionNames.Section = noticeHistorySection;

                // 読み込んだ値で項目を生成する
                systemInformation.SetItem(indication, eepromBuffer, cycleBuffer);
                // Only the eight non-round sources build rows here; the four round sources are
                // filled in UpdateDataSource.
                operationHistory.SetItem(indication, eepromBuffer, cycleBuffer);
                outdoorErrorSectionName.SetItem(indication, eepromBuffer, cycleBuffer);
                outdoorLatestErrorGroupBox.SetItem(indication, eepromBuffer, cycleBuffer);
                indoorLatestErrorGroupBox.SetItem(indication, eepromBuffer, cycleBuffer);
                errorCount1.SetItem(indication, eepromBuffer, cycleBuffer);
                errorCount2.SetItem(indication, eepromBuffer, cycleBuffer);
                outdoorNoticeSectionNames.SetItem(indication, eepromBuffer, cycleBuffer);

                // 並び替えを行う
                PointerSort(indication);

                // 複数項目のセクションを取り出す
                UpdateDataSource();

                // 表示部の名前をローカライズする
                UpdateViewName();

                // バインド先メンバ変数の更新
                SystemInformation.Value = systemInformation;
                // Bound properties are assigned only after building, sorting, splitting and
                // localizing are all done.
                OperationHistory.Value = operationHistory;
                ErrorSingle1.Value = errorSingle1Viewer;
                ErrorSingle2.Value = errorSingle2Viewer;
                OutdoorErrorMulti.Value = outdoorErrorSectionName;
                OutdoorLastestError.Value = outdoorLatestErrorGroupBox;
                IndoorLastestError.Value = indoorLatestErrorGroupBox;
                ErrorCount1.Value = errorCount1;
                ErrorCount2.Value = errorCount2;
                NoticeSingle1.Value = noticeSingle1Viewer;
                NoticeSingle2.Value = noticeSingle2Viewer;
                OutdoorLatestNotice.Value = outdoorNoticeSectionNames;
                // Raised last, once every bound property holds its finished source; the view
                // handles the SetSheetData key.
                Messenger.Raise(new TransitionMessage("SetSheetData"));
            }
            catch (Exception ex)
            {
                // A failure at any step leaves the bound properties as they were before this call.
                this.RaiseExceptionMessage(ex, "InformationMessage", true);
            }
        }

        /// <summary>
        /// The true argument is passed straight to IndicationManager.Read; a new manager is created
        /// on each call.
        /// </summary>
        private IndicationCollection ReadIndication()
        {
            var connectedEquipment = Parameter.GetConnectedEquipment();
            var filePath = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(connectedEquipment.Eeprom));

            return new IndicationManager().Read(filePath, true);
        }

        /// <summary>
        /// Without a BaseData section there is no prefix, so the error history section is
        /// OutdoorErrorMulti. With BaseData, a big-endian analyzer gives NewOutdoorErrorMulti and
        /// any other endianness gives OldOutdoorErrorMulti.
        /// </summary>
        private string GetErrorSectionPrefix(IndicationCollection indications)
        {
            // 基本情報がない場合はプレフィックスを付けない
            if (indications.GetEntityBySection("BaseData") == null) return "";

            return analyzer.Endian == Endian.Big ? "New" : "Old";
        }

        /// <summary>
        /// Cycles are added to cycleBuffer in the order the extractor returns them; the extractor
        /// also receives Parameter.
        /// </summary>
        private void LoadCycleData()
        {
            var ex = new ZipFile();
            var unitList = ex.ExtractCycles(FilePath.Value, Parameter);
            foreach (var unit in unitList)
            {
                cycleBuffer.Accumulate(unit, true);
            }
            // Re-points the analyzer at cycleBuffer so that later Analyze calls read the frames
            // just loaded.
            analyzer.DrawingBuffer = cycleBuffer;
        }

        /// <summary>
        /// The whole dump is stored as one frame stamped with the current time.
        /// </summary>
        private void LoadEepromData()
        {
            var ex = new ZipFile();
            var dumpData = ex.ExtractDump(FilePath.Value);
            var sourceBuffer = eepromBuffer.Format;
            // The buffer's format is switched to General only for this one Accumulate call and
            // restored afterwards, so the configured format stays in place for later use.
            eepromBuffer.Format = CommunicationFormat.General;
            eepromBuffer.Accumulate(new FrameBuffer(DateTime.Now, dumpData.ToArray()), false);
            eepromBuffer.Format = sourceBuffer;
        }

        private void SetStatusValue(IndicationCollection indication)
        {
            // 基本情報の項目を格納する
            var baseData = indication.GetEntityBySection("BaseData");
            // With no BaseData section no status values are set, and GetErrorSectionPrefix then
            // also returns no prefix.
            if (baseData == null) return;

            // 計算で描画バッファを使用するためにサイクルバッファを選択する
            analyzer.DrawingBuffer = cycleBuffer;

            // EEPROM復元中フラグを解除する
            analyzer.EepromRecovering = false;

            // Each BaseData item is analyzed at its own address, and only the first element of the
            // result is stored; the item's title decides which unitStatus setter receives it.
            foreach (var item in baseData.Items)
            {
                if (item.Title.IsKeyStart("outdoor"))
                {
                    var value = analyzer.Analyze(item.Address, item.Type, item.SubParameter);
                    // Order counts from 1, so an item with Order 1 is written to outdoor unit
                    // index 0.
                    unitStatus.SetOutdoorValue(item.Order - 1, item.Name, value[0]);
                }
                else if (item.Title.IsKeyStart("indoor"))
                {
                    var value = analyzer.Analyze(item.Address, item.Type, item.SubParameter);
                    // Indoor values are indexed the same way as outdoor ones, at Order - 1.
                    unitStatus.SetIndoorValue(item.Order - 1, item.Name, value[0]);
                }
                else if (item.Title.IsKeyStart("refrigerant"))
                {
                    var value = analyzer.Analyze(item.Address, item.Type, item.SubParameter);
                    unitStatus.SetRefrigerantValues(item.Name, value[0]);
                }
                else if (item.Title.ToLowerInvariant().StartsWith("systemcontrol"))
                {
                    // Matched by lower-casing the title, so SystemControl and systemcontrol both
                    // end up here.
                    var value = analyzer.Analyze(item.Address, item.Type, item.SubParameter);
                    unitStatus.SetSystemControlValues(item.Name, value[0]);
                }
                else
                {
                    var value = analyzer.Analyze(item.Address, item.Type, item.SubParameter);
                    // Any title that matches none of the prefixes above is stored by name through
                    // SetValue.
                    unitStatus.SetValue(item.Name, value[0]);
                }
            }
        }

        /// <summary>
        /// Runs after PointerSort, so the per-unit rows keep the sorted order. A row goes to a
        /// viewer when ContainsLink reports single1 or single2 for that row's index in the multi
        /// source. The latest-error source is then cut to its first two rows.
        /// </summary>
        private void UpdateDataSource()
        {
            // 号機ごとの行を抽出する
            errorSingle1Viewer.DataSource = outdoorErrorSectionName.DataSource
                .Where((x, i) => outdoorErrorSectionName.ContainsLink(i, "single1"))
                .ToList();
            // Each viewer gets a new list, so its row list is separate from the multi source's
            // list.
            errorSingle2Viewer.DataSource = outdoorErrorSectionName.DataSource
                .Where((x, i) => outdoorErrorSectionName.ContainsLink(i, "single2"))
                .ToList();
            noticeSingle1Viewer.DataSource = outdoorNoticeSectionNames.DataSource
                .Where((x, i) => outdoorNoticeSectionNames.ContainsLink(i, "single1"))
                .ToList();
            noticeSingle2Viewer.DataSource = outdoorNoticeSectionNames.DataSource
                .Where((x, i) => outdoorNoticeSectionNames.ContainsLink(i, "single2"))
                .ToList();

            // 先頭2行のみ使用する
            outdoorLatestErrorGroupBox.DataSource = outdoorLatestErrorGroupBox.DataSource.Take(2).ToList();
        }

        /// <summary>
        /// Localizes column 0, the item names, on every sheet; column 2 on the system and operation
        /// sheets; and column 4 on the operation sheet. Keys always use the unprefixed section
        /// name.
        /// </summary>
        private void UpdateViewName()
        {
            SetResource(systemInformation, SectionList["systemInformation"], 0);
            SetResource(operationHistory, SectionList["operationHistory"], 0);
            SetResource(errorSingle1Viewer, SectionList["outdoorErrorSectionName"], 0);
            SetResource(errorSingle2Viewer, SectionList["outdoorErrorSectionName"], 0);
            SetResource(outdoorErrorSectionName, SectionList["outdoorErrorSectionName"], 0);
            SetResource(noticeSingle1Viewer, SectionList["outdoorNoticeSectionNames"], 0);
            SetResource(noticeSingle2Viewer, SectionList["outdoorNoticeSectionNames"], 0);
            SetResource(outdoorNoticeSectionNames, SectionList["outdoorNoticeSectionNames"], 0);
            // Every cell of header row 0 is replaced, with no check that a localization exists. A
            // cell Code would look up EEPROM_LatestErrorOutdoor_Code.
            outdoorLatestErrorGroupBox.DataSource[0] = outdoorLatestErrorGroupBox.DataSource[0]
                .Select(cell => L10n.Localize("EEPROM_" + SectionList["outdoorLatestErrorGroupBox"] + "_" + cell)).ToList();

            SetResource(systemInformation, SectionList["systemInformation"], 2);
            SetResource(operationHistory, SectionList["operationHistory"], 2);

            SetResource(operationHistory, SectionList["operationHistory"], 4);
        }

        /// <summary>
        /// A cell is replaced only when EEPROM_{section}_{cell} has a localization, so section
        /// SystemInformation with cell Model looks up EEPROM_SystemInformation_Model. Cells without
        /// one keep their text, and Localize is called twice for each cell that is replaced.
        /// </summary>
        private void SetResource(EepromDataSource eepromData, string section, int columnNo)
        {
            // ローカライズ文字列が存在する項目のみ置き換える
            eepromData.DataSource
                .Where(row => L10n.Localize("EEPROM_" + section + "_" + row[columnNo]) != null)
                .Iterate(row => row[columnNo] = L10n.Localize("EEPROM_" + section + "_" + row[columnNo]));
        }
        /// <summary>
        /// The outdoor error and notice pointers are read from the loaded data and each passes
        /// through the same format, parse and Saturate steps before use.
        /// </summary>
        private void PointerSort(IndicationCollection indication)
        {
            // 室外エラー履歴ポインタのデジタル値を抽出する
            var indicationEntity = indication.GetItemByName("ErrorPointer");
            // string.Format with a null provider uses the current culture. Convert.ToInt32 throws
            // on text that is not numeric, and DisplayValue reports that.
            var text = string.Format(null, indicationEntity.CompositedFormat, analyzer.Analyze(indicationEntity.Address, indicationEntity.Type, indicationEntity.SubParameter));
            // The result serves as the SortColumn argument and as a row index into the
            // latest-error source below.
            var value = NumberUtils.Saturate(10, 1, Convert.ToInt32(text));
            
            outdoorErrorSectionName.SortColumn(value);
            // Copies the first cell of the row at the pointer index into row 1 before the source
            // is cut to two rows, so a pointer of 4 puts row 4's first cell into row 1. An index
            // past the last row throws, and DisplayValue reports it.
            outdoorLatestErrorGroupBox.DataSource[1][0] = outdoorLatestErrorGroupBox.DataSource[value][0];

            // 室外警報履歴ポインタのデジタル値を抽出する
            indicationEntity = indication.GetItemByName("NoticePointer");
            text = string.Format(null, indicationEntity.CompositedFormat, analyzer.Analyze(indicationEntity.Address, indicationEntity.Type, indicationEntity.SubParameter));
            // The notice pointer is handled like the error pointer but only reorders the notice
            // history; no latest-notice row is copied.
            var noticeValue = NumberUtils.Saturate(10, 1, Convert.ToInt32(text));
            outdoorNoticeSectionNames.SortColumn(noticeValue);
        }
        #endregion
    }
}
