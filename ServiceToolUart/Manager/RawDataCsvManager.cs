using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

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

    protected override void OutputBody(StreamWriter writer, FrameBuffer[] buffer, TemplateEntity template)
    {
        // One line per frame: the body format filled with the frame time, as CsvManager does, then
        // every raw byte as two hex digits, joined by the template's separator.
        var strBody = template.Items.GetFormatValue(FormatArea.Body, "-1");
        var strSeparator = template.Items.GetFormatValue(FormatArea.Separator, "-1");
        for (var index = 0; index < buffer.Length; index++)
        {
            var bytes = buffer[index].Value.ToArray().Select(x => x.ToString("X2"));
            writer.WriteLine(string.Join(strSeparator, [strBody.AsFormat(buffer[index].Time.ToString().ToGlobalize(string.Empty)), .. bytes]));
            base.OnProgressChange(Convert.ToInt32((double)(index + 1) / buffer.Length * 100));
        }
    }

    protected override void OutputFooter(StreamWriter writer, TemplateEntity template)
    {
        writer.WriteLine(template.Items.GetFormatValue(FormatArea.Footer, "-1"));
    }
}
