/*
 * Holds one outdoor-unit graph item row: the index of the outdoor unit it belongs to (ControlNo),
 * its label, and CheckCount, the text showing its place in the order of checks. Changes made
 * through SetCheck and SetItem raise notifications for bound views.
 */
using Livet;

namespace ServiceToolUart.Models
{
    public class GraphOutdoor : NotificationObject
    {
        public int ControlNo { get; set; }
        public int RowIndex { get; set; }
        public bool Check { get; set; }
        public string Item { get; set; }
        public string CheckCount { get; set; }
        public string[] Links { get; set; }

        public GraphOutdoor() { }

        /// <summary>
        /// Always toggles; a specific value can only be set through SetItem with the Check column.
        /// </summary>
        public void SetCheck()
        {
            Check = !Check;
            RaisePropertyChanged(nameof(Check));
        }

        public void SetItem(GraphOutdoorPropaty column, string value)
        {
            switch (column)
            {
                case GraphOutdoorPropaty.Check:
                    // Text that does not parse as a bool keeps the old value, but the notification
                    // is still raised.
                    if (bool.TryParse(value, out var check))
                        Check = check;
                    RaisePropertyChanged(nameof(Check));
                    break;
                case GraphOutdoorPropaty.Item:
                    Item = value;
                    RaisePropertyChanged(nameof(Item));
                    break;
                case GraphOutdoorPropaty.CheckCount:
                    CheckCount = value;
                    RaisePropertyChanged(nameof(CheckCount));
                    break;
            }
        }
    }
}
