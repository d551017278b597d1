/*
 * Keeps the on-screen state of one indication drawn on a system diagram: its text, its top-left
 * position as a margin, its text color, its visibility and whether it has a border. The layout
 * depends on measured text. SetTextFont measures the current text, and SetLocation shifts the
 * configured anchor point by that width according to the alignment, so each text change is
 * followed by both calls in that order. Motion actions move the anchor, change the color or toggle
 * visibility, and each raises PropertyChanged for the display property it affects.
 */
namespace ServiceToolUart.Models
{
    using Livet;
    using Reactive.Bindings;
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Reactive.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using ServiceToolUart.Entity;
    using ServiceToolUart.Extensions;
    using ServiceToolUart.Controller;
    using Brush = System.Windows.Media.Brush;
    using Brushes = System.Windows.Media.Brushes;
    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;

    /// <summary>
    /// システム図上に表示する情報を管理する。
    /// </summary>
    public class DiagramSystemIndication : NotificationObject, IMotionActionModel
    {
        /// <summary>
        /// These backing fields only reach bindings when PropertyChanged is raised for the matching
        /// property.
        /// </summary>
        private bool _permission;
        private Thickness _margin;
        private Brush _foreground;
        private double _fontSize;
        private System.Windows.Visibility _visibility;
        private bool _hasBorder;
        /// <summary>
        /// インジケーション情報
        /// </summary>
        public IndicationItem Indication { get; set; }

        public MotionCollection MotionEntities { get; set; }

        /// <summary>
        /// 表示する値
        /// </summary>
        public ReactiveProperty<string> ValueText { get; set; } = new ReactiveProperty<string>(string.Empty);

        /// <summary>
        /// 表示する値
        /// </summary>
        public ReactiveProperty<object> Value { get; set; } = new ReactiveProperty<object>();

        /// <summary>
        /// 表示を開始する位置
        /// </summary>
        public System.Drawing.Point Location { get; private set; }

        /// <summary>
        /// Each read builds a new read-only property holding the field's current value. A binding
        /// therefore sees a change only after PropertyChanged names this property and the binding
        /// reads it again.
        /// </summary>
        public ReadOnlyReactiveProperty<double> FontSize => Observable.Return(this._fontSize).ToReadOnlyReactiveProperty();

        public ReadOnlyReactiveProperty<System.Windows.Media.Brush> Foreground => Observable.Return(this._foreground).ToReadOnlyReactiveProperty();

        public ReadOnlyReactiveProperty<Thickness> Margin => Observable.Return(this._margin).ToReadOnlyReactiveProperty();

        public ReadOnlyReactiveProperty<System.Windows.Visibility> Visibility => Observable.Return(this._visibility).ToReadOnlyReactiveProperty();

        public ReadOnlyReactiveProperty<bool> HasBorder => Observable.Return(this._hasBorder).ToReadOnlyReactiveProperty();

        /// <summary>
        /// 表示許可
        /// </summary>
        public bool Permission
        {
            get => this._permission;
            set
            {
                this._permission = value;
                // The shown state is recomputed with the new permission, and notified.
                this.SetVisible(this._visible);
            }
        }

        /// <summary>
        /// 文言のフォーマット設定
        /// </summary>
        private FormattedText FormattedText { get; set; }

        /// <summary>
        /// フォーマット取得用
        /// </summary>
        private TextBlock TextBlock = new TextBlock();

        /// <param name="outdoorIndication"></param>
        public DiagramSystemIndication(IndicationItem outdoorIndication)
        {
            this.Indication = outdoorIndication;
            // A configured size of zero or less falls back to 11.
            this._fontSize = (this.Indication.FontSize <= 0f) ? 11d : this.Indication.FontSize;
            // The text must be measured before SetLocation, which reads the measured width. The
            // text is still empty here, so the first location equals the anchor point whatever the
            // alignment.
            this.SetTextFont();
            this.SetLocation();
            this.SetForeground();
            // Permission is still false at this point because its backing field has not been
            // assigned yet. _visible is already true from its initializer.
            this._visibility = this.Indication.GetVisible(this.Permission) && this.Indication.Point != Point.Empty && this._visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Holds the visibility requested by motions. The effective Visibility also needs
        /// permission and a non-empty point.
        /// </summary>
        private bool _visible = true;
        #region IMotionActionModel members

        /// <param name="bounds"></param>
        /// <param name="foreColor"></param>
        public void SetFigure(Rectangle bounds, string foreColor)
        {
            // nop
        }

        /// <summary>
        /// 指定された位置に表示位置を移動する。
        /// </summary>
        /// <param name="value">移動先座標。</param>
        public void SetMoveObject(string[] value)
        {
            // The first two strings are the new x and y, and non-numeric text makes Int32.Parse
            // throw.
            var x = Int32.Parse(value[0]);
            var y = Int32.Parse(value[1]);

            // An unchanged point returns without any relayout or notification.
            if (this.Indication.Point.X == x)
            {
                if (this.Indication.Point.Y == y)
                {
                    return;
                }
            }
            // The new point is written into the shared IndicationItem itself. The location is then
            // recalculated from it using the current text width.
            this.Indication.Point = new System.Drawing.Point(x, y);
            this.SetLocation();
        }

        /// <summary>
        /// 表示状態にする。
        /// </summary>
        public void SetVisible()
        {
            this._visible = true;
            // The indication is shown only when GetVisible(Permission) is true, the anchor is not
            // (0,0) and _visible is set. An indication at Point.Empty stays collapsed whatever the
            // other two conditions say.
            this._visibility = this.Indication.GetVisible(this.Permission) && this.Indication.Point != Point.Empty && this._visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.RaisePropertyChanged(nameof(Visibility));
        }

        /// <summary>
        /// 表示状態を設定する。
        /// </summary>
        /// <param name="visible"></param>
        public void SetVisible(bool visible)
        {
            this._visible = visible;
            this._visibility = this.Indication.GetVisible(this.Permission) && this.Indication.Point != Point.Empty && this._visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.RaisePropertyChanged(nameof(Visibility));
        }

        /// <summary>
        /// 前景色を変更する
        /// </summary>
        /// <param name="value"></param>
        public void SetForeColor(string value)
        {
            // When IsKeyword matches the current color, nothing is rebuilt or notified.
            if (this.Indication.Color.IsKeyword(value))
            {
                return;
            }
            this.Indication.Color = value;
            this.SetForeground();
            this.RaisePropertyChanged(nameof(Foreground));
        }

        /// <summary>
        /// 背景色を変更する
        /// </summary>
        /// <param name="value"></param>
        public void SetBackColor(string value)
        {
            /* METHOD NOP */
        }

        /// <summary>
        /// 線色を変更する
        /// </summary>
        /// <param name="value"></param>
        public void LineColor(string value)
        {
            /* METHOD NOP */
        }

        /// <param name="value"></param>
        /// <param name="rectangle"></param>
        public void SetLayout(string value, Rectangle rectangle)
        {
            /* METHOD NOP */
        }

        #endregion

        /// <summary>
        /// 区分名称にキーワードが含まれているか調べて結果を返す。
        /// </summary>
        /// <param name="key">検索するキーワード。</param>
        /// <returns>
        /// true：キーワードあり。
        /// false：キーワードなし。
        /// </returns>
        public bool IsNameKeyword(string key)
        {
            // Uses the same IsKeyword matching that is applied to colors, here against the
            // indication's name.
            return this.Indication.Name.IsKeyword(key);
        }

        /// <summary>
        /// テキストの表示更新
        /// 表示更新を内容が異なる場合に限り行い
        /// テキスト長をもとに表示位置を再設定する
        /// </summary>
        /// <param name="text">表示する文字列。</param>
        public void UpdateValueText(string text)
        {
            // Text equal to the current text is ignored, so the border
            // and layout are recalculated only when the text changes.
            if (string.Equals(this.ValueText.Value, text))
            {
                return;
            }
            this.ValueText.Value = text;
            // The border depends on the new text; for example, whitespace-only text removes it
            // even when a border is configured.
            this.SetBorder(text);
            this.SetTextFont();
            this.SetLocation();
        }

        /// <summary>
        /// テキストの表示更新
        /// 解析結果を書式に従って表示し
        /// テキスト長をもとに表示位置を再設定する
        /// </summary>
        /// <param name="protocolAnalyzer">解析器。</param>
        public void UpdateValueText(IProtocolAnalyzer protocolAnalyzer)
        {
            // Unlike the string overload, this always reassigns the text and leaves the border
            // unchanged. A null format provider makes string.Format use the current culture.
            this.ValueText.Value = string.Format(null, this.Indication.CompositedFormat,
                 protocolAnalyzer.Analyze(this.Indication.Address, this.Indication.Type, this.Indication.SubParameter));
            this.SetTextFont();
            this.SetLocation();
        }

        /// <summary>
        /// 値の更新
        /// 解析結果の指定位置の値を設定し
        /// 表示位置を再設定する
        /// </summary>
        /// <param name="protocolAnalyzer">解析器。</param>
        /// <param name="index">取得する値の位置。</param>
        public void UpdateValue(IProtocolAnalyzer protocolAnalyzer, int index =0)
        {
            // The index-th element of the analysis result goes to Value, not ValueText, so the
            // relayout below measures the text already shown.
            this.Value.Value = protocolAnalyzer.Analyze(this.Indication.Address, this.Indication.Type, this.Indication.SubParameter)[index];
            this.SetTextFont();
            this.SetLocation();
        }

        /// <summary>
        /// 表示するフォントを設定する
        /// 設定した内容は、このクラス内で保持する
        /// </summary>
        private void SetTextFont()
        {
            // The measurement uses a default TextBlock's font family, style, weight and stretch,
            // together with this indication's size and the TextBlock's DPI scale. The black brush
            // has no effect on the measured width.
            this.FormattedText = new FormattedText(
                this.ValueText.Value,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(this.TextBlock.FontFamily, this.TextBlock.FontStyle, this.TextBlock.FontWeight, this.TextBlock.FontStretch),
                this._fontSize,
                Brushes.Black,
                VisualTreeHelper.GetDpi(this.TextBlock).DpiScaleX);
        }

        /// <summary>
        /// ロケーション情報を更新します。
        /// </summary>
        private void SetLocation()
        {
            // For these alignments the anchor marks the text's center or right edge. For example,
            // anchor x 100 with text width 40 gives a left of 80 for Center, 60 for Right and 100
            // otherwise, and the cast truncates any fraction toward zero.
            if (this.Indication.TextAlign == System.Windows.TextAlignment.Center)
            {
                this.Location = new Point(
                (int)(this.Indication.Point.X - (this.FormattedText.Width / 2)),
                this.Indication.Point.Y);
            }
            else if (this.Indication.TextAlign == System.Windows.TextAlignment.Right)
            {
                this.Location = new Point(
                (int)(this.Indication.Point.X - this.FormattedText.Width),
                this.Indication.Point.Y);
            }
            else
            {
                this.Location = this.Indication.Point;
            }
            // Location becomes the left and top margin, so the element is placed by its offset
            // from the container's origin.
            this._margin = new Thickness();
            this._margin.Left = this.Location.X;
            this._margin.Top = this.Location.Y;
            this.RaisePropertyChanged(nameof(Margin));
        }

        /// <summary>
        /// 前景色を更新します。
        /// </summary>
        private void SetForeground()
        {
            // An empty color means black. Otherwise BrushConverter parses the string, such as
            // "Red" or "#FF0000", and throws on text it cannot read.
            this._foreground = string.IsNullOrEmpty(this.Indication.Color) ? Brushes.Black : (Brush)new BrushConverter().ConvertFromString(this.Indication.Color);
        }

        /// <summary>
        /// 入力された文字が空でなく、枠線指定がある場合に枠線を表示する
        /// </summary>
        /// <param name="text"></param>
        private void SetBorder(string text)
        {
            // A border needs "Border" in Links and at least one non-whitespace character in the
            // text.
            this._hasBorder = this.Indication.Links.Contains("Border") && !string.IsNullOrWhiteSpace(text);
            this.RaisePropertyChanged(nameof(HasBorder));
        }
    }
}
