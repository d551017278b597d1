/*
 * Holds the settings for writing a file from a template (charset, file name, extension, line
 * comment and quotation marks, separator and source type) together with its format items, in a
 * shape XmlSerializer can read and write.
 */
using System.Xml.Serialization;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class TemplateEntity
{
    /// <summary>
    /// The encoding is resolved from Charset on each read and is not written to XML. An unknown
    /// charset name makes the read throw.
    /// </summary>
    [XmlIgnore]
    public System.Text.Encoding Encoding => System.Text.Encoding.GetEncoding(Charset);
    public string Charset { get; set; } = "utf-8";
    public string FileName { get; set; } = string.Empty;
    public string Extension { get; set; } = string.Empty;
    public string LineComment { get; set; } = string.Empty;
    public string QuatationMark { get; set; } = string.Empty;
    public string Separator { get; set; } = string.Empty;
    public string SourceType { get; set; } = string.Empty;
    /// <summary>
    /// The collection is get-only, and XmlSerializer fills it by adding to the existing instance.
    /// </summary>
    [XmlArrayItem(typeof(FormatEntity))]
    public FormatCollection Items { get; } = new FormatCollection();
}
