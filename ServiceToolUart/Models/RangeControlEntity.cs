/*
 * Places a range selector in a grid by row, column and spans, with a reactive array of ranges, a
 * name that defaults to empty and visibility that starts collapsed.
 */
using Reactive.Bindings;
using System.Windows;

namespace ServiceToolUart.Models
{
    public class RangeControlEntity
    {
        public int Column { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public int Row { get; set; }
        public int RowSpan { get; set; } = 1;

        public ReactivePropertySlim<RangeEntity[]> RangeArray { get; set; } = new();
        public string RangeName { get; set; } = "";
        public Visibility Visibility { get; set; } = Visibility.Collapsed;
    }
}
