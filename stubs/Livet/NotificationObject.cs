// Stand-in for Livet's NotificationObject: raises PropertyChanged for the named property.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Livet;

/// <summary>Base class of the models that tell their views of changed properties.</summary>
public class NotificationObject : INotifyPropertyChanged
{
    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Raises <see cref="PropertyChanged"/> for <paramref name="propertyName"/>.</summary>
    protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
