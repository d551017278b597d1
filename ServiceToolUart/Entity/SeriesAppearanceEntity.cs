/*
 * Appearance settings for one recorded series on a chart: the recorded item, the horizontal start
 * and end positions, the right axis range, divisions, title and custom labels. Instances sort by
 * start position alone, while equality and hashing use every property. Clone copies the scalar
 * properties and fills the copy's own label collection, which, as in the original, is created once
 * and never replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// <see cref="ServiceToolUart.Entity.Appearance"/> クラスで扱う記録データの外観属性を取得または設定
    /// </summary>
    public sealed class SeriesAppearanceEntity : ICloneable, IComparable, IComparable<SeriesAppearanceEntity>, IEquatable<SeriesAppearanceEntity>
    {
        #region Compare
        public int CompareTo(object? obj)
        {
            if (!(obj is SeriesAppearanceEntity))
                throw new ArgumentException(nameof(obj));

            return CompareTo((SeriesAppearanceEntity)obj);
        }

        /// <summary>
        /// Only StartPosition decides order, so two entries with the same start compare as 0 even
        /// when their other settings differ and Equals is false.
        /// </summary>
        public int CompareTo(SeriesAppearanceEntity? other)
        {
            ArgumentNullException.ThrowIfNull(other, nameof(other));

            //以下は開始位置で比較
            return StartPosition.CompareTo(other.StartPosition);
        }

        public override bool Equals(object? obj) => obj is SeriesAppearanceEntity entity && Equals(entity);

        /// <summary>
        /// All nine properties must match; Labels is compared through AxisLabelCollection.Equals.
        /// </summary>
        public bool Equals(SeriesAppearanceEntity? other) => other != null
            && Type.Equals(other.Type) //記録項目
            && UseCustomAxis.Equals(other.UseCustomAxis) //カスタム軸を使用するか
            && StartPosition.Equals(other.StartPosition) //開始位置
            && EndPosition.Equals(other.EndPosition) //終了位置
            && Minimum.Equals(other.Minimum) //最小目盛
            && Maximum.Equals(other.Maximum) //最大目盛
            && DefaultDivide.Equals(other.DefaultDivide) //標準目盛分割数
            && AxisTitle.Equals(other.AxisTitle) //軸タイトル
            && Labels.Equals(other.Labels); //カスタム目盛表示

        /// <summary>
        /// XORs the hash of each property that Equals compares, so equal entries give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return Type.GetHashCode() ^
                UseCustomAxis.GetHashCode() ^
                StartPosition.GetHashCode() ^
                EndPosition.GetHashCode() ^
                Minimum.GetHashCode() ^
                Maximum.GetHashCode() ^
                DefaultDivide.GetHashCode() ^
                AxisTitle.GetHashCode() ^
                Labels.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal, a null and a non-null are not; otherwise Equals decides.
        /// </summary>
        public static bool operator ==(SeriesAppearanceEntity x, SeriesAppearanceEntity y)
        {
            if (x is not null)
                return x.Equals(y);

            return y is null;
        }

        public static bool operator !=(SeriesAppearanceEntity x, SeriesAppearanceEntity y)
        {
            return !(x == y);
        }
        #endregion

        #region Clone
        /// <summary>
        /// 複製を取得
        /// </summary>
        /// <returns>複製</returns>
        public SeriesAppearanceEntity Clone()
        {
            // The explicit ICloneable.Clone shares the same CloneableClone path, so both return
            // the same kind of copy.
            return (SeriesAppearanceEntity)CloneableClone();
        }

        /// <summary>
        /// CloneableClone
        /// </summary>
        private object CloneableClone()
        {
            // Labels has no setter, so it is left out of the initializer and filled after
            // construction.
            var o = new SeriesAppearanceEntity
            {
                Type = this.Type,
                UseCustomAxis = this.UseCustomAxis,
                StartPosition = this.StartPosition,
                EndPosition = this.EndPosition,
                Minimum = this.Minimum,
                Maximum = this.Maximum,
                DefaultDivide = this.DefaultDivide,
                AxisTitle = this.AxisTitle
            };
            // Appends what _labels.Clone() returns into the new object's own collection, so the
            // two entities keep separate label lists.
            o.Labels.AddRange(this._labels.Clone());
            return o;
        }

        object ICloneable.Clone() => CloneableClone();
        #endregion

        /// <summary>
        /// 記録項目
        /// </summary>
        /// <remarks>条件によって extensions# に書き換わる前提</remarks>
        public SeriesType Type { get; set; }

        /// <summary>
        /// カスタム軸を使用するかどうか
        /// </summary>
        [DefaultValue(false)]
        public bool UseCustomAxis { get; set; } = false;

        /// <summary>
        /// 開始位置
        /// </summary>
        /// <remarks>横軸の開始位置</remarks>
        [DefaultValue(0)]
        public int StartPosition { get; set; } = 0;

        /// <summary>
        /// 終了位置
        /// </summary>
        /// <remarks>横軸の終了位置</remarks>
        [DefaultValue(0)]
        public int EndPosition { get; set; } = 0;

        /// <summary>
        /// 最小目盛
        /// </summary>
        /// <remarks>右軸の最小値（下端）</remarks>
        [DefaultValue(0)]
        public int Minimum { get; set; } = 0;
        
        /// <summary>
        /// 最大目盛
        /// </summary>
        /// <remarks>右軸の最大値（上端）</remarks>
        [DefaultValue(0)]
        public int Maximum { get; set; } = 0;

        /// <summary>
        /// 標準目盛分割数
        /// </summary>
        /// <remarks>一定間隔で目盛を描画する場合の分割数</remarks>
        [DefaultValue(1)]
        public int DefaultDivide { get; set; } = 1;

        /// <summary>
        /// 軸タイトル
        /// </summary>
        [DefaultValue("")]
        public string AxisTitle { get; set; } = string.Empty;

        /// <summary>
        /// Created with the object and never replaced; XmlSerializer adds deserialized labels into
        /// this instance through the get-only Labels property.
        /// </summary>
        private readonly AxisLabelCollection _labels = new();

        /// <summary>
        /// カスタム目盛表示
        /// </summary>
        /// <remarks><see cref="ServiceToolUart.Entity.SeriesAppearanceEntity.DefaultDivide"/> が 0 以下の場合に利用</remarks>
        [XmlArrayItem(typeof(AxisLabelEntity))]
        public AxisLabelCollection Labels => _labels;
    }
}
