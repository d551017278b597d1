/*
 * Holds one compare row for a graph, built on Livet's NotificationObject: a name, label, graph
 * value and twenty numbered fragment slots. Values written through SetFragmentValue are shifted
 * down by FragmentLow, and only that method raises change notifications; direct property sets
 * raise none. Format is parsed lazily into a cached CompositeFormat on first read of
 * CompositedFormat.
 */
using Livet;
using System.Text;

namespace ServiceToolUart.Models
{
    public class GraphCompareData : NotificationObject
    {
        /// <summary>
        /// Cache for CompositedFormat; null until the first read, then never reset by this class.
        /// </summary>
        private CompositeFormat _compositedFormat;

        public string Name { get; set; }
        public string Row { get; set; }
        public string Column { get; set; }
        public string Format { get; set; }
        public int Order{ get; set; }
        public string Label { get; set; }

        /// <summary>
        /// Plain auto-properties: assigning any of these directly raises no PropertyChanged, so
        /// bound views only see changes that SetFragmentValue announces.
        /// </summary>
        public double GraphValue { get; set; }
        public double FragmentValue1 { get; set; }
        public double FragmentValue2 { get; set; }
        public double FragmentValue3 { get; set; }
        public double FragmentValue4 { get; set; }
        public double FragmentValue5 { get; set; }
        public double FragmentValue6 { get; set; }
        public double FragmentValue7 { get; set; }
        public double FragmentValue8 { get; set; }
        public double FragmentValue9 { get; set; }
        public double FragmentValue10 { get; set; }
        public double FragmentValue11 { get; set; }
        public double FragmentValue12 { get; set; }
        public double FragmentValue13 { get; set; }
        public double FragmentValue14 { get; set; }
        public double FragmentValue15 { get; set; }
        public double FragmentValue16 { get; set; }
        public double FragmentValue17 { get; set; }
        public double FragmentValue18 { get; set; }
        public double FragmentValue19 { get; set; }
        public double FragmentValue20 { get; set; }
        /// <summary>
        /// Offset subtracted from each value given to SetFragmentValue; changing it later does not
        /// adjust values already stored.
        /// </summary>
        public double FragmentLow { get; set; }

        /// <summary>
        /// Parses Format on the first read only, so later changes to Format are not reflected.
        /// CompositeFormat.Parse throws ArgumentNullException if Format is null and FormatException
        /// if it is not a valid composite format string.
        /// </summary>
        public CompositeFormat CompositedFormat => 
            _compositedFormat ?? (_compositedFormat = CompositeFormat.Parse(Format));

        /// <summary>
        /// Resets Name and Label to empty and GraphValue to NaN without raising notifications; the
        /// fragment slots and FragmentLow keep their values.
        /// </summary>
        public void DataClear()
        {
            Name = string.Empty;
            Label = string.Empty;
            GraphValue = double.NaN;
        }

        /// <summary>
        /// Index is 1-based and covers 1 to 20; any other index stores nothing and no fragment
        /// notification is raised.
        /// </summary>
        public void SetFragmentValue(int index, double value)
        {
            // Example: with FragmentLow 10, SetFragmentValue(3, 25) stores 15 in FragmentValue3.
            value -= FragmentLow;
            // Raised before the switch, so Label consumers are notified on every call, including
            // calls whose index matches no slot.
            RaisePropertyChanged(nameof(Label));
            switch (index)
            {
                // Each case assigns the matching slot and then raises that property's own change
                // notification, so only the one updated slot is re-read by bindings.
                case 1:
                    FragmentValue1 = value;
                    RaisePropertyChanged(nameof(FragmentValue1));
                    break;
                case 2:
                    FragmentValue2 = value;
                    RaisePropertyChanged(nameof(FragmentValue2));
                    break;
                case 3:
                    FragmentValue3 = value;
                    RaisePropertyChanged(nameof(FragmentValue3));
                    break;
                case 4:
                    FragmentValue4 = value;
                    RaisePropertyChanged(nameof(FragmentValue4));
                    break;
                case 5:
                    FragmentValue5 = value;
                    RaisePropertyChanged(nameof(FragmentValue5));
                    break;
                case 6:
                    FragmentValue6 = value;
                    RaisePropertyChanged(nameof(FragmentValue6));
                    break;
                case 7:
                    FragmentValue7 = value;
                    RaisePropertyChanged(nameof(FragmentValue7));
                    break;
                case 8:
                    FragmentValue8 = value;
                    RaisePropertyChanged(nameof(FragmentValue8));
                    break;
                case 9:
                    FragmentValue9 = value;
                    RaisePropertyChanged(nameof(FragmentValue9));
                    break;
                case 10:
                    FragmentValue10 = value;
                    RaisePropertyChanged(nameof(FragmentValue10));
                    break;
                case 11:
                    FragmentValue11 = value;
                    RaisePropertyChanged(nameof(FragmentValue11));
                    break;
                case 12:
                    FragmentValue12 = value;
                    RaisePropertyChanged(nameof(FragmentValue12));
                    break;
                case 13:
                    FragmentValue13 = value;
                    RaisePropertyChanged(nameof(FragmentValue13));
                    break;
                case 14:
                    FragmentValue14 = value;
                    RaisePropertyChanged(nameof(FragmentValue14));
                    break;
                case 15:
                    FragmentValue15 = value;
                    RaisePropertyChanged(nameof(FragmentValue15));
                    break;
                case 16:
                    FragmentValue16 = value;
                    RaisePropertyChanged(nameof(FragmentValue16));
                    break;
                case 17:
                    FragmentValue17 = value;
                    RaisePropertyChanged(nameof(FragmentValue17));
                    break;
                case 18:
                    FragmentValue18 = value;
                    RaisePropertyChanged(nameof(FragmentValue18));
                    break;
                case 19:
                    FragmentValue19 = value;
                    RaisePropertyChanged(nameof(FragmentValue19));
                    break;
                case 20:
                    FragmentValue20 = value;
                    RaisePropertyChanged(nameof(FragmentValue20));
                    break;
            }
        }
    }
}
