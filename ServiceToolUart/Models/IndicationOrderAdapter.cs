/*
 * Groups the indications that share one display slot and picks one of them by order number on each
 * update. The chosen item's address, type and sub-parameter go to the protocol analyzer, and the
 * result becomes either formatted text or a raw element. When no indication has the requested
 * order, the caller's default is stored instead, so the bound value is always overwritten. Visible
 * is only held here for binding.
 */
using Livet;

using Reactive.Bindings;

using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceToolUart.Models
{
  public class IndicationOrderAdapter : NotificationObject
  {
    public IndicationOrderAdapter(IEnumerable<IndicationItem> items)
      => this.Indications = items.ToArray();
    public IndicationItem[] Indications
    {
      get;
      private set;
    }
    /// <summary>
    /// Falls back to an empty string when there are no indications or the first one has no name.
    /// </summary>
    public string Name
      => this.Indications?.FirstOrDefault()
            ?.GetOrDefault(x => x.Name, forDefault: null)
      ?? string.Empty;

    public ReactivePropertySlim<string> ValueText { get; set; } = new ReactivePropertySlim<string>(string.Empty);
    public ReactivePropertySlim<object> Value { get; set; } = new();
    public ReactivePropertySlim<bool> Visible { get; set; } = new(true);
    /// <summary>
    /// True only if every grouped indication's name matches the key; an empty group returns true.
    /// </summary>
    public bool IsNameKeyword(string key)
      => this.Indications.All(x => x.Name.IsKeyword(key));

    public void UpdateValueText(
      IProtocolAnalyzer protocolAnalyzer,
      int orderNo,
      string defaultValue = "")
    {
      // Looks up the indication whose Order equals orderNo, which is passed as the lambda's key
      // argument.
      var item = this.Indications
        .FirstOrDefault((x, key) => x.Order == key, orderNo);
      this.ValueText.Value = item is not null
        ? string.Format(null, item.CompositedFormat, protocolAnalyzer.Analyze(
          item.Address, item.Type, item.SubParameter))
        : defaultValue;
    }
    /// <summary>
    /// 指定したオーダ№、インデックスの値を設定する
    /// </summary>
    /// <param name="protocolAnalyzer"></param>
    /// <param name="orderNo"></param>
    /// <param name="index"></param>
    /// <param name="defaultValue"></param>
    public void UpdateValue(
      IProtocolAnalyzer protocolAnalyzer,
      int orderNo,
      int index = 0,
      object defaultValue = null)
    {
      // As in UpdateValueText, a missing order stores the default; otherwise the element at index
      // of the analyzer result is stored.
      var item = this.Indications.FirstOrDefault((x, key) => x.Order == key, orderNo);
      this.Value.Value = item is not null
        ? protocolAnalyzer.Analyze(item.Address, item.Type, item.SubParameter)[index]
        : defaultValue;
    }
    /// <summary>
    /// 指定したオーダ№、キー情報の場合は、値に設定する
    /// </summary>
    /// <param name="protocolAnalyzer"></param>
    /// <param name="orderNo"></param>
    /// <param name="keys"></param>
    /// <param name="defaultValue"></param>
    public void UpdateTargetValue(
      IProtocolAnalyzer protocolAnalyzer,
      int orderNo,
      IEnumerable<string> keys,
      string defaultValue = "")
    {
      var item = this.Indications.FirstOrDefault((x, key) => x.Order == key, orderNo);
      // The key check runs against the names of the whole group, not only the chosen item. For
      // example, with keys "A" and "B" the text is formatted only when every indication's name
      // matches "A", or every one matches "B"; otherwise the default is shown.
      this.ValueText.Value = item is not null && keys.Any(this.IsNameKeyword)
        ? string.Format(null, item.CompositedFormat, protocolAnalyzer.Analyze(
          item.Address, item.Type, item.SubParameter))
        : defaultValue;
    }
  }
}
