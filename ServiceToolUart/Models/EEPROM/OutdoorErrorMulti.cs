using System.Collections.Generic;
using System.Linq;
using Livet;

namespace ServiceToolUart.Models.EEPROM
{
    /// <summary>
    /// One row of an outdoor error (or notice) history sheet: the item name and its value in each
    /// of the 10 records, newest first; SelectValue is the record chosen for the single view.
    /// </summary>
    public class OutdoorErrorMulti : NotificationObject
    {
        private readonly List<string> _row;

        public string Item => Value(0);
        public string Value1 => Value(1);
        public string Value2 => Value(2);
        public string Value3 => Value(3);
        public string Value4 => Value(4);
        public string Value5 => Value(5);
        public string Value6 => Value(6);
        public string Value7 => Value(7);
        public string Value8 => Value(8);
        public string Value9 => Value(9);
        public string Value10 => Value(10);
        public string SelectValue { get; private set; } = string.Empty;

        public OutdoorErrorMulti() : this([]) { }

        public OutdoorErrorMulti(List<string> row)
        {
            _row = row;
        }

        /// <summary>
        /// Shows record valueNo (1 the latest to 10) as SelectValue.
        /// </summary>
        public void ChangeSelectValue(int valueNo)
        {
            SelectValue = Value(valueNo);
            RaisePropertyChanged(nameof(SelectValue));
        }

        private string Value(int column) => _row.ElementAtOrDefault(column) ?? string.Empty;
    }
}
