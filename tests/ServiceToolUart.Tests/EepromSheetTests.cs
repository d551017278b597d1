/*
 * Checks that sorting the error history at pointer 3 keeps the code column first, then lists
 * columns backwards from r3, wrapping past r1 to r10 down to r4.
 */
using ServiceToolUart.Documents;
using Xunit;

namespace ServiceToolUart.Tests;

public class EepromSheetTests
{
    [Fact]
    public void HistoryColumnsRunFromThePointerBackwardsAndWrap()
    {
        var source = new ErrorMultiSource { DataSource = [["Code", "r1", "r2", "r3", "r4", "r5", "r6", "r7", "r8", "r9", "r10"]] };

        source.SortColumn(3);

        Assert.Equal(["Code", "r3", "r2", "r1", "r10", "r9", "r8", "r7", "r6", "r5", "r4"], source.DataSource[0]);
    }
}
