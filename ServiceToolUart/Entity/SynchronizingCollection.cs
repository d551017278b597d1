/*
 * Holds SynchronizingEntity items in an untyped ArrayList. Typed overloads forward to the base
 * list, so callers can index without casting, while the inherited object-typed members still
 * accept any value.
 */
namespace ServiceToolUart.Entity;

public class SynchronizingCollection : System.Collections.ArrayList
{
    public new SynchronizingEntity this[int index]
    {
        // The cast runs on every read, so an item of another type that was added through the
        // inherited object overloads throws InvalidCastException here.
        get => (SynchronizingEntity)base[index];
        set => base[index] = value;
    }

    public int Add(SynchronizingEntity value)
    {
        return base.Add(value);
    }

    public bool Contains(SynchronizingEntity value)
    {
        return base.Contains(value);
    }

    public void CopyTo(SynchronizingEntity[] array, int index)
    {
        base.CopyTo(array, index);
    }

    public int IndexOf(SynchronizingEntity value)
    {
        return base.IndexOf(value);
    }

    public void Insert(int index, SynchronizingEntity value)
    {
        base.Insert(index, value);
    }

    public void Remove(SynchronizingEntity value)
    {
        base.Remove(value);
    }
}
