/*
 * A List of TransferHistory offering the empty, capacity and copy-from-sequence constructors, with
 * no added behavior.
 */
using System.Collections.Generic;

namespace ServiceToolUart.Entity;

public class TransferHistoryCollection : List<TransferHistory>
{
    public TransferHistoryCollection()
    {
    }

    public TransferHistoryCollection(int capacity) : base(capacity)
    {
    }

    public TransferHistoryCollection(IEnumerable<TransferHistory> collection) : base(collection)
    {
    }
}
