/*
 * Describes one connectable equipment on top of AbstractEquipment: the names of its definition,
 * sheet and resource files, the serial port settings used to talk to it, unit limits, and the
 * measurement units it allows. The four usable-unit lists are created empty by the constructor and
 * exposed without setters, so XmlSerializer adds the deserialized items into those same lists. The
 * CanUse methods test membership in a list, and the GetUsable methods keep a current unit when it
 * is listed and otherwise fall back to the list's first entry. Clone builds a new instance,
 * cloning the heater and giving the copy its own four lists.
 */
using ServiceToolUart.Extensions;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// Its identity fields (No, Type, Name, Attribute, Layout, ExpansionAttribute) come from
    /// AbstractEquipment and are carried over by Clone together with the settings declared here.
    /// </summary>
    public sealed class ConnectableEquipmentEntity : AbstractEquipment
    {
        /// <summary>
        /// 検査シートファイル形式のバージョン
        /// </summary>
        [DefaultValue(0)]
        public int FileVersion { get; set; }

        /// <summary>
        /// 拡張子
        /// </summary>
        public string? Extension { get; set; }

        /// <summary>
        /// 拡張子(コードセッティング, LEV値設定, 通信アドレス設定で使用する暗号化されていないファイル用)
        /// </summary>
        public string? OldExtension { get; set; }

        /// <summary>
        /// 表示定義ファイル
        /// </summary>
        public string? Display { get; set; }

        /// <summary>
        /// 指示値配置定義ファイル
        /// </summary>
        public string? Table { get; set; }

        /// <summary>
        /// 状態表示定義ファイル
        /// </summary>
        public string? Indication { get; set; }

        /// <summary>
        /// C-NETパケット配置定義ファイル
        /// </summary>
        public string? Translate { get; set; }

        /// <summary>
        /// チェックシート
        /// </summary>
        public string? CheckSheet { get; set; }

        /// <summary>
        /// レポート
        /// </summary>
        public string? Report { get; set; }

        /// <summary>
        /// システム更新検査が可能か
        /// </summary>
        public bool AllowSystemRenewalCheck { get; set; }

        /// <summary>
        /// 室外機のチェックシート
        /// </summary>
        [DefaultValue("")]
        public string OutdoorSheet { get; set; } = string.Empty;

        /// <summary>
        /// 室内機の判定項目シート
        /// </summary>
        [DefaultValue("")]
        public string IndoorJudgeSheet { get; set; } = string.Empty;

        /// <summary>
        /// 転送対象リソース（Resource）
        /// </summary>
        [DefaultValue("")]
        public string TransferInput { get; set; } = string.Empty;

        /// <summary>
        /// 転送対象ZIPリソース（ZipResource）
        /// </summary>
        [DefaultValue("")]
        public string TransferTemplate { get; set; } = string.Empty;

        /// <summary>
        /// EEPROM情報
        /// </summary>
        [DefaultValue("")]
        public string Eeprom { get; set; } = string.Empty;

        /// <summary>
        /// 製品情報
        /// </summary>
        [DefaultValue("")]
        public string Product { get; set; } = string.Empty;

        /// <summary>
        /// C-NETパケット情報CSVファイル
        /// </summary>
        [DefaultValue("")]
        public string Csv { get; set; } = string.Empty;

        /// <summary>
        /// 初回設定確認リスト
        /// </summary>
        [DefaultValue("")]
        public string Commissioning { get; set; } = string.Empty;

        /// <summary>
        /// 機器情報ファイル
        /// </summary>
        [DefaultValue("")]
        public string CheckCode { get; set; } = string.Empty;

        /// <summary>
        /// 検査可能か
        /// </summary>
        public bool AllowRefrigerantCheck { get; set; } = true;
        /// <summary>
        /// Serial line settings typed with System.IO.Ports values; they are plain values and Clone
        /// assigns them as they are.
        /// </summary>
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public Handshake HandShake { get; set; }
        /// <summary>
        /// Stays Parallel when the serialized data gives no format.
        /// </summary>
        public CommunicationFormat Format { get; set; } = CommunicationFormat.Parallel;
        public double Voltage { get; set; }
        /// <summary>
        /// Optional; null means no backup heater, and Clone copies it through HeaterEntity.Clone so
        /// the copy does not share the heater instance.
        /// </summary>
        public HeaterEntity? BackupHeater { get; set; }

        /// <summary>
        /// 最大室外機数
        /// </summary>
        public int MaxOutdoorUnits { get; set; } = 4;
        /// <summary>
        /// 最大用室内機数
        /// </summary>
        public int MaxIndoorUnits { get; set; } = 48;

        public bool NewTCCLINK { get; set; }

        public bool NewLeakDetector { get; set; }
        /// <summary>
        /// Get-only list property: XmlSerializer reads the existing list and adds each
        /// PressureUnits item into it, which is why the backing field must already exist when the
        /// constructor finishes.
        /// </summary>
        [XmlArrayItem(typeof(PressureUnits))]
        public List<PressureUnits> UsablePressureUnits => this._usablePressureUnits;

        [XmlArrayItem(typeof(TemperatureUnits))]
        public List<TemperatureUnits> UsableTemperatureUnits => this._usableTemperatureUnits;

        [XmlArrayItem(typeof(PowerUnits))]
        public List<PowerUnits> UsableCapacityUnits => this._usableCapacityUnits;

        [XmlArrayItem(typeof(GravityUnits))]
        public List<GravityUnits> UsableWeightUnits => this._usableWeightUnits;

        /// <summary>
        /// Readonly backing lists: the list instances stay the same for the object's lifetime, and
        /// only their contents change through deserialization or Clone.
        /// </summary>
        private readonly List<PressureUnits> _usablePressureUnits;
        private readonly List<TemperatureUnits> _usableTemperatureUnits;
        private readonly List<PowerUnits> _usableCapacityUnits;
        private readonly List<GravityUnits> _usableWeightUnits;

        /// <summary>
        /// Creates the four lists empty before any deserialization so the get-only properties never
        /// return null; until items are added, every CanUse method returns false.
        /// </summary>
        public ConnectableEquipmentEntity() : base()
        {
            this._usablePressureUnits = [];
            this._usableTemperatureUnits = [];
            this._usableCapacityUnits = [];
            this._usableWeightUnits = [];
        }

        /// <summary>
        /// 圧力単位が使用できるか
        /// </summary>
        /// <param name="target">判定する圧力単位</param>
        /// <returns>圧力単位が使用できるか</returns>
        public bool CanUsePressureUnit(PressureUnits target) => this.UsablePressureUnits.Contains(target);

        /// <summary>
        /// 温度単位が使用できるか
        /// </summary>
        /// <param name="target">判定する温度単位</param>
        /// <returns>温度単位が使用できるか</returns>
        public bool CanUseTemperatureUnit(TemperatureUnits target) => this.UsableTemperatureUnits.Contains(target);

        /// <summary>
        /// 能力単位が使用できるか
        /// </summary>
        /// <param name="target">判定する能力単位</param>
        /// <returns>能力単位が使用できるか</returns>
        public bool CanUseCapacityUnit(PowerUnits target) => this.UsableCapacityUnits.Contains(target);

        /// <summary>
        /// 重量単位が使用できるか
        /// </summary>
        /// <param name="target">判定する重量単位</param>
        /// <returns>重量単位が使用できるか</returns>
        public bool CanUseWeightUnit(GravityUnits target) => this.UsableWeightUnits.Contains(target);

        /// <summary>
        /// 圧力単位のUsableか確認
        /// </summary>
        /// <param name="current">現在の値</param>
        /// <returns>current がUsableならcurrent。違うなら、UsablePressureUnitsの先頭</returns>
        public PressureUnits GetUsablePressureUnit(PressureUnits current) =>
            this.GetCurrentOrDefault(this.UsablePressureUnits, current);

        /// <summary>
        /// 温度単位のUsableか確認
        /// </summary>
        /// <param name="current">現在の値</param>
        /// <returns>current がUsableならcurrent。違うなら、UsableTemperatureUnitsの先頭</returns>
        public TemperatureUnits GetUsableTemperatureUnit(TemperatureUnits current) =>
            this.GetCurrentOrDefault(this.UsableTemperatureUnits, current);

        /// <summary>
        /// 能力単位のUsableか確認
        /// </summary>
        /// <param name="current">現在の値</param>
        /// <returns>current がUsableならcurrent。違うなら、UsableCapacityUnitsの先頭</returns>
        public PowerUnits GetUsableCapacityUnits(PowerUnits current) =>
            this.GetCurrentOrDefault(this.UsableCapacityUnits, current);

        /// <summary>
        /// 重量単位のUsableか確認
        /// </summary>
        /// <param name="current">現在の値</param>
        /// <returns>current がUsableならcurrent。違うなら、UsableWeightUnitsの先頭</returns>
        public GravityUnits GetUsableWeightUnits(GravityUnits current) =>
            this.GetCurrentOrDefault(this.UsableWeightUnits, current);

        /// <summary>
        /// Assigns every property listed in the initializer to a new object; strings and enums
        /// carry over as values, while the heater is cloned and the unit lists get their own
        /// contents.
        /// </summary>
        public ConnectableEquipmentEntity Clone()
        {
            var o = new ConnectableEquipmentEntity
            {
                No = No,
                FileVersion = FileVersion,
                AllowSystemRenewalCheck = AllowSystemRenewalCheck,
                Type = Type,
                Name = Name,
                Attribute = Attribute,
                Layout = Layout,
                ExpansionAttribute = ExpansionAttribute,
                Extension = Extension,
                OldExtension = OldExtension,
                Display = Display,
                Table = Table,
                Indication = Indication,
                Translate = Translate,
                CheckSheet = CheckSheet,
                Report = Report,
                Eeprom = Eeprom,
                Product = Product,
                Csv = Csv,
                Commissioning = Commissioning,
                CheckCode = CheckCode,
                AllowRefrigerantCheck = AllowRefrigerantCheck,
                BaudRate = BaudRate,
                DataBits = DataBits,
                Parity = Parity,
                StopBits = StopBits,
                HandShake = HandShake,
                Format = Format,
                Voltage = Voltage,
                BackupHeater = BackupHeater?.Clone(),
                MaxOutdoorUnits = MaxOutdoorUnits,
                MaxIndoorUnits = MaxIndoorUnits,
                NewTCCLINK = NewTCCLINK,
                NewLeakDetector = NewLeakDetector,
                OutdoorSheet = OutdoorSheet,
                IndoorJudgeSheet = IndoorJudgeSheet,
                TransferInput = TransferInput,
                TransferTemplate = TransferTemplate,
            };
            // The usable-unit properties have no setter, so they cannot appear in the initializer;
            // their items are appended to the empty lists that the new object's constructor
            // created.
            o.UsablePressureUnits.AddRange(UsablePressureUnits);
            o.UsableTemperatureUnits.AddRange(UsableTemperatureUnits);
            o.UsableCapacityUnits.AddRange(UsableCapacityUnits);
            o.UsableWeightUnits.AddRange(UsableWeightUnits);

            return o;
        }

        /// <summary>
        /// Returns current when candidate contains it, else candidate[0]; e.g. a list [B, A] with
        /// current C gives B. On an empty list candidate[0] throws ArgumentOutOfRangeException, so
        /// each list needs at least one entry before a GetUsable method is called.
        /// </summary>
        private T GetCurrentOrDefault<T>(List<T> candidate, T current) =>
            candidate.Contains(current) ? current : candidate[0];
    }
}
