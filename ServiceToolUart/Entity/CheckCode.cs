/*
 * Defines a check-code entry with descriptive texts, an IpduData and a title, plus a list type
 * used to load such entries from XML. Setting Title also refreshes HasTitle, which is excluded
 * from XML, so it is rebuilt whenever the serializer assigns Title. Entries sort by Code alone,
 * while equality and the hash take in every stored field, including Ipdu and Title. Clone builds a
 * new entry through the same setters and assigns it Ipdu.Clone() instead of the existing IpduData
 * instance.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

[XmlInclude(typeof(CheckCodeEntity))]
public class CheckCodeCollection : List<CheckCodeEntity>
{
}

/// <summary>
/// 異常チェックコードクラスを定義します。
/// </summary>
public class CheckCodeEntity : ICloneable, IComparable<CheckCodeEntity>, IEquatable<CheckCodeEntity>
{
    /// <summary>
    /// Backing field for Title; it starts empty, so HasTitle begins false without the setter
    /// running.
    /// </summary>
    private string title = string.Empty;

    private IpduData _ipdu;

    public CheckCodeEntity()
    {
        // Ipdu is non-null from construction on, and the setter below rejects null after that.
        Ipdu = new IpduData();
    }

    public string Title
    {
        get { return title; }
        set 
        {
            // HasTitle is computed from the incoming value: null or empty gives false, while "Fan"
            // gives true.
            HasTitle = !string.IsNullOrEmpty(value);
            title = value; 
        }
    }

    /// <summary>
    /// タイトルを持っているかどうかを取得します。
    /// </summary>
    [XmlIgnore]
    public bool HasTitle { get; private set; }

    /// <summary>
    /// 異常チェックコードを取得・設定します。
    /// </summary>
    public string Code { get; set; } = string.Empty;
    /// <summary>
    /// 異常状態を取得・設定します。
    /// </summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// 異常検知機器を取得・設定します。
    /// </summary>
    public string DetectedDevice { get; set; } = string.Empty;
    /// <summary>
    /// 判定方法を取得・設定します。
    /// </summary>
    public string DeterminingMethod { get; set; } = string.Empty;
    /// <summary>
    /// ソフトのチェック内容を取得・設定します。
    /// </summary>
    public string CheckContents { get; set; } = string.Empty;
    /// <summary>
    /// IPDUデータを取得・設定します。
    /// </summary>
    public IpduData Ipdu
    {
        get { return _ipdu; }
        // Null raises ArgumentNullException, which keeps Ipdu non-null for Equals, GetHashCode and
        // Clone.
        set { _ipdu = value ?? throw new ArgumentNullException(nameof(value)); }
    }

    /// <summary>
    /// 異常チェックコードクラスのインスタンスを複製します。
    /// </summary>
    /// <returns>複製されたクラス。</returns>
    public CheckCodeEntity Clone()
    {
        return (CheckCodeEntity)CloneableClone();
    }

    public int CompareTo(CheckCodeEntity? other)
    {
        if (other is null) throw new ArgumentNullException(nameof(other));

        // Only Code decides the order, using the culture-sensitive string CompareTo.
        return Code.CompareTo(other.Code);
    }

    public override bool Equals(object? obj)
    {
        return obj is CheckCodeEntity other && Equals(other);
    }

    public bool Equals(CheckCodeEntity? other)
    {
        if (other is null) return false;

        // Two entries count as equal when every field matches. Every field added to
        // GetHashCode should also be compared here.
        return Code == other.Code &&
            Name == other.Name &&
            DetectedDevice == other.DetectedDevice &&
            DeterminingMethod == other.DeterminingMethod &&
            CheckContents == other.CheckContents &&
            Equals(Ipdu, other.Ipdu) &&
            Title == other.Title;
    }
    
    public override int GetHashCode()
    {
        // XOR of the field hashes; equal entries produce the same value because Equals compares
        // these same fields.
        return
            Code.GetHashCode() ^
            Name.GetHashCode() ^
            DetectedDevice.GetHashCode() ^
            DeterminingMethod.GetHashCode() ^
            CheckContents.GetHashCode() ^
            Ipdu.GetHashCode() ^
            Title.GetHashCode();
    }

    #region operator

    public static bool operator ==(CheckCodeEntity? x, CheckCodeEntity? y)
    {
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(CheckCodeEntity? x, CheckCodeEntity? y)
    {
        return !(x == y);
    }

    #endregion

    private object CloneableClone()
    {
        // Title goes through its setter here, so the copy's HasTitle is recomputed to match.
        return new CheckCodeEntity
        {
            Title = Title,
            Code = Code,
            Name = Name,
            DetectedDevice = DetectedDevice,
            DeterminingMethod = DeterminingMethod,
            CheckContents = CheckContents,
            Ipdu = Ipdu.Clone()
        };
    }

    object ICloneable.Clone()
    {
        return CloneableClone();
    }
}
