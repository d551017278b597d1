/*
 * Describes one indication: its display and layout settings, the address and order used to locate
 * its value, and its grid and graph placement. It also carries visibility rules and runtime update
 * flags that are not serialized. GetInflatedItems expands an item into a series of stepped copies
 * using its IndicationInflate settings and the static Inflate helpers, which shift strings, range
 * addresses, sub-parameter lists and points. Cloning copies every serialized setting, and equality
 * compares them field by field, list contents included, in order.
 */
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using ServiceToolUart.Controller;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class IndicationItem : ICloneable, IComparable<IndicationItem>, IEquatable<IndicationItem>
{
    [DefaultValue("")]
    public string Title { get; set; } = string.Empty;

    [DefaultValue("")]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Key is built from Title and Name on its first read and then kept for this instance; Title
    /// "Outdoor" with Name "Temp" gives "Outdoor_Temp". Clones start with no cached key.
    /// </summary>
    private string? _key = null;
    public string Key => _key ??= (Title + "_" + Name);

    public IndicationGroup Group { get; set; } = IndicationGroup.Diagram | IndicationGroup.Grid | IndicationGroup.Graph;

    public int No { get; set; }

    [DefaultValue("")]
    public string Animation { get; set; } = string.Empty;

    public Point Point { get; set; } = new Point(0, 0);

    [DefaultValue("")]
    public string Color { get; set; } = string.Empty;

    [DefaultValue(0.0f)]
    public float FontSize { get; set; }

    [DefaultValue("")]
    public string FontColor { get; set; } = string.Empty;

    /// <summary>
    /// These three properties are runtime state only: XmlIgnore keeps them out of serialization,
    /// and only SetUpdateItem and ClearUpdateItem change them.
    /// </summary>
    [DefaultValue(false)]
    [XmlIgnore]
    public bool IsUpdateItem { get; private set; } = false;

    [DefaultValue(0)]
    [XmlIgnore]
    public UpdateItemType UpdateItems { get; private set; } = UpdateItemType.None;

    [DefaultValue("")]
    [XmlIgnore]
    public string UpdateValue { get; private set; } = string.Empty;

    [DefaultValue("")]
    public string Address { get; set; } = string.Empty;

    [DefaultValue("")]
    public string Type { get; set; } = string.Empty;

    public int Order { get; set; }

    [DefaultValue("")]
    public string Column { get; set; } = string.Empty;

    [DefaultValue("")]
    public string Row { get; set; } = string.Empty;
    /// <summary>
    /// Uppercases the text, removes every "H" and parses what remains, so "12h" gives 12, while an
    /// empty or unparsable Column gives -1. RowIndex works the same way on Row.
    /// </summary>
    public int ColumnIndex => string.IsNullOrEmpty(Column) ? -1 : int.TryParse(Column.ToUpper().Replace("H", string.Empty), out int result) ? result : -1;

    public int RowIndex => string.IsNullOrEmpty(Row) ? -1 : int.TryParse(Row.ToUpper().Replace("H", string.Empty), out int result) ? result : -1;

    [DefaultValue("")]
    public string Format { get; set; } = string.Empty;

    /// <summary>
    /// Parsed once on first read and cached; an invalid Format makes CompositeFormat.Parse throw
    /// FormatException at that read.
    /// </summary>
    public CompositeFormat CompositedFormat => _compositedFormat ??= CompositeFormat.Parse(Format);
    private CompositeFormat? _compositedFormat = null;

    [DefaultValue(0)]
    public System.Windows.TextAlignment TextAlign { get; set; }

    [DefaultValue(0)]
    public System.Windows.HorizontalAlignment HeaderAlign { get; set; }

    public VisibleType VisibleType { get; set; }

    public GraphAttribute GraphAttribute { get; set; }

    public List<string> SubParameter { get; set; } = new List<string>();

    [DefaultValue("")]
    public List<string> Links { get; } = new List<string>();

    public SeriesAppearanceEntity SeriesAppearance { get; set; } = new SeriesAppearanceEntity();
    public IndicationInflate InflateSetting { get; set; } = new IndicationInflate();

    /// <summary>
    /// A Count of 0 or 1 means the item stands alone, and GetInflatedItems returns it unchanged.
    /// </summary>
    public bool CanInflate => InflateSetting.Count >= 2;

    public bool IsOutdoor => Title.IsKeyStart("Outdoor");

    public bool IsIndoor => Title.IsKeyStart("Indoor");

    public bool IsRefrigerant => Title.IsKeyStart("Refrigerant");

    public bool IsSystemControl => Title.IsKeyStart("SystemControl");

    /// <summary>
    /// True only for items that are not Outdoor, Indoor, Refrigerant or SystemControl and whose
    /// Name ends with "Count", as IsKeyEnd decides.
    /// </summary>
    public bool IsOtherHighPriority => !IsOutdoor && !IsIndoor && !IsRefrigerant && !IsSystemControl && Name.IsKeyEnd("Count");

    /// <summary>
    /// Lazy iterator: nothing is produced until enumeration, so a caller that replaces its source
    /// list must materialize the results first, as IndicationEntity.Inflate does.
    /// </summary>
    public IEnumerable<IndicationItem> GetInflatedItems()
    {
        if (!CanInflate)
        {
            yield return this;
            yield break;
        }

        // The first output is a clone of this item with its inflate setting reset, so inflating
        // the results again returns them unchanged.
        var topItem = Clone();
        topItem.InflateSetting = new IndicationInflate();
        yield return topItem;

        // Each copy is cloned from the previous one and moved by one more step, read from this
        // item's settings because the clones carry empty ones. With Count 3, Order 10 and
        // OrderStep "2", the Orders come out as 10, 12 and 14.
        for (int i = 2; i <= InflateSetting.Count; i++)
        {
            var item = topItem.Clone();
            item.InflateSetting = new IndicationInflate();
            item.Title = InflateString(item.Title, InflateSetting.ActualTitleStep);
            item.Name = InflateString(item.Name, InflateSetting.ActualNameStep);
            item.Address = InflateAddress(item.Address, InflateSetting.ActualAddressSteps);
            item.Order += InflateSetting.ActualOrderStep;
            item.SubParameter = InflateList(item.SubParameter, InflateSetting.ActualSubParameterSteps);
            item.Point = InflatePoint(item.Point, InflateSetting.ActualLeftStep, InflateSetting.ActualTopStep);
            item.Column = InflateString(item.Column, InflateSetting.ActualColumnIndexStep);
            item.Row = InflateString(item.Row, InflateSetting.ActualRowIndexStep);
            item.Animation = InflateString(item.Animation, InflateSetting.ActualAnimationStep);
            yield return item;
            topItem = item;
        }
    }

    public bool GetVisible(bool hiddenMode)
    {
        if (VisibleType == VisibleType.Both)
        {
            return true;
        }
        if (VisibleType == VisibleType.AllwaysHidden)
        {
            return false;
        }

        // Engineer items show only in hidden mode and User items only outside it; & binds tighter
        // than |, so each type test pairs with its own mode test, and any other VisibleType gives
        // false.
        return VisibleType == VisibleType.Engineer & hiddenMode
            | VisibleType == VisibleType.User & !hiddenMode;
    }

    public bool HasGraphAttribute(GraphAttribute flag) => GraphAttribute.HasFlag(flag);

    public bool IsMatch(IEnumerable<string> tags)
    {
        // True when Links holds no non-empty string, so ["", ""] matches any tags; otherwise at
        // least one link must equal a tag, so ["A"] against ["B"] is false.
        return Links.Any(s => !string.IsNullOrEmpty(s)) is false || Links.Intersect(tags).Any();
    }

    public void SetUpdateItem(UpdateItemType type, string value = "")
    {
        // Flags accumulate across calls until ClearUpdateItem; the value is stored only when type
        // is exactly Value, not when Value is combined with another flag.
        UpdateItems |= type;
        if (type == UpdateItemType.Value)
        {
            UpdateValue = value;
        }
        IsUpdateItem = true;
    }

    public void ClearUpdateItem()
    {
        UpdateItems = UpdateItemType.None;
        UpdateValue = string.Empty;
        IsUpdateItem = false;
    }

    public IndicationItem Clone() => (IndicationItem)CloneableClone();

    private object CloneableClone()
    {
        // Update state and the cached key and format are not copied, so a clone starts with no
        // pending update. SeriesAppearance and InflateSetting are cloned, and both lists are
        // refilled with the same strings.
        var model = new IndicationItem
        {
            No = No,
            Title = Title,
            Name = Name,
            Group = Group,
            Animation = Animation,
            Point = new Point(Point.X, Point.Y),
            Color = Color,
            FontSize = FontSize,
            FontColor = FontColor,
            Address = Address,
            Type = Type,
            Format = Format,
            Order = Order,
            Column = Column,
            Row = Row,
            TextAlign = TextAlign,
            HeaderAlign = HeaderAlign,
            VisibleType = VisibleType,
            GraphAttribute = GraphAttribute,
            SeriesAppearance = SeriesAppearance.Clone(),
            InflateSetting = InflateSetting.Clone(),
        };

        model.Links.AddRange(Links);
        model.SubParameter.AddRange(SubParameter);

        return model;
    }

    object ICloneable.Clone() => CloneableClone();

    public override string ToString() => Name;

    public int CompareTo(IndicationItem? other)
    {
        ArgumentNullException.ThrowIfNull(other, nameof(other));
        return No.CompareTo(other.No);
    }

    public override bool Equals(object? obj) => obj is IndicationItem member && Equals(member);

    public bool Equals(IndicationItem? other)
    {
        if (other is null)
        {
            return false;
        }

        // List contents are compared element by element in order before the other fields, so the
        // same links in a different order make two items unequal.
        if (this.SubParameter.Count != other.SubParameter.Count)
        {
            return false;
        }

        for (int i = 0; i <= this.SubParameter.Count - 1; i++)
        {
            if (!string.Equals(this.SubParameter[i], other.SubParameter[i]))
            {
                return false;
            }
        }

        if (this.Links.Count != other.Links.Count)
        {
            return false;
        }

        for (int i = 0; i <= this.Links.Count - 1; i++)
        {
            if (!string.Equals(this.Links[i], other.Links[i]))
            {
                return false;
            }
        }

        return No.Equals(other.No)
            & Name.Equals(other.Name)
            & Title.Equals(other.Title)
            & Group.Equals(other.Group)
            & Animation.Equals(other.Animation)
            & Point.Equals(other.Point)
            & Color.Equals(other.Color)
            & FontSize.Equals(other.FontSize)
            & FontColor.Equals(other.FontColor)
            & Address.Equals(other.Address)
            & Type.Equals(other.Type)
            & Order.Equals(other.Order)
            & Column.Equals(other.Column)
            & Row.Equals(other.Row)
            & Format.Equals(other.Format)
            & TextAlign.Equals(other.TextAlign)
            & HeaderAlign.Equals(other.HeaderAlign)
            & VisibleType.Equals(other.VisibleType)
            & GraphAttribute.Equals(other.GraphAttribute)
            & SeriesAppearance.Equals(other.SeriesAppearance)
            & InflateSetting.Equals(other.InflateSetting)
            ;
    }

    public override int GetHashCode()
    {
        // Lists are folded with XOR, so order does not change the hash and a string that appears
        // twice cancels itself out. InflateSetting is left out, which still keeps equal items
        // hashing alike.
        int list_hash = 0;

        foreach (var s in SubParameter)
        {
            list_hash ^= s.GetHashCode();
        }

        foreach (var s in Links)
        {
            list_hash ^= s.GetHashCode();
        }

        return list_hash
            ^ No.GetHashCode()
            ^ Name.GetHashCode()
            ^ Title.GetHashCode()
            ^ Group.GetHashCode()
            ^ Animation.GetHashCode()
            ^ Point.GetHashCode()
            ^ Color.GetHashCode()
            ^ FontSize.GetHashCode()
            ^ FontColor.GetHashCode()
            ^ Address.GetHashCode()
            ^ Type.GetHashCode()
            ^ Order.GetHashCode()
            ^ Column.GetHashCode()
            ^ Row.GetHashCode()
            ^ Format.GetHashCode()
            ^ TextAlign.GetHashCode()
            ^ HeaderAlign.GetHashCode()
            ^ VisibleType.GetHashCode()
            ^ GraphAttribute.GetHashCode()
            ^ SeriesAppearance.GetHashCode()
        ;
    }

    public static bool operator ==(IndicationItem? x, IndicationItem? y)
    {
        if (x is not null)
        {
            return x.Equals(y);
        }

        return y is null;
    }

    public static bool operator !=(IndicationItem? x, IndicationItem? y)
    {
        return !(x == y);
    }

    /// <summary>
    /// Applies Increment inflateValue times when it is positive and Decrement that many times when
    /// it is negative. For -2 the loop runs with i = -2 and -1, giving two decrements, and 0
    /// returns the input as is.
    /// </summary>
    public static string InflateString(string baseString, int inflateValue)
    {
        if (inflateValue == 0)
        {
            return baseString;
        }

        var source = baseString;
        if (inflateValue > 0)
        {
            for (int i = 1; i <= inflateValue; i++)
            {
                source = source.Increment();
            }

            return source;
        }
        else
        {
            for (int i = inflateValue; i <= -1; i++)
            {
                source = source.Decrement();
            }

            return source;
        }
    }

    public static string InflateAddress(string baseAddress, int[] inflateValues)
    {
        if (inflateValues.Length == 0)
        {
            return baseAddress;
        }

        // Parts may be separated by ';' or ','; their count must equal the number of steps,
        // otherwise ArgumentException is thrown before any part changes.
        var addressHex = baseAddress.Split([';', ',']);
        if (addressHex.Length != inflateValues.Length)
        {
            throw new ArgumentException("アドレスと増分の個数が一致していません。");
        }

        for (int i = 0; i <= addressHex.Length - 1; i++)
        {
            var addressHexItem = addressHex[i];
            var step = inflateValues[i];
            // Fully qualified to pick the controller's Range rather than System.Range. Start and
            // final bytes both move by step while the bit positions stay, and a part written with
            // "0x" is written back with ToString(16), others with ToString(10).
            var range = global::ServiceToolUart.Controller.Range.Parse(addressHexItem);
            range = new global::ServiceToolUart.Controller.Range(range.StartByte + step, range.StartBit, range.FinalByte + step, range.FinalBit);
            addressHex[i] = addressHexItem.StartsWith("0x") ? range.ToString(16) : range.ToString(10);
        }

        if (addressHex.Length == 1)
        {
            return addressHex[0];
        }
        else
        {
            // Rebuilds the text with the original separators. For "A;B,C" the separators are ';'
            // and ','; Zip pairs them with the first two parts, and the last part is appended, so
            // the shifted parts keep the same layout.
            var separators = baseAddress.Where(c => c == ';' || c == ',');
            return addressHex.Zip(separators, (x, y) => x + y).Concat([addressHex.Last()]).Aggregate((x, y) => x + y);
        }

    }

    public static List<string> InflateList(List<string> baseList, int[] inflateValues)
    {
        // An empty list or no steps returns baseList itself, not a copy; otherwise the counts must
        // match or ArgumentException is thrown.
        if (baseList.Count == 0 || inflateValues.Length == 0)
        {
            return baseList;
        }

        if (baseList.Count != inflateValues.Length)
        {
            throw new ArgumentException("項目と増分の個数が一致していません。");
        }

        // Entries starting with "0x" are shifted as single-part addresses and others are stepped
        // as strings, each with the step at its own index.
        return baseList.Select((value, i) => value.StartsWith("0x") ? InflateAddress(value, [inflateValues[i]]) : InflateString(value, inflateValues[i])).ToList();
    }

    public static Point InflatePoint(Point basePoint, int leftInflate, int topInflate)
    {
        // Point is a struct, so Offset changes only the local copy; (10, 20) with steps 5 and -3
        // gives (15, 17).
        Point pt = basePoint;
        pt.Offset(leftInflate, topInflate);
        return pt;
    }
}
