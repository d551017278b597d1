/*
 * Holds the text settings that say how many copies of an indication item to generate. They also
 * say how far each copy's title, name, address, order, sub-parameters, position, grid cell and
 * animation move from the copy before it. Each step is stored as a string and converted to numbers
 * on every read of the matching Actual property. IndicationItem.GetInflatedItems reads these
 * values when it expands an item.
 */
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class IndicationInflate : ICloneable, IEquatable<IndicationInflate>
{
    /// <summary>
    /// Shared result for blank multi-step strings, so reading an unset ActualAddressSteps or
    /// ActualSubParameterSteps allocates nothing.
    /// </summary>
    private static readonly int[] _emptyStep = [];

    /// <summary>
    /// Every step string starts as "", matching its DefaultValue attribute, so XmlSerializer leaves
    /// unset steps out of the output.
    /// </summary>
    public IndicationInflate()
    {
        TitleStep = "";
        NameStep = "";
        AddressSteps = "";
        OrderStep = "";
        SubParameterSteps = "";
        LeftStep = "";
        TopStep = "";
        ColumnIndexStep = "";
        RowIndexStep = "";
        AnimationStep = "";
    }

    /// <summary>
    /// Number of items produced by inflation, counting the original; IndicationItem inflates only
    /// when this is 2 or more.
    /// </summary>
    [DefaultValue(0)]
    public int Count { get; set; }

    [DefaultValue("")]
    public string TitleStep { get; set; }
    public int ActualTitleStep => StepToActualValue(TitleStep);

    [DefaultValue("")]
    public string NameStep { get; set; }

    public int ActualNameStep => StepToActualValue(NameStep);

    [DefaultValue("")]
    public string AddressSteps { get; set; }
    public int[] ActualAddressSteps => MultiStepToActualValues(AddressSteps);

    [DefaultValue("")]
    public string OrderStep { get; set; }
    public int ActualOrderStep => StepToActualValue(OrderStep);

    [DefaultValue("")]
    public string SubParameterSteps { get; set; }
    public int[] ActualSubParameterSteps => MultiStepToActualValues(SubParameterSteps);

    [DefaultValue("")]
    public string LeftStep { get; set; }
    public int ActualLeftStep => StepToActualValue(LeftStep);

    [DefaultValue("")]
    public string TopStep { get; set; }

    public int ActualTopStep => StepToActualValue(TopStep);

    [DefaultValue("")]
    public string ColumnIndexStep { get; set; }
    public int ActualColumnIndexStep => StepToActualValue(ColumnIndexStep);

    [DefaultValue("")]
    public string RowIndexStep { get; set; }
    public int ActualRowIndexStep => StepToActualValue(RowIndexStep);

    [DefaultValue("")]
    public string AnimationStep { get; set; }
    public int ActualAnimationStep => StepToActualValue(AnimationStep);

    /// <summary>
    /// Blank or whitespace text yields 0. Text starting with lowercase "0x" goes to
    /// HexStringToInteger. Anything else is parsed as a decimal int with the invariant culture, so
    /// "-1" gives -1 and non-numeric text throws FormatException.
    /// </summary>
    private static int StepToActualValue(string stepString)
    {
        if (string.IsNullOrWhiteSpace(stepString))
        {
            return 0;
        }

        if (stepString.StartsWith("0x"))
        {
            return stepString.HexStringToInteger();
        }
        else
        {
            return int.Parse(stepString, CultureInfo.InvariantCulture);
        }
    }

    private static int[] MultiStepToActualValues(string stepString)
    {
        if (string.IsNullOrWhiteSpace(stepString))
        {
            return _emptyStep;
        }

        // Segments are split on ';' and each is converted on its own, so "1;;-2" becomes [1, 0,
        // -2] because the empty middle segment counts as 0.
        return stepString.Split(';').Select(s => StepToActualValue(s)).ToArray();
    }

    public IndicationInflate Clone()
    {
        return new IndicationInflate()
        {
            Count = Count,
            TitleStep = TitleStep,
            NameStep = NameStep,
            AddressSteps = AddressSteps,
            OrderStep = OrderStep,
            SubParameterSteps = SubParameterSteps,
            LeftStep = LeftStep,
            TopStep = TopStep,
            ColumnIndexStep = ColumnIndexStep,
            RowIndexStep = RowIndexStep,
            AnimationStep = AnimationStep,
        };
    }
    public object CloneableClone() => Clone();

    object ICloneable.Clone() => CloneableClone();

    public override bool Equals(object? obj) => Equals(obj as IndicationInflate);

    public bool Equals(IndicationInflate? other)
    {
        if (other is null)
        {
            return false;
        }

        // Strings are compared ordinally, so steps such as "1" and "01" differ even though both
        // parse to 1.
        return Count.Equals(other.Count)
            && string.Equals(TitleStep, other.TitleStep)
            && string.Equals(NameStep, other.NameStep)
            && string.Equals(AddressSteps, other.AddressSteps)
            && string.Equals(OrderStep, other.OrderStep)
            && string.Equals(SubParameterSteps, other.SubParameterSteps)
            && string.Equals(LeftStep, other.LeftStep)
            && string.Equals(TopStep, other.TopStep)
            && string.Equals(ColumnIndexStep, other.ColumnIndexStep)
            && string.Equals(RowIndexStep, other.RowIndexStep)
            && string.Equals(AnimationStep, other.AnimationStep);
    }

    /// <summary>
    /// Count is left out of the hash; equal objects still hash alike because Equals compares Count
    /// as well as every string used here.
    /// </summary>
    public override int GetHashCode()
    {
        return 31
            ^ (TitleStep is null ? 0 : TitleStep.GetHashCode())
            ^ (NameStep is null ? 0 : NameStep.GetHashCode())
            ^ (AddressSteps is null ? 0 : AddressSteps.GetHashCode())
            ^ (OrderStep is null ? 0 : OrderStep.GetHashCode())
            ^ (SubParameterSteps is null ? 0 : SubParameterSteps.GetHashCode())
            ^ (LeftStep is null ? 0 : LeftStep.GetHashCode())
            ^ (TopStep is null ? 0 : TopStep.GetHashCode())
            ^ (ColumnIndexStep is null ? 0 : ColumnIndexStep.GetHashCode())
            ^ (RowIndexStep is null ? 0 : RowIndexStep.GetHashCode())
            ^ (AnimationStep is null ? 0 : AnimationStep.GetHashCode())
            ;
    }
}
