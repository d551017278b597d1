using System.Collections.Generic;

namespace ServiceToolUart.Models.EEPROM
{
    /// <summary>
    /// One row of the communication history sheet: its header (transmit or receive) and the row's cells.
    /// </summary>
    public class CommunicationHistory
    {
        public string Header { get; set; } = string.Empty;
        public string Values { get; } = string.Empty;

        public CommunicationHistory() { }

        public CommunicationHistory(List<string> row)
        {
            Values = string.Join(" ", row);
        }
    }
}
