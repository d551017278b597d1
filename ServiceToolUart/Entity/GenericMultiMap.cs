/*
 * Maps each key to a list of values on top of a private Dictionary. Single values can be appended
 * under a key, with the list created on first use. The usual dictionary members are also exposed
 * over whole lists.
 */
using System.Collections;

namespace ServiceToolUart.Entity;

/// <summary>
/// 1つのキーに複数の値を持つ辞書
/// </summary>
public class GenericMultiMap<T, U> : IDictionary<T, List<U>>
{
    private readonly Dictionary<T, List<U>> _map;

    #region プロパティ

    public int Count => _map.Count;

    public bool IsReadOnly => false;

    /// <summary>
    /// Reading a missing key throws KeyNotFoundException from the inner dictionary; setting
    /// replaces the whole list.
    /// </summary>
    public List<U> this[T key]
    {
        get => _map[key];
        set => _map[key] = value;
    }

    public ICollection<T> Keys => _map.Keys;

    public ICollection<List<U>> Values => _map.Values;
    #endregion

    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public GenericMultiMap()
    {
        _map = new Dictionary<T, List<U>>();
    }
    #endregion

    #region メソッド

    /// <summary>
    /// Appends to the key's list, creating and registering an empty list the first time the key is
    /// seen.
    /// </summary>
    public void Add(T key, U item)
    {
        List<U> list;
        if (_map.ContainsKey(key))
        {
            list = _map[key];
        }
        else
        {
            list = new List<U>();
            _map.Add(key, list);
        }
        list.Add(item);
    }

    /// <summary>
    /// Unlike Dictionary.Add, an existing key does not throw: its list is replaced. A null list is
    /// stored as an empty one.
    /// </summary>
    public void Add(T key, List<U> value)
    {
        if (value == null)
            value = new List<U>();

        if (_map.ContainsKey(key))
        {
            _map[key] = value;
            return;
        }
        _map.Add(key, value);
    }

    public void Add(KeyValuePair<T, List<U>> item)
    {
        Add(item.Key, item.Value);
    }

    public void Clear()
    {
        _map.Clear();
    }

    /// <summary>
    /// Checks the key and, separately, whether the list instance is stored under any key, so both
    /// checks can succeed through different entries.
    /// </summary>
    public bool Contains(KeyValuePair<T, List<U>> item)
    {
        return _map.ContainsKey(item.Key) & _map.ContainsValue(item.Value);
    }

    public bool ContainsKey(T key)
    {
        return _map.ContainsKey(key);
    }

    /// <summary>
    /// For a null item, this reports whether any key holds an empty list; otherwise it searches
    /// every list for the item.
    /// </summary>
    public bool ContainsValue(U item)
    {
        if (item == null)
        {
            foreach (var pair in _map)
            {
                if (pair.Value.Count == 0)
                    return true;
            }
            return false;
        }

        foreach (var pair in _map)
        {
            if (pair.Value.Contains(item))
                return true;
        }
        return false;
    }

    public bool ContainsValue(List<U> value)
    {
        return _map.ContainsValue(value);
    }

    public void CopyTo(KeyValuePair<T, List<U>>[] array)
    {
        CopyTo(array, 0);
    }

    /// <summary>
    /// Every pair is written from array[arrayIndex] onward. For example, arrayIndex 2 over 5 pairs
    /// fills array[2] to array[6].
    /// </summary>
    public void CopyTo(KeyValuePair<T, List<U>>[] array, int arrayIndex)
    {
        var index = arrayIndex;
        foreach (var pair in _map)
        {
            array[index] = pair;
            index++;
        }
    }

    public IEnumerator<KeyValuePair<T, List<U>>> GetEnumerator()
    {
        return _map.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => _map.GetEnumerator();

    /// <summary>
    /// Returns false instead of throwing when the key is absent.
    /// </summary>
    public bool Remove(T key)
    {
        if (!_map.ContainsKey(key))
            return false;

        _map.Remove(key);
        return true;
    }

    public bool Remove(KeyValuePair<T, List<U>> item)
    {
        return Remove(item.Key);
    }

    public bool TryGetValue(T key, out List<U> value)
    {
        return _map.TryGetValue(key, out value!);
    }

    /// <summary>
    /// Returns true only when the key exists and its list contains the item; item itself is never
    /// changed.
    /// </summary>
    public bool TryGetValue(T key, ref U item)
    {
        if (!ContainsKey(key))
            return false;

        return _map[key].Contains(item);
    }
    #endregion
}
