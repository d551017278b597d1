/*
 * Holds default settings for each system type, loaded by XmlSerializer: mode names, air-exchange
 * and hot-water type codes, refrigerant, coefficient, pipe and spec tables, equations, and the
 * quick-entry texts. DefaultsCollection finds the entry for a system type. An entry can hand back
 * a group-specific override from GroupDefaults when a caller-supplied test accepts it. The
 * collection properties are get-only and created empty, so the serializer fills them in place and
 * they start out non-null, while the two arrays are settable and start empty.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// 初期値のコレクションクラスを定義します。
/// </summary>
[XmlInclude(typeof(DefaultsEntity))]
public class DefaultsCollection : List<DefaultsEntity>
{
    /// <summary>
    /// 指定したシステム種別から初期値を取得します。
    /// </summary>
    /// <param name="systemType">システム種別。</param>
    /// <returns>成功したら初期値。できなければnull。</returns>
    public DefaultsEntity? GetDefault(int systemType)
    {
        // The first entry with a matching SystemType wins, so a duplicate system type later in the
        // list is never returned; no match returns null.
        return this.FirstOrDefault(d => d.SystemType == systemType);
    }
}

/// <summary>
/// 初期値クラスを定義します。
/// </summary>
public class DefaultsEntity
{
    /// <summary>
    /// The parameterless constructor lets XmlSerializer create instances, and every member keeps
    /// its initializer.
    /// </summary>
    public DefaultsEntity()
    {
    }

    /// <summary>
    /// Sets only SystemType; every other member keeps its initial empty or zero value.
    /// </summary>
    public DefaultsEntity(int systemType)
    {
        SystemType = systemType;
    }

    /// <summary>
    /// システム種別を取得・設定します。
    /// </summary>
    public int SystemType { get; set; }
    /// <summary>
    /// 冷房モード名を取得・設定します。
    /// </summary>
    public string CoolModeName { get; set; } = string.Empty;
    /// <summary>
    /// 暖房モード名を取得・設定します。
    /// </summary>
    public string HeatModeName { get; set; } = string.Empty;
    /// <summary>
    /// 送風モード名を取得・設定します。
    /// </summary>
    public string FanModeName { get; set; } = string.Empty;
    /// <summary>
    /// 全熱交換器の空気質設定値を取得・設定します。
    /// </summary>
    public int ContantsFreshAirConfiguration { get; set; }
    /// <summary>
    /// 同時給排気型の空気質設定値を取得・設定します。
    /// </summary>
    public int AllFreshAirConfiguration { get; set; }
    /// <summary>
    /// 全熱交の給排気タイプのリストを取得・設定します。
    /// </summary>
    [XmlArrayItem(typeof(int))]
    public List<int> FreshAirTypeCode { get; } = new();
    /// <summary>
    /// 同時給排気型の給排気タイプのリストを取得・設定します。
    /// </summary>
    [XmlArrayItem(typeof(int))]
    public List<int> ExchangeTypeCode { get; } = new();
    /// <summary>
    /// 同時給排気型の給排気機能設定値を取得・設定します。
    /// </summary>
    public int ContantsExchangeConfiguration { get; set; }
    /// <summary>
    /// ゾーニング・併用制御の給排気機能設定値を取得・設定します。
    /// </summary>
    public int AllExchangeConfiguration { get; set; }
    /// <summary>
    /// 加湿器付きかどうかを取得・設定します。
    /// </summary>
    public bool HasHumidifier { get; set; }
    /// <summary>
    /// 熱交温度補正係数を取得・設定します。
    /// </summary>
    public double AllFreshAirTC2Correction { get; set; }
    /// <summary>
    /// リビジョン計算式を取得・設定します。
    /// </summary>
    public EquationEntity ReviseEquation { get; set; } = null!;
    /// <summary>
    /// 流量補正角度を取得・設定します。
    /// </summary>
    public double OutdoorHardFlowAngle { get; set; }
    /// <summary>
    /// 流量補正角度を取得・設定します。
    /// </summary>
    public double IndoorHardFlowAngle { get; set; }

    /// <summary>
    /// This property has no initializer, so it reads false unless the loaded XML sets it.
    /// </summary>
    public bool SelectableIndoorRefrigerant { get; set; }

    public CalculateDialogType CalculateDialogType { get; set; }

    /// <summary>
    /// ホットウォータのリストを取得・設定します。
    /// </summary>
    [XmlArrayItem(typeof(int))]
    public List<int> HotwaterTypeCode { get; } = new();

    /// <summary>
    /// 冷媒符号のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Refrigerant", typeof(RefrigerantEntity))]
    public RefrigerantCollection Shipped { get; } = new();

    /// <summary>
    /// 補正冷媒符号のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Refrigerant", typeof(RefrigerantEntity))]
    public RefrigerantCollection Compensation { get; } = new();

    /// <summary>
    /// 不足冷媒符号のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Refrigerant", typeof(RefrigerantEntity))]
    public RefrigerantCollection Shortage { get; } = new();

    /// <summary>
    /// 追加冷媒符号のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Refrigerant", typeof(RefrigerantEntity))]
    public RefrigerantCollection Additional { get; } = new();

    /// <summary>
    /// 冷房時の冷媒量補正係数計算式のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Coefficient", typeof(CoefficientEntity))]
    public CoefficientCollection CoolCoefficient { get; } = new();

    /// <summary>
    /// 暖房時の冷媒量補正係数計算式のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Coefficient", typeof(CoefficientEntity))]
    public CoefficientCollection HeatCoefficient { get; } = new();

    /// <summary>
    /// 冷房時の冷媒量補正係数の式を取得・設定します。
    /// </summary>
    public EquationEntity CoolRelativeEquation { get; set; } = new();

    /// <summary>
    /// 暖房時の冷媒量補正係数の式を取得・設定します。
    /// </summary>
    public EquationEntity HeatRelativeEquation { get; set; } = new();

    /// <summary>
    /// パイプ相当長とパイプ径の変換コレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Pipe", typeof(PipeEntity))]
    public PipeCollection LiquidPipe { get; } = new();

    /// <summary>
    /// 判定仕様コレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Spec", typeof(SpecEntity))]
    public SpecCollection OutdoorSpec { get; } = new();

    /// <summary>
    /// 室内冷媒符号コレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Refrigerant", typeof(IndoorRefrigerantEntity))]
    public IndoorRefrigerantCollection IndoorRefrigerant { get; } = new();

    /// <summary>
    /// 室内冷媒補正符号コレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Refrigerant", typeof(IndoorRefrigerantEntity))]
    public IndoorRefrigerantCollection IndoorRefrigerantCorrective { get; } = new();

    /// <summary>
    /// 計算書かんたん入力テキストのコレクションを取得・設定します
    /// </summary>
    [XmlArrayItem("Item", typeof(CalculateFormulaTextEntity))]
    public List<CalculateFormulaTextEntity> CalculateFormulaTexts { get; } = new();

    /// <summary>
    /// 計算書均圧追加情報を取得設定します。
    /// </summary>
    public string AdditionalInformationOutdoorCombinationUnit { get; set; } = string.Empty;

    /// <summary>
    /// モデルごとのグループ番号のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Model", typeof(ModelGroup))]
    public ModelGroup[] ModelGroup { get; set; } = Array.Empty<ModelGroup>();

    /// <summary>
    /// グループでオーバーライドする初期値のコレクションを取得・設定します。
    /// </summary>
    [XmlArrayItem("Group", typeof(GroupDefaults))]
    public GroupDefaults[] GroupDefaults { get; set; } = Array.Empty<GroupDefaults>();

    public GroupDefaults? GetGroupDefaults(int groupNo)
    {
        // Both a null array and an empty array yield null without searching.
        if (GroupDefaults is null || GroupDefaults.Length == 0) return null;

        // The first group with a matching GroupNo wins; no match also gives null.
        return GroupDefaults.FirstOrDefault(x => x.GroupNo == groupNo);
    }

    /// <summary>
    /// Chooses which settings a group uses. The group entry is returned, as a DefaultsEntity, only
    /// when it exists and selector accepts it; otherwise this entry is returned. For example, if
    /// group 2 has an entry and selector tests one of its values, group 2 gets its own entry when
    /// the test passes and the base defaults when it fails, while group 5, having no entry, gets
    /// the base defaults.
    /// </summary>
    public DefaultsEntity GetGroupOrDefault(int groupNo, Func<GroupDefaults, bool> selector)
    {
        var v = GetGroupDefaults(groupNo);
        if (v is null) return this;
        if (!selector(v)) return this;

        return v;
    }
}
