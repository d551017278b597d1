/*
 * Holds one row of the selectable graph contents list, with its attribute flags and links, and
 * notifies bound views when its check, text or enable state changes. RowEnable raises its
 * notification from its own setter, so a plain assignment refreshes the view, while Check needs
 * SetCheck or SetItem.
 */
using Livet;

namespace ServiceToolUart.Models
{
    public class GraphIndoorContents : NotificationObject
    {
        public int RowIndex { get; set; }
        public bool Check { get; set; }
        public string GraphContents { get; set; }
        public GraphAttribute GraphAttribute { get; set; }
        public bool RowEnable { get => _rowEnable; set { _rowEnable = value; RaisePropertyChanged(nameof(RowEnable)); } }
        public string[] Links { get; set; }
        /// <summary>
        /// Rows start enabled until something assigns RowEnable.
        /// </summary>
        private bool _rowEnable = true;

        public GraphIndoorContents() { }

        public void SetCheck(bool check)
        {
            Check = check;
            RaisePropertyChanged(nameof(Check));
        }

        public void SetItem(int column, string value)
        {
            switch ((GraphIndoorContentsPropaty)column)
            {
                case GraphIndoorContentsPropaty.Check:
                    // Text other than a bool leaves Check as it was, but the notification is still
                    // raised.
                    if (bool.TryParse(value, out var check))
                        Check = check;
                    RaisePropertyChanged(nameof(Check));
                    break;
                case GraphIndoorContentsPropaty.GraphContents:
                    GraphContents = value;
                    RaisePropertyChanged(nameof(GraphContents));
                    break;
            }
        }
    }
}
