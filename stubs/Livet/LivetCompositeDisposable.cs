// Stand-in for Livet's LivetCompositeDisposable: disposables (and clean-up actions) disposed
// together, in the order added.
using System.Collections;

namespace Livet;

/// <summary>A list of disposables that <see cref="Dispose"/> disposes in the order they were added.</summary>
public sealed class LivetCompositeDisposable : ICollection<IDisposable>, IDisposable
{
    private readonly List<IDisposable> items = new();

    /// <inheritdoc />
    public int Count
    {
        get
        {
            lock (items)
            {
                return items.Count;
            }
        }
    }

    /// <inheritdoc />
    public bool IsReadOnly => false;

    /// <inheritdoc />
    public void Add(IDisposable item)
    {
        lock (items)
        {
            items.Add(item);
        }
    }

    /// <summary>Adds <paramref name="action"/> to be run on <see cref="Dispose"/>.</summary>
    public void Add(Action action) => Add(new ActionDisposable(action));

    /// <inheritdoc />
    public bool Remove(IDisposable item)
    {
        lock (items)
        {
            return items.Remove(item);
        }
    }

    /// <inheritdoc />
    public void Clear()
    {
        lock (items)
        {
            items.Clear();
        }
    }

    /// <inheritdoc />
    public bool Contains(IDisposable item)
    {
        lock (items)
        {
            return items.Contains(item);
        }
    }

    /// <inheritdoc />
    public void CopyTo(IDisposable[] array, int arrayIndex)
    {
        lock (items)
        {
            items.CopyTo(array, arrayIndex);
        }
    }

    /// <summary>Disposes every item, in the order added, and empties the list.</summary>
    public void Dispose()
    {
        IDisposable[] disposing;
        lock (items)
        {
            disposing = items.ToArray();
            items.Clear();
        }
        foreach (var item in disposing)
        {
            item.Dispose();
        }
    }

    /// <inheritdoc />
    public IEnumerator<IDisposable> GetEnumerator()
    {
        lock (items)
        {
            return items.ToList().GetEnumerator();
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private sealed class ActionDisposable(Action action) : IDisposable
    {
        public void Dispose() => action();
    }
}
