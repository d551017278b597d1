/*
 * Holds one row of the operation history sheet as three item and value pairs, taken in order from
 * the first six cells of a cell list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ServiceToolUart.Models.EEPROM
{
    /// <summary>
    /// One row of the operation history sheet: three item names, each followed by its value.
    /// </summary>
    public class OperationHistoryInformation
    {
        public string Item1 { get; }
        public string Value1 { get; }
        public string Item2 { get; }
        public string Value2 { get; }
        public string Item3 { get; }
        public string Value3 { get; }

        /// <summary>
        /// Passes an empty list, so all six properties are empty strings.
        /// </summary>
        public OperationHistoryInformation() : this([]) { }

        /// <summary>
        /// A row shorter than six cells leaves the missing properties empty, and cells after the
        /// sixth are ignored.
        /// </summary>
        public OperationHistoryInformation(List<string> row)
        {
            Item1 = row.ElementAtOrDefault(0) ?? string.Empty;
            Value1 = row.ElementAtOrDefault(1) ?? string.Empty;
            Item2 = row.ElementAtOrDefault(2) ?? string.Empty;
            Value2 = row.ElementAtOrDefault(3) ?? string.Empty;
            Item3 = row.ElementAtOrDefault(4) ?? string.Empty;
            Value3 = row.ElementAtOrDefault(5) ?? string.Empty;
        }
    }
}
