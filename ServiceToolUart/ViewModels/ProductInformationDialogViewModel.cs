/*
 * Shows product information for outdoor and indoor units, read from a collected-data file, and
 * lets the user open another file, export the shown data as CSV, or collect fresh data from the
 * connected equipment. Initialize must run before the other methods: it builds the unit status,
 * the analyzer and the drawing buffer that DisplayValue relies on, and picks a startup file.
 * Opening a file loads its bytes into the drawing buffer. The analyzer then decodes the product
 * definition items into two ProductDataCollection objects, and their visible rows are published to
 * the view. Data collection is handed to a progress dialog, and on success the resulting file is
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using ServiceToolUart.Controller;
using ServiceToolUart.Documents;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using ServiceToolUart.Measurement;
using ServiceToolUart.Models;
using Unity;
using Livet;
using Reactive.Bindings;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using System.IO;
using ServiceToolUart.Properties;
using System.Windows;
using Reactive.Bindings.Extensions;
using System.Reactive;
using System.Reactive.Subjects;
using ServiceToolUart.Common.Utils;
using System.Buffers;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Collections.Immutable;
namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// 詳細情報ダイアログ
    /// </summary>
    public class ProductInformationDialogViewModel : ViewModel
    {
        #region プロパティ
        /// <summary>
        /// 製品定義パラメータ
        /// </summary>
        [Dependency]
        public Models.IParameter Parameter { get; set; }
        /// <summary>
        /// 記録管理クラス
        /// </summary>
        public RecordController Recorder { get; set; }
        /// <summary>
        /// 通信管理クラス
        /// </summary>
        public UartController Controller { get; set; }
        /// <summary>
        /// 機器診断クラス
        /// </summary>
        public AbstractScrutineer Scrutineer { get; set; }
        /// <summary>
        /// Decodes values from drawingBuffer; it is built in Initialize around unitStatus.
        /// </summary>
        EnhancedProtocolAnalyzer analyzer;
        /// <summary>
        /// アドレスから10進数に変換した値を格納します
        /// </summary>
        UnitStatusEntity unitStatus;
        /// <summary>
        /// 計測値を格納します
        /// </summary>
        DrawingBuffer drawingBuffer;
        /// <summary>
        /// ファイルの読み込みの制御
        /// </summary>
        public ReactiveProperty<string> FilePath { get; set; } = new ReactiveProperty<string>();
        /// <summary>
        /// Each read builds a new derived property from FilePath that is true once a path is set.
        /// </summary>
        public ReadOnlyReactivePropertySlim<bool> CanOutput
        {
            get
            {
                return FilePath.Select(x => { return !string.IsNullOrEmpty(x); }).ToReadOnlyReactivePropertySlim();
            }
        }
        /// <summary>
        /// ProductInformationDialogのタイトル
        /// </summary>
        public ReadOnlyReactivePropertySlim<string> Title
        {
            get
            {
                // With a path such as C:\data\a.info the title becomes "a.info - " plus the
                // resource title and a trailing space; without a path it is the resource title
                // alone.
                return FilePath.Select(x =>
                {
                    return string.IsNullOrEmpty(x) ? Resources.ProductInformationDialogTitle : Path.GetFileName(x) + " - " + Resources.ProductInformationDialogTitle + " ";
                }).ToReadOnlyReactivePropertySlim();
            }
        }

        /// <summary>
        /// 直前に情報取得に成功しているか
        /// </summary>
        public bool IsCompletedPrevCollect { get; set; }

        /// <summary>
        /// Set by DisplayGroupValue from the first two UnitCount items and also written as section
        /// headers by SaveFile.
        /// </summary>
        public ReactivePropertySlim<string> OutdoorGroupBoxHeader { get; set; } = new ReactivePropertySlim<string>("");
        public ReactivePropertySlim<string> IndoorGroupBoxHeader { get; set; } = new ReactivePropertySlim<string>("");
        public ReactivePropertySlim<ProductData[]> OutdoorIndications { get; set; } = new ReactivePropertySlim<ProductData[]>(Array.Empty<ProductData>());
        public ReactivePropertySlim<ProductData[]> IndoorIndications { get; set; } = new ReactivePropertySlim<ProductData[]>(Array.Empty<ProductData>());

        /// <summary>
        /// Visible only while the permission includes the Administrator flag; Initialize subscribes
        /// to it to refresh the collections' HiddenMode.
        /// </summary>
        public ReadOnlyReactivePropertySlim<Visibility> VersionColumnVisibility
        {
            get
            {
                return Parameter.Permission.Select(x =>
                {
                    return x.HasFlag(Permissions.Administrator) ? Visibility.Visible : Visibility.Collapsed;
                }).ToReadOnlyReactivePropertySlim(Visibility.Collapsed, ReactivePropertyMode.None);
            }
        }

        /// <summary>
        /// 出力データ（室外ユニット）
        /// </summary>
        ProductDataCollection outdoorData;
        /// <summary>
        /// 出力データ（室内ユニット）
        /// </summary>
        ProductDataCollection indoorData;
        #endregion
        public ProductInformationDialogViewModel() { }
        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            unitStatus = new UnitStatusEntity();
            // The analyzer must exist before InitializeBuffer, which assigns its DrawingBuffer.
            analyzer = InitializeAnalyzer(unitStatus);
            InitializeBuffer();
            outdoorData = new ProductDataCollection();
            indoorData = new ProductDataCollection();

            // A .info file beside the record file takes priority when viewing operation history;
            // otherwise the temporary "Product" file is used, and only if the previous collection
            // succeeded.
            if (this.Parameter.IsOperationHistory && System.IO.File.Exists(Path.ChangeExtension(this.Parameter.RecordSetting.Value.FileName, extension: ".info")))
            {
                FilePath.Value = Path.ChangeExtension(this.Parameter.RecordSetting.Value.FileName, extension: ".info");
            }
            else if (IsCompletedPrevCollect)
            {
                FilePath.Value = Path.Combine(AppUtils.GetTempDirectory(), AppUtils.GetAppSetting("Product"));
            }

            // When neither case applies, FilePath is left as it was, and nothing is opened unless
            // that path names an existing file.
            if (System.IO.File.Exists(FilePath.Value))
            {
                OpenFile(FilePath.Value);
            }

            VersionColumnVisibility.Subscribe(_ =>
            {
                ChangeHiddenMode();
            }).AddTo(CompositeDisposable);
        }
        /// <summary>
        /// ファイルを選択
        /// </summary>
        public void ShowOpenFileDialog()
        {
            try
            {
                OpeningFileSelectionMessage message = new OpeningFileSelectionMessage("OpenFileDialog");
                message.FileName = FilePath.Value;
                message.Filter = Resources.DataFilesFilter_CollectData;

                this.Messenger.Raise(message);

                // A null response means the dialog was dismissed, so the current file stays
                // loaded.
                if (message.Response == null)
                    return;

                // Only the first selected path is opened.
                OpenFile(message.Response.FirstOrDefault());
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        public void SaveFileDialog()
        {
            try
            {
                /* CSV形式で出力 */
                SavingFileSelectionMessage message = new SavingFileSelectionMessage("SaveFileDialog");
                // The save dialog starts with the current file's name without its extension.
                message.FileName = Path.GetFileNameWithoutExtension(FilePath.Value);
                message.Filter = Resources.DataFilesFilter_CollectDataCSV;

                this.Messenger.Raise(message);

                if (message.Response == null)
                    return;

                string filePath = message.Response.FirstOrDefault();
                SaveFile(filePath);
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }
        /// <summary>
        /// カスタム機器情報の収集用のダイアログを開きます
        /// </summary>
        public void DataCollectDialog()
        {
            try
            {
                // Equipment without the NewTCCLINK flag asks for confirmation first, and the
                // method returns if that message brings back no response.
                if (!this.Parameter.GetConnectedEquipment().NewTCCLINK)
                {
                    var confirmation = new ConfirmationMessage(
                        Resources.ProductInformationDialog_ConfirmMessage,
                        Title.Value,
                        System.Windows.MessageBoxImage.Information,
                        System.Windows.MessageBoxButton.OKCancel,
                        "ShowMessage");
                    this.Messenger.Raise(confirmation);

                    if (confirmation.Response == null)
                    {
                        return;
                    }
                }

                SavingFileSelectionMessage message = new SavingFileSelectionMessage("SaveFileDialog");
                message.Filter = Resources.DataFilesFilter_CollectData;

                this.Messenger.Raise(message);

                if (message.Response == null)
                    return;

                string filePath = message.Response.FirstOrDefault();

                // Recording is paused during collection and restarted afterwards only if it was
                // running before.
                var recordStatus = this.Parameter.Recorder.RecordState;
                if (recordStatus == RecordState.Running)
                {
                    this.Parameter.Recorder.Pause();
                }
                var readQueueLimitSetting = this.Parameter.SerialSetting.Value.ReadQueueLimit;
                // The read queue limit is set to 0 while collecting, and the saved value is put
                // back after the progress dialog returns.
                this.Parameter.SerialSetting.Value.ReadQueueLimit = 0;

                // A separate analyzer with a fresh unit status is used, so collection does not
                // change the state shown in this dialog, but it draws from the shared analyzer's
                // drawing buffer.
                var analyzer = InitializeAnalyzer(new UnitStatusEntity());
                analyzer.DrawingBuffer = this.Parameter.Analyzer.DrawingBuffer;
                var vm = new EepromProgressDialogViewModel(CollectMode.Headless, filePath, this.Parameter, this.Controller, this.Scrutineer, analyzer);
                this.Messenger.Raise(new TransitionMessage(vm, @"ShowProgressDialog"));

                if (recordStatus == RecordState.Running)
                {
                    this.Parameter.Recorder.Start();
                }
                this.Parameter.SerialSetting.Value.ReadQueueLimit = readQueueLimitSetting;
                // On success the new file is shown here and also registered with the parameters as
                // the current product information.
                if (vm.Response)
                {
                    //保存成功時にウィンドウに詳細情報を表示する
                    OpenFile(vm.FilePath);
                    this.Parameter.SetProductInformation(vm.FilePath);
                }
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }
        /// <summary>
        /// 計測値を解釈するクラスの初期化
        /// </summary>
        private EnhancedProtocolAnalyzer InitializeAnalyzer(UnitStatusEntity unitStatusEntity)
        {
            // The localization table is reused from the shared analyzer when there is one;
            // otherwise it is loaded from the connected equipment's translation file.
            var keyValueManager = this.Parameter?.Analyzer?.KeyValueManager ?? LoadLocalizeKeyValue();
            var result = new EnhancedProtocolAnalyzer(this.Parameter.SystemUnit, unitStatusEntity);
            result.CapacityUnit = this.Parameter.CapacityUnit;
            result.PressureUnit = this.Parameter.PressureUnit;
            result.TemperatureUnit = this.Parameter.TemperatureUnit;
            result.WeightUnit = this.Parameter.WeightUnit;
            // EepromRecovering is turned on for every analyzer built here.
            result.EepromRecovering = true;
            result.KeyValueManager = keyValueManager;
            return result;

            KeyValueManager LoadLocalizeKeyValue()
            {
                var ent = Parameter.GetConnectedEquipment();

                var result = new KeyValueManager();
                result.Load(LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(new[] { ent.Translate })));
                return result;
            }
        }
        /// <summary>
        /// 計測値のバッファを初期化
        /// </summary>
        private void InitializeBuffer()
        {
            // The buffer follows the configured record file type and the serial communication
            // format.
            this.drawingBuffer = new DrawingBuffer(this.Parameter.RecordSetting.Value.FileType, Parameter.SerialSetting.Value.CommunicationFormat);
            this.analyzer.DrawingBuffer = drawingBuffer;
        }
        /// <summary>
        /// 製品情報ファイルを開く
        /// </summary>
        private void OpenFile(string filePath)
        {
            // FilePath is set first because DisplayValue and the bound title read it.
            FilePath.Value = filePath;
            DisplayValue();
        }
        private void SaveFile(string filePath)
        {
            // The old file is deleted because AppendData adds to a file; the outdoor section is
            // written before the indoor one.
            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            outdoorData.AppendData(filePath, OutdoorGroupBoxHeader.Value);
            indoorData.AppendData(filePath, IndoorGroupBoxHeader.Value);
        }
        /// <summary>
        /// 製品情報ファイルを開いたときに画面を更新
        /// </summary>
        private void DisplayValue()
        {
            // Unit status is cleared so values from a previously opened file do not carry over.
            this.unitStatus.Clear();
            var indication = ReadIndication();

            // The file bytes must be in the buffer before DisplayGroupValue and the collections
            // ask the analyzer for values.
            LoadProductData(FilePath.Value);
            DisplayGroupValue(indication);

            // 室外ユニットの情報更新
            List<IndicationItem> outdoor = indication.GetIndicationCollection(IndicationGroup.PrimaryAddress, "Outdoor");
            // The name dictionaries are filled only while they are empty, so opening another file
            // does not add the same keys again.
            if (outdoorData.RowNameDictionary.Count == 0)
            {
                // Each distinct item name and title is mapped to a localized resource text; for
                // example, a title "X" looks up "ProductInformationDialog_Header_X".
                outdoor.Select(x => x.Name).Distinct().Iterate(name => outdoorData.RowNameDictionary.Add(name, L10n.Localize($"ProductInformationDialog_{name}")));
                outdoor.Select(x => x.Title).Distinct().Iterate(title => outdoorData.ColumnNameDictionary.Add(title, L10n.Localize($"ProductInformationDialog_Header_{title}")));
            }
            outdoorData.Analyzer = analyzer;
            outdoorData.SetItem(outdoor);

            // 室内ユニットの情報更新
            List<IndicationItem> indoor = indication.GetIndicationCollection(IndicationGroup.PrimaryAddress, "Indoor");
            // Indoor data gets only column names; its check uses the column dictionary.
            if (indoorData.ColumnNameDictionary.Count == 0)
            {
                indoor.Select(x => x.Title).Distinct().Iterate(title => indoorData.ColumnNameDictionary.Add(title, L10n.Localize($"ProductInformationDialog_Header_{title}")));
            }
            indoorData.Analyzer = analyzer;
            indoorData.SetItem(indoor);

            // Only rows marked Visible are published to the view.
            IEnumerable<ProductData> outdoorIndications = outdoorData.Where(x => x.Visible);
            IEnumerable<ProductData> indoorIndications = indoorData.Where(x => x.Visible);
            this.OutdoorIndications.Value = outdoorIndications.ToArray();
            this.IndoorIndications.Value = indoorIndications.ToArray();
            ChangeHiddenMode();
        }
        /// <summary>
        /// ファイルから読み取ったデータにキャッシュから取得した情報を上書き
        /// </summary>
        private void LoadProductData(string filePath)
        {
            // The file's bytes are fed to the buffer as a single frame stamped with the current
            // time.
            var fileData = InfoFile.Read(filePath);

            var old = drawingBuffer.Format;
            // The Upu format is used only for this load, and the configured format is restored
            // right after.
            drawingBuffer.Format = CommunicationFormat.Upu;
            drawingBuffer.Accumulate(new FrameBuffer(DateTime.Now, fileData.ToArray()), true);
            drawingBuffer.Format = old;
        }
        /// <summary>
        /// 画面上部の文字列を更新
        /// </summary>
        private void DisplayGroupValue(IndicationCollection indication)
        {
            // EepromRecovering is forced on for these reads and put back in finally, even if
            // decoding throws.
            var old = analyzer.EepromRecovering;
            try
            {
                analyzer.EepromRecovering = true;
                // Each UnitCount item's localized title is used as a format filled with the
                // analyzer's decoded value at that item's address.
                var groupHeader = indication.GetEntityBySection("UnitCount").Items.Select(x => (L10n.Localize($"ProductInformationDialog_{x.Title}"))
                    .AsFormat(analyzer.Analyze(x.Address, x.Type, x.SubParameter))).ToArray();

                // The UnitCount section needs at least two items: the first is the outdoor header
                // and the second the indoor header.
                OutdoorGroupBoxHeader.Value = groupHeader[0];
                IndoorGroupBoxHeader.Value = groupHeader[1];
            }
            finally
            {
                analyzer.EepromRecovering = old;
            }
        }
        /// <summary>
        /// データ出力対象の製品定義を読み取る
        /// </summary>
        private IndicationCollection ReadIndication()
        {
            var ent = this.Parameter.GetConnectedEquipment();
            var productFilePath = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(new[] { ent.Product }));

            // The product definition path comes from the connected equipment and is converted to
            // its localized variant.
            return new IndicationManager().Read(productFilePath, true);
        }
        /// <summary>
        /// PG、パートナーC以外の場合は送受信バイトのカラムを非表示にする
        /// </summary>
        private void ChangeHiddenMode()
        {
            // HiddenMode on both collections receives true exactly when the permission includes
            // the Administrator flag.
            bool visible = Parameter.Permission.Value.HasFlag(Permissions.Administrator);
            this.outdoorData.HiddenMode = visible;
            this.indoorData.HiddenMode = visible;
        }
    }
}
