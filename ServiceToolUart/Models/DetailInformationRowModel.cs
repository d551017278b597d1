/*
 * Mirrors the value text and visibility streams of one IndicationOrderAdapter into plain
 * properties for a titled row, raising a change notification on each update. Both subscriptions
 * are held together and released on disposal.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Livet;
using Reactive.Bindings.Extensions;

namespace ServiceToolUart.Models;

public class DetailInformationRowModel : NotificationObject, IDisposable
{
    private readonly IndicationOrderAdapter _indication;

    public string Name { get; private set; }
    public string Value { get; private set; }
    public bool Visible { get; private set; }

    private readonly CompositeDisposable _disposables = new();
    public DetailInformationRowModel(IndicationOrderAdapter item, string title)
    {
        _indication = item;
        Name = title;

        // Value is only set when this stream emits, so it stays null until then.
        _indication.ValueText.Subscribe(x =>
        {
            Value = x;
            RaisePropertyChanged(nameof(Value));
        }).AddTo(_disposables);

        _indication.Visible.Subscribe(x =>
        {
            Visible = x;
            RaisePropertyChanged(nameof(Visible));
        }).AddTo(_disposables);
    }

    /// <summary>
    /// Ending the subscriptions stops further updates, and Value and Visible keep their last
    /// values.
    /// </summary>
    public void Dispose()
    {
        _disposables.Dispose();
    }
}
