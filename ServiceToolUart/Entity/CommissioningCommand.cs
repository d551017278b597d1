/*
 * Pairs commissioning commands with message texts for XML loading, and looks up the first entry
 * whose Command matches, returning null when none does.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

[XmlInclude(typeof(CommissioningCommandEntity))]
public class CommissioningCommandCollection : List<CommissioningCommandEntity>
{
    public CommissioningCommandEntity? GetEntity(CommissioningCommand command)
    {
        foreach (var item in this)
            if (item.Command == command)
                return item;

        return null;
    }
}

public class CommissioningCommandEntity
{
    /// <summary>
    /// XmlSerializer omits a member from its output when the member equals its DefaultValue.
    /// </summary>
    [DefaultValue(CommissioningCommand.None)]
    public CommissioningCommand Command { get; set; }

    [DefaultValue("")]
    public string Message { get; set; } = string.Empty;
}
