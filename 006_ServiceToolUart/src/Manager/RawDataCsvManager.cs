using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager;

public class RawDataCsvManager : AbstractCsvManager
{
    protected override string TemplateKey
    {
        get => "Raw";
    }

    protected override void OutputHeader(StreamWriter writer, TemplateEntity template)
    {
        // The raw-data header and footer both use the format entry keyed "-1" from the "Raw"
        // template.
        writer.WriteLine(template.Items.GetFormatValue(FormatArea.Header, "-1"));
    }

    protected override void OutputFooter(StreamWriter writer, TemplateEntity template)
    {
        writer.WriteLine(template.Items.GetFormatValue(FormatArea.Footer, "-1"));
    }
}
