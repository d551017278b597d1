using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// 室内機キャパシティ計数列
    /// </summary>
    public sealed class IndoorCapacity
    {
        /// <summary>
        /// 定格
        /// </summary>
        [XmlAttribute]
        public int Rank { get; set; }

        /// <summary>
        /// 表示単位の能力値
        /// </summary>
        public Power Power { get; set; }

        /// <summary>
        /// 表示単位の冷媒重量
        /// </summary>
        public double Refrigerant { get; set; }
    }

    /// <summary>
    /// 室内機キャパシティ一覧
    /// </summary>
    public sealed class IndoorCapacityCollection : List<IndoorCapacity>
    {
        /// <summary>
        /// Parameterless constructor used by XmlSerializer.
        /// </summary>
        public IndoorCapacityCollection() : base() { }
        public IndoorCapacityCollection(int capacity) : base(capacity) { }
        public IndoorCapacityCollection(IEnumerable<IndoorCapacity> collection) : base(collection) { }
    }

    /// <summary>
    /// 室内モデルエンティティ
    /// </summary>
    public sealed class IndoorModel
    {
        /// <summary>
        /// 機番
        /// </summary>
        [XmlAttribute]
        public int No { get; set; }

        /// <summary>
        /// 冷媒種別
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int Kind { get; set; }

        /// <summary>
        /// 室内名称
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// 室内能力表
        /// </summary>
        /// <remarks>最小能力位置、最大能力位置をモデル名から指定位置から切り出すのでソートして格納する</remarks>
        [XmlArrayItem(ElementName = "Capacity")]
        public IndoorCapacityCollection Capacities { get; private set; } = new();
    }

    /// <summary>
    /// 室内モデル一覧
    /// </summary>
    public sealed class IndoorModelCollection : List<IndoorModel>
    {
        public IndoorModelCollection() : base() { }
        public IndoorModelCollection(int capacity) : base(capacity) { }
        public IndoorModelCollection(IEnumerable<IndoorModel> collection) : base(collection) { }
    }

    /// <summary>
    /// 室外／室内モデル一覧
    /// </summary>
    public sealed class Model
    {
        /// <summary>
        /// 室外モデル一覧
        /// </summary>
        [XmlArrayItem(typeof(OutdoorModel))]
        public OutdoorModelCollection OutdoorModels { get; private set; } = new();

        /// <summary>
        /// 室内モデル一覧
        /// </summary>
        [XmlArrayItem(typeof(IndoorModel))]
        public IndoorModelCollection IndoorModels { get; private set; } = new();
    }

    /// <summary>
    /// 室外機キャパシティ計数列
    /// </summary>
    public sealed class OutdoorCapacity
    {
        /// <summary>
        /// 機番
        /// </summary>
        [XmlAttribute]
        public int No { get; set; }

        /// <summary>
        /// 機種名称
        /// </summary>
        public string Name { get; set; } = "";

        /// <summary>
        /// 表示単位の能力値
        /// </summary>
        public Power Power { get; set; }

        /// <summary>
        /// 冷媒重量
        /// </summary>
        public double Refrigerant { get; set; }

        /// <summary>
        /// 冷媒重量
        /// </summary>
        [XmlArrayItem("Refrigerant")]
        public CapacityRefrigerant[] Refrigerants { get; set; }

        /// <summary>
        /// 冷媒重量の設定値を能力ごとに指定できるか
        /// </summary>
        public bool SelectableRefrigerantPerCapacity { get; set; }

        /// <summary>
        /// 冷媒重量の設定値をAll fresh air intakeで選択できるか
        /// </summary>
        public bool SelectableAllFAIntake { get; set; }

        /// <summary>
        /// 自動計算時の係数
        /// </summary>
        public CapacityCoefficient Coefficient { get; set; }

        #region Methods

        /// <summary>
        /// 指定した冷媒種別か判断
        /// </summary>
        /// <param name="kind">冷媒種別</param>
        /// <returns>指定した冷媒種別</returns>
        public bool HasKindRefrigerant(int kind = 0)
        {
            // With no per-kind entries, only kind 0 counts as present, and the single Refrigerant
            // value stands for it. Once entries exist, kind 0 must be listed like any other kind.
            if (Refrigerants.IsEmpty())
            {
                return kind == 0;
            }

            return Refrigerants.Any(x => x.Kind == kind);
        }

        /// <summary>
        /// 指定した冷媒種別から、冷媒量を取得
        /// </summary>
        /// <param name="kind">冷媒種別</param>
        /// <returns>冷媒量</returns>
        public double? GetRefrigerant(int kind = 0)
        {
            // Same rule as HasKindRefrigerant. Without per-kind entries, kind 0 returns
            // Refrigerant and any other kind returns null.
            if (Refrigerants.IsEmpty())
            {
                if (kind != 0)
                    return null;
                return Refrigerant;
            }
            // With entries present, Refrigerant is ignored and the first entry of the requested
            // kind supplies the value. Later entries with the same kind are never read.
            return Refrigerants.FirstOrDefault(x => x.Kind == kind).GetOrDefault(x => x.Value);
        }
        #endregion
    }

    /// <summary>
    /// 室外機キャパシティ計数値の冷媒設定値
    /// </summary>
    public sealed class CapacityRefrigerant
    {
        /// <summary>
        /// 冷媒種別
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int Kind { get; set; } = 0;

        /// <summary>
        /// 各種制限等を考慮した標準値
        /// </summary>
        [XmlAttribute]
        public double Value { get; set; } = 0;
    }

    /// <summary>
    /// キャパシティから冷媒重量を計算する際の係数を規定
    /// </summary>
    public sealed class CapacityCoefficient
    {
        /// <summary>
        /// 計算した冷媒重量を切り上げ／切り捨て判定するための係数
        /// </summary>
        [XmlAttribute]
        public double Standard { get; set; } = int.MinValue;

        /// <summary>
        /// All fresh air intakeの場合に、計算した冷媒重量を切り上げ／切り捨て判定するための係数
        /// </summary>
        [XmlAttribute]
        public double AllFreshAir { get; set; } = int.MaxValue;

        /// <summary>
        /// 切り上げ／切り捨て判定のための係数を返す
        /// </summary>
        /// <param name="selectedAllFreshAir">
        /// All fresh air intakeモードであるか
        /// ※冷媒重量表でAll fresh air intakeをサポートしているかは判定に含まない
        /// </param>
        /// <returns>係数</returns>
        public double SuitableValue(bool selectedAllFreshAir = false)
        {
            // Chooses only by the flag and does not consult SelectableAllFAIntake. If the
            // attributes are absent, Standard stays at int.MinValue and AllFreshAir at
            // int.MaxValue.
            return selectedAllFreshAir ? this.AllFreshAir : this.Standard;
        }
    }

    /// <summary>
    /// 室外機キャパシティラインエンティティの一覧
    /// </summary>
    public sealed class OutdoorCapacityCollection : List<OutdoorCapacity>
    {
        /// <summary>
        /// Parameterless constructor used by XmlSerializer.
        /// </summary>
        public OutdoorCapacityCollection() : base() { }
        public OutdoorCapacityCollection(int capacity) : base(capacity) { }
        public OutdoorCapacityCollection(IEnumerable<OutdoorCapacity> collection) : base(collection) { }
    }

    /// <summary>
    /// 室外機キャパシティグループエンティティ
    /// </summary>
    public sealed class OutdoorCapacityGroup
    {
        /// <summary>
        /// 冷凍機番
        /// </summary>
        [XmlAttribute]
        public int No { get; set; }

        /// <summary>
        /// 電源の相数
        /// </summary>
        public int PhaseSystem { get; set; } = 3;

        /// <summary>
        /// ID番号の変換方式
        /// </summary>
        /// <remarks>internalの場合がある</remarks>
        public Endian Endian { get; set; }

        /// <summary>
        /// 反映時に加算するオリジナル情報
        /// </summary>
        public CapacityExtension? Extensions { get; set; }

        #region 機種互換テーブルに利用
        /// <summary>
        /// 互換性のある機種No一覧
        /// </summary>
        /// <remarks>値指定がない場合は EEPROM情報、冷凍機番を参照するそれ自身の情報＋互換性のある機種番号一覧を利用する</remarks>
        [XmlArray("Compatibility")]
        [XmlArrayItem("No", typeof(int))]
        public List<int> CompatibilityNo { get; set; }
        #endregion

        /// <summary>
        /// ファン数
        /// </summary>
        public int FanCount { get; set; } = 2;

        /// <summary>
        /// 能力表示単位
        /// </summary>
        public string Display { get; set; } = "";

        /// <summary>
        /// 能力表
        /// </summary>
        public string Table { get; set; } = "";

        /// <summary>
        /// 室外能力列
        /// </summary>
        /// <remarks>
        /// 常に値が存在している
        /// </remarks>
        [XmlArrayItem(ElementName = "Capacity")]
        public OutdoorCapacityCollection Capacities { get; set; } = new();
    }

    /// <summary>
    /// 室外機キャパシティグループエンティティの一覧
    /// </summary>
    public sealed class OutdoorCapacityGroupCollection : List<OutdoorCapacityGroup>
    {
        /// <summary>
        /// Parameterless constructor used by XmlSerializer.
        /// </summary>
        public OutdoorCapacityGroupCollection() : base() { }
        public OutdoorCapacityGroupCollection(int capacity) : base(capacity) { }
        public OutdoorCapacityGroupCollection(IEnumerable<OutdoorCapacityGroup> collection) : base(collection) { }
    }
}
