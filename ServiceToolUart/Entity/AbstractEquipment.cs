using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// 機器情報に対する基本的な機能を提供する抽象クラスを表します。
/// </summary>
public abstract class AbstractEquipment : IComparable<AbstractEquipment>, IEquatable<AbstractEquipment>
{
    /// <summary>
    /// 機器番号を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public System.Int32 No { get; set; }
    /// <summary>
    /// 機器種別を取得または設定します。
    /// </summary>
    [XmlAttribute]
    public EquipmentType Type { get; set; }
    /// <summary>
    /// 有効フラグ。<see langword="true" />の場合、有効。
    /// </summary>
    [XmlAttribute]
    [DefaultValue(false)]
    public System.Boolean Enabled { get; set; }
    /// <summary>
    /// 機器名を取得または設定します。
    /// </summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// 機器情報レイアウトを取得または設定します。
    /// </summary>
    public string Layout { get; set; } = string.Empty;
    /// <summary>
    /// 冷媒種別を取得または設定します。
    /// </summary>
    [DefaultValue(RefrigerantType.R410A)]
    public RefrigerantType Refrigerant { get; set; }
    /// <summary>
    /// 機器情報属性を取得または設定します。
    /// </summary>
    public EquipmentAttribute Attribute { get; set; }
    /// <summary>
    /// 機器にレイアウトが存在するかどうかを表す値を取得します。
    /// </summary>
    /// <value>レイアウトが存在する場合は <see langword="true" />、存在しない場合は<see langword="false" />。</value>
    public System.Boolean HasLayout
    {
        get
        {
            return !string.IsNullOrEmpty(Layout);
        }
    }
    /// <summary>
    /// 機器拡張情報を取得または設定します。
    /// </summary>
    [DefaultValue(EquipmentExpansionAttribute.None)]
    public EquipmentExpansionAttribute ExpansionAttribute { get; set; }

    /// <summary>
    /// 現在の値を表す文字列を返します。
    /// </summary>
    /// <returns>現在の値を表す <see cref="String" />オブジェクト。</returns>
    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// 指定されたオブジェクトと現在のインスタンスを比較します。
    /// </summary>
    /// <param name="other">現在のインスタンスと比較するオブジェクト。</param>
    /// <returns>現在のインスタンスと比較対象のオブジェクトとが同一であれば0、
    /// 現在のインスタンスの方が小さい場合は負の値、
    /// 現在のインスタンスの方が大きい場合は正の値。</returns>
    /// <exception cref="ArgumentNullException"><paramref name="other"/>は<see langword="null" /></exception>
    public System.Int32 CompareTo(AbstractEquipment other)
    {
        // A null argument throws instead of sorting first.
        ArgumentNullException.ThrowIfNull(other);
        // Ordering uses only Name, so two items that are not equal can still compare as 0.
        return Name.CompareTo(other.Name);
    }

    /// <summary>
    /// 指定されたオブジェクトが現在のインスタンスと等しいかどうかを確認します。
    /// </summary>
    /// <param name="obj">現在のインスタンスと比較するオブジェクト。</param>
    /// <returns>指定されたオブジェクトが現在のインスタンスと等しい場合は<see langword="true" />、
    /// そうでない場合は<see langword="false" />。</returns>
    public override bool Equals(object obj)
    {
        // Anything that is not an AbstractEquipment, including null, is never equal.
        return obj is AbstractEquipment && Equals((AbstractEquipment)obj);
    }

    /// <summary>
    /// 指定されたオブジェクトが現在のインスタンスと等しいかどうかを確認します。
    /// </summary>
    /// <param name="other">現在のインスタンスと比較するオブジェクト。</param>
    /// <returns>指定されたオブジェクトが現在のインスタンスと等しい場合は<see langword="true" />、
    /// そうでない場合は<see langword="false" />。</returns>
    public bool Equals(AbstractEquipment other)
    {
        if (other is null)
            return false;

        // Equality uses No, Type, Enabled, Name and Layout; Refrigerant, Attribute and
        // ExpansionAttribute are ignored. The non-short-circuit & evaluates every term, so a null
        // Name or Layout throws.
        return (No.Equals(other.No)
             & Type.Equals(other.Type)
             & Enabled.Equals(other.Enabled)
             & Name.Equals(other.Name)
             & Layout.Equals(other.Layout));
    }

    /// <summary>
    /// 指定された基本機器属性が機器情報属性に含まれているかを調べます。
    /// </summary>
    /// <param name="target">調べる基本機器属性。</param>
    /// <returns>指定された基本機器属性が機器情報属性に含まれている場合は<see langword="true" />、
    /// そうでない場合は<see langword="false" />。</returns>
    public bool GetHasAttribute(EquipmentAttribute target)
    {
        // True only when every flag in target is set; a target with no flags always matches.
        return ((Attribute & target) == target);
    }

    /// <summary>
    /// このインスタンスのハッシュコードを返します。
    /// </summary>
    /// <returns>このインスタンスのハッシュコード。</returns>
    public override int GetHashCode()
    {
        // The hash uses the same five fields as Equals, so equal objects hash equally; a null Name
        // or Layout throws here too.
        return (No.GetHashCode()
                ^ Type.GetHashCode()
                ^ Enabled.GetHashCode()
                ^ Name.GetHashCode()
                ^ Layout.GetHashCode());
    }

    /// <summary>
    /// 同値演算子です。
    /// </summary>
    /// <param name="x"><see cref="AbstractEquipment"/> オブジェクト。</param>
    /// <param name="y"><see cref="AbstractEquipment"/> オブジェクト。</param>
    /// <returns>等しい場合は<see langword="true" />。</returns>
    public static bool operator ==(AbstractEquipment x, AbstractEquipment y)
    {
        // With a non-null left side, Equals decides. Otherwise the result is true only when both
        // sides are null.
        if (x is AbstractEquipment)
            return x.Equals(y);
        return y is null;
    }

    /// <summary>
    /// 非同値演算子です。
    /// </summary>
    /// <param name="x"><see cref="AbstractEquipment"/> オブジェクト。</param>
    /// <param name="y"><see cref="AbstractEquipment"/> オブジェクト。</param>
    /// <returns>等しくない場合は<see langword="true" />。</returns>
    public static bool operator !=(AbstractEquipment x, AbstractEquipment y) => !(x == y);
}
