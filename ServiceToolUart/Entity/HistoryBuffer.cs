/*
 * A bounded queue of received frames that drops the oldest once FrameCount is exceeded and finds a
 * frame's position by its receive time.
 */
namespace ServiceToolUart.Entity;

public sealed class HistoryBuffer : Queue<FrameBuffer>
{
    public int FrameCount { get; set; }

    public void AddHistory(FrameBuffer item)
    {
        Enqueue(item);

        // A FrameCount of 0 drops even the item just added.
        while (Count > FrameCount)
        {
            Dequeue();
        }
    }

    public int FindHistory(FrameBuffer entity)
    {
        return FindHistory(entity.Time);
    }

    /// <summary>
    /// Indexes from the oldest entry at 0; the first exact time match wins, and the result is -1
    /// when none matches.
    /// </summary>
    public int FindHistory(DateTime receivedTime)
    {
        var list = new List<FrameBuffer>();
        list.AddRange(ToArray());

        for (var i = 0; i <= list.Count - 1; i++)
        {
            var queueingEntity = list[i];
            if (DateTime.Equals(receivedTime, queueingEntity.Time))
            {
                return i;
            }
        }

        return -1;
    }
}
