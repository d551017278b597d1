/*
 * Finds the first template whose source type matches exactly, case-sensitively, and returns null
 * when none does. Before returning it, the match's format items are sorted in place.
 */
using System.Xml.Serialization;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

[XmlInclude(typeof(TemplateEntity))]
public sealed class TemplateCollection : System.Collections.Generic.List<TemplateEntity>
{
    public TemplateEntity? GetTemplate(string sourceType)
    {
        foreach (var v in this)
        {
            if (string.Equals(v.SourceType, sourceType))
            {
                v.Items.Sort();
                return v;
            }
        }
        return null;
    }
}
