// Stand-in for Livet's ObservableSynchronizedCollection: a collection that tells its views of
// every change.
using System.Collections.ObjectModel;

namespace Livet;

/// <summary>A list that raises CollectionChanged on Add, Remove, Move and Clear.</summary>
public class ObservableSynchronizedCollection<T> : ObservableCollection<T>
{
}
