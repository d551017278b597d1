/*
 * A property bag of three object values and three nullable flags. It has constructors for common
 * subsets and a field-by-field copy.
 */
namespace ServiceToolUart;

/// <summary>
/// このクラスはアプリケーションリソースからプロパティを包括する際に利用します。
/// </summary>
public class ResourceItem : ICloneable
{
    /// <summary>
    /// Content, Description and Value stay null unless a constructor or setter assigns them, and
    /// the three flags stay null unless set.
    /// </summary>
    public object Content { get; set; } = null!;

    public object Description { get; set; } = null!;

    public object Value { get; set; } = null!;

    public bool? Enabled { get; set; }

    public bool? Visible { get; set; }

    public bool? Selected { get; set; }

    public ResourceItem()
    {
    }

    public ResourceItem(object content) =>
        Content = content;

    public ResourceItem(object content, object value)
    {
        Content = content;
        Value = value;
    }

    /// <summary>
    /// This is the only constructor that sets Description.
    /// </summary>
    public ResourceItem(object content, object description, object value)
    {
        Content = content;
        Description = description;
        // The clone methods copy these same references into a new instance, so the copy and the
        // original share the objects held in Content, Description and Value.
        Value = value;
    }

    /// <summary>
    /// このインスタンスのコピーを生成して返します。
    /// </summary>
    public ResourceItem Clone() => (ResourceItem)CloneableClone();

    /// <summary>
    /// ICloneable.Clone メソッドの実装です。
    /// </summary>
    private object CloneableClone() => new ResourceItem
    {
        Content = Content,
        Description = Description,
        Value = Value,
        Enabled = Enabled,
        Visible = Visible,
        Selected = Selected,
    };

    /// <summary>
    /// このインスタンスのコピーを生成して返します。
    /// </summary>
    object ICloneable.Clone() => CloneableClone();
}
