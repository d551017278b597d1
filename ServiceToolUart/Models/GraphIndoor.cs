/*
 * Holds one indoor-unit row of a graph selection table and raises change notifications so bound
 * views refresh. A row is filled cell by cell through SetItem, which maps a column number onto
 * GraphIndoorPropaty. Writing IndoorHp also decides whether the row is enabled.
 */
using Livet;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models
{
    public class GraphIndoor : NotificationObject
    {
        public int RowIndex { get; set; }
        public bool Check { get; set; }
        public string No { get; set; }
        public string IndoorHp { get; set; }
        public string Type { get; set; }
        public bool RowEnable { get; set; }

        public GraphIndoor() { }

        /// <summary>
        /// With no argument the check flips; with a value it is set to that value, so
        /// SetCheck(true) twice leaves the row checked.
        /// </summary>
        public void SetCheck(bool? check = null)
        {
            Check = check ?? !Check;
            RaisePropertyChanged(nameof(Check));
        }

        public void SetItem(int column, string value)
        {
            switch ((GraphIndoorPropaty)column)
            {
                case GraphIndoorPropaty.Check:
                    // Text that does not parse as a bool leaves Check unchanged but still raises
                    // the notification.
                    if (bool.TryParse(value, out var check))
                        Check = check;
                    RaisePropertyChanged(nameof(Check));
                    break;
                case GraphIndoorPropaty.No:
                    No = value;
                    RaisePropertyChanged(nameof(No));
                    break;
                case GraphIndoorPropaty.IndoorHp:
                    IndoorHp = value;
                    RaisePropertyChanged(nameof(IndoorHp));
                    // Each IndoorHp write recomputes RowEnable, so the row is enabled only while
                    // its IndoorHp text is not the "---" keyword.
                    RowEnable = !value.IsKeyword("---");
                    RaisePropertyChanged(nameof(RowEnable));
                    break;
                case GraphIndoorPropaty.Type:
                    Type = value;
                    RaisePropertyChanged(nameof(Type));
                    break;
            }
        }
    }
}
