/*
 * Wraps one layout DesignEntity for display and works out its localized text, font size, brushes,
 * margin and visibility. The constructor fills these values first. Each setter changes the entity,
 * recomputes the affected cached field and records the property name. RaiseUpdatePropetiesChanged
 * then raises PropertyChanged once for each recorded name and clears the list, so changes reach
 * the view in batches. The bound properties build a new read-only reactive property from the
 * cached field on every get, so the view sees a new value only when it reads again after that
 * notification.
 */
using Livet;

using Reactive.Bindings;

using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ServiceToolUart.Models;

public sealed partial class LayoutDesignModel : NotificationObject, IMotionActionModel
{
  public string Key => this.DesignEntity?.Key;
  public ReactivePropertySlim<string> LocalizeText { get; } = new();

  public DesignEntity DesignEntity { get; }

  public System.Drawing.Point Location { get; private set; }
  public ReadOnlyReactiveProperty<double> FontSize
    => Observable.Return(this._fontSize).ToReadOnlyReactiveProperty();
  public ReadOnlyReactiveProperty<Brush> Foreground
    => Observable.Return(this._foreground)
    .ToReadOnlyReactiveProperty();
  public ReadOnlyReactiveProperty<Brush> Background
    => Observable.Return(this._background)
    .ToReadOnlyReactiveProperty();
  public ReadOnlyReactiveProperty<Thickness> Margin
    => Observable.Return(this._margin).ToReadOnlyReactiveProperty();
  public ReadOnlyReactiveProperty<Visibility> Visibility
    => Observable.Return(this._visibility)
    .ToReadOnlyReactiveProperty();
  /// <summary>
  /// Maps a key prefix to a position from 1 to 5, testing the prefixes in order so the first match
  /// wins, and returns -1 when none match; for example, a key starting with "cycle_follower2" gives
  /// 3.
  /// </summary>
  public int CycleOutdoorOrder
  {
    get
    {
      if(this.Key.IsKeyStart("cycle_header") || this.Key.IsKeyStart("outdoor1"))return 1;
      else if(this.Key.IsKeyStart("cycle_follower1") || this.Key.IsKeyStart("outdoor2"))return 2;
      else if(this.Key.IsKeyStart("cycle_follower2") || this.Key.IsKeyStart("outdoor3"))return 3;
      else if(this.Key.IsKeyStart("cycle_follower3") || this.Key.IsKeyStart("outdoor4"))return 4;
      else if(this.Key.IsKeyStart("cycle_follower4") || this.Key.IsKeyStart("outdoor5"))return 5;
      return -1;
    }
  }
  private Thickness _margin;
  private Brush _foreground;
  private Brush _background;
  private readonly double _fontSize;
  private Visibility _visibility;
  private readonly Typeface _typeface;
  private FormattedText FormattedText { get; set; }
  private readonly TextBlock TextBlock = new TextBlock();
  /// <summary>
  /// Used as a set of property names waiting to be raised, so TryAdd collapses repeated changes
  /// into one notification.
  /// </summary>
  private readonly Dictionary<string, bool> _updatePropertyKeys = new();

  /// <summary>
  /// The order of steps matters: _typeface and _fontSize must be set before SetTextFont, and
  /// SetTextFont must run before SetLocation, because the location uses the measured text width.
  /// </summary>
  public LayoutDesignModel(DesignEntity design)
  {
    this.DesignEntity = design;
    this.LocalizeText.Value = this.GetViewText();
    this._typeface = new Typeface(
      this.TextBlock.FontFamily, this.TextBlock.FontStyle,
      this.TextBlock.FontWeight, this.TextBlock.FontStretch);
    // A font size of zero or less falls back to 11.0.
    this._fontSize = this.DesignEntity.FontSize <= 0
      ? 11.0
      : this.DesignEntity.FontSize;
    this.SetTextFont();
    this.SetLocation();
    this.SetForeground();
    this.SetBackground();
    // A null Visible counts as visible, and Hidden keeps the element's layout space.
    this._visibility = (this.DesignEntity.Visible ?? true)
      ? System.Windows.Visibility.Visible
      : System.Windows.Visibility.Hidden;
  }
  public void SetFigure(
    System.Drawing.Rectangle bounds,
    string foreColor)
  {
    // The stored location is recalculated from the new bounds before a Margin notification is queued.
    this.DesignEntity.Bounds.Rectangle = bounds;
    this.SetLocation();
    this._updatePropertyKeys
      .TryAdd(nameof(Margin), true);
    // The line color is stored without queuing any property notification.
    this.DesignEntity.LineColor = foreColor;
  }
  /// <summary>
  /// value[0] and value[1] become the new X and Y; text that is not an integer or an array shorter
  /// than two throws. The text is not measured again, so the earlier width is reused for alignment.
  /// </summary>
  public void SetMoveObject(string[] value)
  {
    this.DesignEntity.Bounds.X = int.Parse(value[0]);
    this.DesignEntity.Bounds.Y = int.Parse(value[1]);
    this.SetLocation();
    this._updatePropertyKeys
      .TryAdd(nameof(Margin), true);
  }
  /// <summary>
  /// 表示／非表示の切り替え
  /// </summary>
  /// <param name="visible"></param>
  public void SetVisible(bool visible)
  {
    // When Visible is null, neither true nor false compares equal, so the first call always
    // applies.
    if(visible == this.DesignEntity.Visible)return;
    this.DesignEntity.Visible = visible;
    this._visibility = visible
      ? System.Windows.Visibility.Visible
      : System.Windows.Visibility.Hidden;
    this._updatePropertyKeys
      .TryAdd(nameof(Visibility), true);
  }
  /// <summary>
  /// レイアウト要素の文字色設定
  /// </summary>
  /// <param name="value">設定色値</param>
  public void SetForeColor(string value)
  {
    // No equality check is made here, so Foreground is always queued; an unrecognized color string
    // makes the brush converter throw.
    this.DesignEntity.ForeColor = value;
    this.SetForeground();
    this._updatePropertyKeys
      .TryAdd(nameof(Foreground), true);
  }
  /// <summary>
  /// レイアウト要素の背景色設定
  /// </summary>
  /// <param name="value"></param>
  public void SetBackColor(string value)
  {
    // A null or empty value is ignored, so this method cannot clear the background.
    if(string.IsNullOrEmpty(value) 
      || this.DesignEntity.BackColor == value)
    {
      return;
    }
    this.DesignEntity.BackColor = value;
    this.SetBackground();
    this._updatePropertyKeys
      .TryAdd(nameof(Background), true);
  }

  public void LineColor(string value)
  {
  }
  /// <summary>
  /// テキストと囲います位置設定
  /// </summary>
  /// <param name="text"></param>
  /// <param name="rectangle"></param>
  public void SetLayout(string text, System.Drawing.Rectangle rectangle)
  {
    // Skips the update when the text matches by IsKeyword and the bounds are unchanged.
    if(this.DesignEntity.Text.IsKeyword(text)
      && this.DesignEntity.Bounds.Rectangle == rectangle)
    {
      return;
    }
    this.DesignEntity.Text = text;
    // The raw text replaces the localized text, and LocalizeText notifies the view itself.
    this.LocalizeText.Value = this.DesignEntity.Text;
    this.DesignEntity.Bounds.Rectangle = rectangle;
    // The text is measured again before the location is computed, so alignment uses the new width.
    this.SetTextFont();
    this.SetLocation();
    this._updatePropertyKeys
      .TryAdd(nameof(Margin), true);
  }
  public void RaiseUpdatePropetiesChanged()
  {
    // Nothing is raised when no property was queued; the list is cleared after raising, so each
    // change is sent only once.
    if(this._updatePropertyKeys.Count == 0) return;
    foreach(var keyValue in this._updatePropertyKeys)
    {
      this.RaisePropertyChanged(keyValue.Key);
    }
    this._updatePropertyKeys.Clear();
  }

  /// <summary>
  /// Matches one group prefix at a time, case-sensitively; for example, "Cycle_Follower2_Temp"
  /// becomes "Cycle_Temp" and "Indoor3_Fan" becomes "Cycle_Fan".
  /// </summary>
  [GeneratedRegex("Cycle_Header_|Cycle_Follower[1-4]_|Outdoor[1-4]_|Indoor[1-5]_", RegexOptions.Compiled)]
  private static partial Regex RegexGroupCycle();
  private string GetViewText()
  {
    var key = this.DesignEntity.Key;
    if(this.DesignEntity.Group == "Cycle")
    {
      // サイクル系の場合、Cycle_Headerなどのヘッダを消し。Cycle_を付与する
      key = RegexGroupCycle().Replace(key, "Cycle_");
    }
    // When the lookup gives null, the entity's raw text is shown.
    return L10n.Localize($"Layout_{key}")
      ?? this.DesignEntity.Text;
  }
  private void SetTextFont()
  {
    // The text is only measured, for its width in SetLocation, so the brush never reaches the
    // screen. The pixels-per-dip value comes from the DPI of the TextBlock.
    this.FormattedText = new FormattedText(
      this.DesignEntity.Text,
      System.Globalization.CultureInfo.CurrentCulture,
      FlowDirection.LeftToRight,
      this._typeface,
      this.FontSize.Value,
      Brushes.Black,
      VisualTreeHelper.GetDpi(this.TextBlock).DpiScaleX);
  }
  private void SetLocation()
  {
    // With X = 100 and a measured width of 40, centered text starts at 80 and right-aligned text
    // starts at 60; the cast truncates the fraction.
    if(this.DesignEntity.TextAlign == TextAlignment.Center)
    {
      this.Location = new System.Drawing.Point(
        (int)(this.DesignEntity.Bounds.X - this.FormattedText.Width / 2),
        this.DesignEntity.Bounds.Y);
    }
    else if(this.DesignEntity.TextAlign == TextAlignment.Right)
    {
      this.Location = new System.Drawing.Point(
        (int)(this.DesignEntity.Bounds.X - this.FormattedText.Width),
        this.DesignEntity.Bounds.Y);
    }
    else
    {
      this.Location = new System.Drawing.Point(
        this.DesignEntity.Bounds.X,
        this.DesignEntity.Bounds.Y);
    }
    // Only Left and Top are set, so Margin places the element at Location.
    this._margin = new Thickness()
    {
      Left = this.Location.X,
      Top = this.Location.Y
    };
  }
  private void SetForeground()
  {
    this._foreground = string.IsNullOrEmpty(this.DesignEntity.ForeColor)
      ? Brushes.Black
      : (Brush)new BrushConverter()
        .ConvertFromString(this.DesignEntity.ForeColor);
  }
  private void SetBackground()
  {
    // An empty value or white (#FFFFFF, matched by IsKeyword) gives a transparent background.
    this._background = string.IsNullOrEmpty(this.DesignEntity.BackColor) 
      || this.DesignEntity.BackColor.IsKeyword("#FFFFFF")
      ? Brushes.Transparent
      : (Brush)new BrushConverter()
        .ConvertFromString(this.DesignEntity.BackColor);
  }
}
