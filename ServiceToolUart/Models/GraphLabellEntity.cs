/*
 * Places a text label in a grid by row, column and spans, with reactive text and a visibility that
 * starts collapsed.
 */
using Reactive.Bindings;
using System.Windows;

namespace ServiceToolUart.Models
{
    public class GraphLabellEntity
    {
        public int Column { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public int Row { get; set; }
        public int RowSpan { get; set; } = 1;
        public ReactivePropertySlim<string> Text { get; set; } = new ReactivePropertySlim<string>();
        public Visibility Visibility { get; set; } = Visibility.Collapsed;
    }
}
