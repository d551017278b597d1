using System.Collections.Generic;
using System.Linq;

namespace ServiceToolUart.Models.EEPROM
{
    /// <summary>
    /// One row of an error count sheet: an error code and how often it occurred.
    /// </summary>
    public class ErrorCount
    {
        public string Code { get; }
        public string Count { get; }

        public ErrorCount(List<string> row)
        {
            Code = row.ElementAtOrDefault(0) ?? string.Empty;
            Count = row.ElementAtOrDefault(1) ?? string.Empty;
        }
    }
}
