/*
 * Describes the editor for one transferred item: its kind, format, width, an optional row range,
 * value limits, digit setting, column span and a list of resource items serialized as Resource
 * elements.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public class TransferEditor
{
    public TransferEditorType Type { get; set; }
    public string Format { get; set; }
    public int Width { get; set; }
    public int? TopRow { get; set; }
    public int? BottomRow { get; set; }
    /// <summary>
    /// Both bounds must be set, because a single bound on its own counts as no range.
    /// </summary>
    public bool HasRange => TopRow != null && BottomRow != null;
    [System.ComponentModel.DefaultValue(0)]
    public decimal MinValue { get; set; }
    [System.ComponentModel.DefaultValue(0)]
    public decimal MaxValue { get; set; }
    public string Digit { get; set; }
    public int ColsSpan { get; set; } = 1;

    [XmlArrayItem("Resource", typeof(ResourceItem))]
    public System.Collections.Generic.List<ResourceItem> Items { get; }

    public TransferEditor()
    {
        Items = new System.Collections.Generic.List<ResourceItem>();
    }
}
