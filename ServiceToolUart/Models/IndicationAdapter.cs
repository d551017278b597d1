/*
 * Wraps one IndicationItem so that a view can bind to its decoded value. Each update passes the
 * item's address, type and sub-parameter to the given protocol analyzer. UpdateValueText formats
 * the result with the item's composite format, and UpdateValue stores a single element of that
 * result.
 */
using Livet;

using Reactive.Bindings;

using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

using System;

namespace ServiceToolUart.Models
{
  public class IndicationAdapter : NotificationObject
  {
    public IndicationAdapter(IndicationItem indication)
    {
      Indication = indication;
    }
    public IndicationItem Indication
    {
      get;
      private set;
    }
    public ReactivePropertySlim<string> ValueText { get; set; } = new ReactivePropertySlim<string>(string.Empty);
    public ReactivePropertySlim<object> Value { get; set; } = new();

    public bool IsNameKeyword(string key)
        => Indication.Name.IsKeyword(key);
    public void UpdateValueText(IProtocolAnalyzer protocolAnalyzer)
    => this.ValueText.Value =
        string.Format(null, Indication.CompositedFormat, protocolAnalyzer.Analyze(
        Indication.Address, Indication.Type, Indication.SubParameter));
    /// <summary>
    /// The index selects one element of the analyzer result and defaults to the first.
    /// </summary>
    public void UpdateValue(
        IProtocolAnalyzer protocolAnalyzer,
        int index = 0)
        => this.Value.Value = protocolAnalyzer.Analyze(Indication.Address, Indication.Type, Indication.SubParameter)[index];
  }
}
