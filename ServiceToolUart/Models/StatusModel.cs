/*
 * Keeps the status-bar text and flags as reactive properties that the view binds to, and rebuilds
 * them from the current IParameter state. ChangeStatusStrip is the full refresh: it sets the
 * renewal-check visibility, the unit labels and the online/offline text, then runs the protocol,
 * file, save, drive and release updaters in turn. Each of those updaters is public and can also be
 * called alone to refresh just its own part of the bar. The formats below are parsed once and
 * shared by the file and save updaters.
 */
using Reactive.Bindings;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using System.Windows;
using static ServiceToolUart.L10n;

namespace ServiceToolUart.Models
{
    /// <summary>
    /// ステータスバー表示内容のModel
    /// </summary>
    public class StatusModel
    {
        /// <summary>旧プロトコル状態</summary>
        public ReactivePropertySlim<bool> IsOldProtocol { get; set; } = new(false);

        /// <summary>機種名</summary>
        public ReactivePropertySlim<string> TypeStatus { get; set; } = new("");

        /// <summary>圧力単位</summary>
        public ReactivePropertySlim<string> PressureUnitStatus { get; set; } = new("");

        /// <summary>温度単位</summary>
        public ReactivePropertySlim<string> TemperatureUnitStatus { get; set; } = new("");

        /// <summary>容量単位</summary>
        public ReactivePropertySlim<string> CapacityUnitStatus { get; set; } = new("");

        /// <summary>重量単位</summary>
        public ReactivePropertySlim<string> WeightUnitStatus { get; set; } = new("");

        /// <summary>通信状態</summary>
        public ReactivePropertySlim<string> CommunicationStatus { get; set; } = new("");

        /// <summary>読込状態</summary>
        public ReactivePropertySlim<string> MessageStatus { get; set; } = new("");

        /// <summary>初回保存時刻</summary>
        public ReactivePropertySlim<string> FirstSaveTimeStatus { get; set; } = new("");

        /// <summary>最終保存時刻</summary>
        public ReactivePropertySlim<string> LastSaveTimeStatus { get; set; } = new("");

        /// <summary>保存件数</summary>
        public ReactivePropertySlim<string> RecordCountStatus { get; set; } = new("");

        /// <summary>保存間隔</summary>
        public ReactivePropertySlim<string> IntervalStatus { get; set; } = new("");

        /// <summary>機種ドライブ</summary>
        public ReactivePropertySlim<string> DriveStatus { get; set; } = new("");

        /// <summary>型式点検状態</summary>
        public ReactivePropertySlim<Visibility> ModelCheckStatusVisibility { get; set; } = new(Visibility.Collapsed);

        /// <summary>読込状態ToolTip</summary>
        public ReactivePropertySlim<string> MessageStatusToolTipText { get; set; } = new();

        /// <summary>高圧・高温・ＣＴリリース状態</summary>
        public ReactivePropertySlim<bool> UnderReleaseStatusVisibe { get; } = new(false);

        /// <summary>
        /// These composite formats are parsed once, when the model is created, so the localized
        /// text is read at that moment and reused by ChangeFileStatus and ChangeSaveStatus.
        /// </summary>
        private System.Text.CompositeFormat FormatReferings { get; } = System.Text.CompositeFormat.Parse(Localize("MasterWindowMenu_Message_Referings"));
        private System.Text.CompositeFormat FormatSaving { get; } = System.Text.CompositeFormat.Parse(Localize("MasterWindowMenu_Message_Saving"));
        /// <summary>
        /// The leading "/ " separates each value from the one before it in the bar; for example, a
        /// record count of 12 becomes "/ 12".
        /// </summary>
        private System.Text.CompositeFormat FormatItem { get; } = System.Text.CompositeFormat.Parse("/ {0}");
        /// <summary>
        /// A save time of 13:05:09 renders as "/ 13:05:09"; only the time of day is shown.
        /// </summary>
        private System.Text.CompositeFormat FormatTime { get; } = System.Text.CompositeFormat.Parse("/ {0:HH:mm:ss}");

        public StatusModel()
        {
        }

        /// <summary>
        /// StatusModelを変更する
        /// </summary>
        /// <param name="Parameter"></param>
        /// <param name="isConnectable"></param>
        /// <param name="filePath"></param>
        public void ChangeStatusStrip(IParameter Parameter, bool isConnectable, string filePath = "")
        {
            // The connected equipment decides whether the renewal-check indicator is visible.
            ConnectableEquipmentEntity connectedEquipment = Parameter.GetConnectedEquipment();
            ModelCheckStatusVisibility.Value = connectedEquipment.AllowSystemRenewalCheck ? Visibility.Visible : Visibility.Collapsed;

            // 圧力・温度の単位
            UpdatePressureUnits(Parameter.PressureUnit);
            UpdateTemperatureUnits(Parameter.TemperatureUnit);

            // Unlike the other unit updaters, the capacity updater always assigns a value, falling
            // back to HP.
            UpdateCapacityUnits(Parameter.CapacityUnit);

            // An unlisted weight unit leaves the previous text unchanged rather than clearing it.
            switch (Parameter.WeightUnit)
            {
                case GravityUnits.Kg:
                    WeightUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_Kg;
                    break;
                case GravityUnits.Lbs:
                    WeightUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_Lbs;
                    break;
                default:
                    break;
            }

            // 機種情報
            CommunicationStatus.Value = isConnectable ?
                                        Properties.Resources.MasterWindowMenu_Message_OnLine :
                                        Properties.Resources.MasterWindowMenu_Message_OffLine;

            // These run after the unit and communication fields are set, and each one overwrites
            // only its own properties.
            ChangeProtocolStatus(Parameter);
            ChangeFileStatus(Parameter, filePath);
            ChangeSaveStatus(Parameter); // Modeの影響により必ず呼び出さないと各StatusBarの初期化に失敗する
            ChangeDriveComment(Parameter);
            ChangeUnderReleaseStatus(Parameter);
        }

        /// <summary>
        /// 旧プロトコル状態の変更
        /// </summary>
        /// <param name="Parameter"></param>
        public void ChangeProtocolStatus(IParameter Parameter)
        {
            // The flag is true only when a record number is selected (zero or more) and outdoor
            // unit 0 reports a CommunicationProtocol value whose string form is exactly "0".
            IsOldProtocol.Value = Parameter.RecordNo.Value >= 0 && Convert.ToString(Parameter.UnitStatus.GetOutdoorValue(0, "CommunicationProtocol")) == "0";
        }

        /// <summary>
        /// ファイル状態の変更
        /// </summary>
        /// <param name="Parameter"></param>
        /// <param name="path"></param>
        public void ChangeFileStatus(IParameter Parameter, string path = "")
        {
            // When path matches the empty keyword, as with the default argument, the file name
            // from the record setting is used instead.
            var file = path.IsKeyword("") ? Parameter.RecordSetting.Value.FileName : path;
            var format = Parameter.IsOperationHistory ? FormatReferings : FormatSaving;
            // The bar shows only the file name, while the tooltip shows the full path; with no
            // file, the tooltip is emptied but the message still shows the format with an empty
            // name.
            MessageStatus.Value = string.Format(null, format, Path.GetFileName(file));
            MessageStatusToolTipText.Value = string.IsNullOrEmpty(file) ? string.Empty : string.Format(null, format, file);
        }

        /// <summary>
        /// 保存状態の変更
        /// </summary>
        /// <param name="Parameter"></param>
        public void ChangeSaveStatus(IParameter Parameter)
        {
            // Save details are shown only while recording is active, a file name is set and a
            // first save time exists; every other case falls through to the clearing below.
            if (Parameter.IsOperationRecord && !string.IsNullOrEmpty(Parameter.RecordSetting.Value.FileName))
            {
                if (Parameter.Recorder.FirstSaveTime is not null)
                {
                    FirstSaveTimeStatus.Value = string.Format(null, FormatTime, Parameter.Recorder.FirstSaveTime);
                    LastSaveTimeStatus.Value = string.Format(null, FormatTime, Parameter.Recorder.LastSaveTime);
                    RecordCountStatus.Value = string.Format(null, FormatItem, Parameter.Recorder.RecordCount);
                    // The interval is converted to its display text by ToIntervalResources before
                    // it is formatted.
                    IntervalStatus.Value = string.Format(null, FormatItem, Parameter.RecordSetting.Value.Interval.ToIntervalResources());
                    return;
                }
            }

            // Clearing all four fields together keeps stale values from an earlier recording off
            // the bar.
            FirstSaveTimeStatus.Value = "";
            LastSaveTimeStatus.Value = "";
            RecordCountStatus.Value = "";
            IntervalStatus.Value = "";
        }

        /// <summary>
        /// 機種ドライブコメントの変更
        /// </summary>
        /// <param name="Parameter"></param>
        public void ChangeDriveComment(IParameter Parameter)
        {
            // The drive text comes straight from the unit status comment.
            DriveStatus.Value = Parameter.UnitStatus.SystemComment;
            var equipment = Parameter.GetConnectedEquipment();
            // When no localized text exists for "UnitType_" plus the equipment name, the raw
            // equipment name is shown.
            var unitType = Localize("UnitType_" + equipment.Name) ?? equipment.Name;
            // A renewal unit gets an "R" suffix; for example, a localized type of "ABC" shows as
            // "ABCR".
            TypeStatus.Value = unitType + (Parameter.UnitStatus.IsRenewal ? "R" : "");
        }

        /// <summary>
        /// 高圧・高温・ＣＴリリース状態の変更
        /// 
        /// (1)「＊＊リリース中」の Warning 文言と同時にステータスバーで文言表示する。 
        /// ※本対応は アラーム異常 マスター毎に以下の Byte アドレス の内容が「0x01」の場合で且つ室外番号が 0 のときのみ対応する。 
        /// (a)アラーム異常 マスターのアドレス 
        /// ①高圧リリース動作中   ⇒ byte210-D0 
        /// ②吐出温度リリース動作中 ⇒ byte210-D2 
        /// ③INV電流リリース動作中 ⇒ byte213-D1 
        /// （注）I/O 接続された室外機もこのアドレスが存在しない機種は無効とする。
        /// ヒートシンクオーバーヒートリリース動作中 ⇒ byte221-D0
        /// Cool停止(外気温低)中 ⇒ byte321-D0
        /// </summary>
        /// <param name="Parameter"></param>
        public void ChangeUnderReleaseStatus(IParameter Parameter)
        {
            // Because && binds tighter than ||, the record-number check applies only to
            // HighPressureRelease. Any of the other four outdoor-unit-0 items reading "ON" sets
            // the flag true on its own.
            UnderReleaseStatusVisibe.Value = Parameter.RecordNo.Value >= 0 && Convert.ToString(Parameter.UnitStatus.GetOutdoorValue(0, "HighPressureRelease")) == "ON" ||
                                             Convert.ToString(Parameter.UnitStatus.GetOutdoorValue(0, "DischangeTempRelease")) == "ON" ||
                                             Convert.ToString(Parameter.UnitStatus.GetOutdoorValue(0, "INVCurrentRelease")) == "ON" ||
                                             Convert.ToString(Parameter.UnitStatus.GetOutdoorValue(0, "HeatsinkOverheatRelease")) == "ON" ||
                                             Convert.ToString(Parameter.UnitStatus.GetOutdoorValue(0, "Coolstop_ambienttemplow")) == "ON";
        }

        #region 単位の変更

        /// <summary>
        /// 圧力単位の変更
        /// </summary>
        public void UpdatePressureUnits(PressureUnits pressureUnits)
        {
            // Unlisted pressure units leave the previous label in place.
            switch (pressureUnits)
            {
                case PressureUnits.Psi:
                    PressureUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_Psi;
                    break;
                case PressureUnits.At:
                    PressureUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_At;
                    break;
                case PressureUnits.MPa:
                    PressureUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_MPa;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 温度単位の変更
        /// </summary>
        public void UpdateTemperatureUnits(TemperatureUnits temperatureUnits)
        {
            // Unlisted temperature units leave the previous label in place.
            switch (temperatureUnits)
            {
                case TemperatureUnits.Celsius:
                    TemperatureUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_Celsius;
                    break;
                case TemperatureUnits.Fahrenheit:
                    TemperatureUnitStatus.Value = Properties.Resources.MasterWindowMenu_Message_Fahrenhait;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 能力単位の変更
        /// </summary>
        public void UpdateCapacityUnits(PowerUnits powerUnits)
        {
            // Any value other than Ton or KBtu, including Horsepower, maps to the HP label.
            CapacityUnitStatus.Value = powerUnits switch
            {
                PowerUnits.Horsepower => Properties.Resources.MasterWindowMenu_Message_HP,
                PowerUnits.Ton => Properties.Resources.MasterWindowMenu_Message_Ton,
                PowerUnits.KBtu => Properties.Resources.MasterWindowMenu_Message_KBtu,
                _ => Properties.Resources.MasterWindowMenu_Message_HP,
            };
        }
        #endregion
    }
}
