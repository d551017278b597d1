/*
 * Records marks by number and receive time and finds the nearest mark before or after a given
 * position. MarkCollection scans its entries for that mark and deep-copies itself by cloning each
 * MarkEntity. MarkEntity orders by No alone but counts two marks equal only when No and
 * ReceivedTime both match.
 */
using System;
using System.Collections.Generic;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// 転送した記録位置を規定
    /// </summary>
    public class MarkCollection : List<MarkEntity>, ICloneable
    {
        /// <summary>
        /// 配列から指示値位置のマークを検索
        /// </summary>
        /// <param name="position">位置</param>
        /// <param name="isNext">次のマーク＝true、前のマーク＝false</param>
        /// <returns>マーク位置</returns>
        public int SearchMark(int position, bool isNext)
        {
            // Stays -1 when no mark lies beyond position in the chosen direction, including for an
            // empty list, where the loop bounds stop the loop before its first pass.
            int result = -1;

            //ループの開始位置
            int startIndex = 0;

            //ループの終了位置
            int endIndex = this.Count - 1;

            //ループ方向
            int step = 1;

            //前のマークは後ろからのループ
            if (!isNext)
            {
                startIndex = this.Count - 1;
                endIndex = 0;
                step = -1;
            }

            // One loop serves both directions: forward from index 0 for the next mark, backward
            // from the last index for the previous one.
            for (int i = startIndex; step > 0 ? i <= endIndex : i >= endIndex; i += step)
            {
                var entity = this[i];

                // Marks are compared as No - 1, so No counts from one while position counts from
                // zero. With marks No 3, 7, 10 and position 5, the forward scan skips 2 and
                // returns 6; the backward scan skips 9 and 6 and returns 2. The first hit in scan
                // order wins, so the result is the nearest mark only when the list is sorted by
                // No.
                if (isNext && entity.No - 1 > position)
                {
                    result = entity.No - 1;
                    break;
                }

                if (!isNext && entity.No - 1 < position)
                {
                    result = entity.No - 1;
                    break;
                }
            }

            return result;
        }

        #region Clone

        /// <summary>
        /// 複製を取得
        /// </summary>
        /// <returns>複製</returns>
        public MarkCollection Clone()
        {
            return (MarkCollection)CloneableClone();
        }

        /// <summary>
        /// CloneableClone
        /// </summary>
        private object CloneableClone()
        {
            var o = new MarkCollection();
            foreach (var item in this)
            {
                // Each entity is cloned, so editing a mark in the copy leaves the original
                // untouched.
                o.Add(item.Clone());
            }
            return o;
        }

        object ICloneable.Clone() => CloneableClone();
        #endregion
    }

    /// <summary>
    /// 転送した記録位置を規定
    /// </summary>
    public class MarkEntity : ICloneable, IComparable<MarkEntity>, IEquatable<MarkEntity>
    {
        /// <summary>
        /// No
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// 受信日時
        /// </summary>
        public DateTime ReceivedTime { get; set; }

        /// <summary>
        /// <see cref="ServiceToolUart.Entity.MarkEntity"/> class のインスタンスを初期化
        /// </summary>
        public MarkEntity()
        {
        }

        /// <summary>
        /// <see cref="ServiceToolUart.Entity.MarkEntity"/> class のインスタンスを初期化
        /// </summary>
        /// <param name="no">No</param>
        /// <param name="receivedTime">受信日時</param>
        public MarkEntity(int no, DateTime receivedTime)
        {
            this.No = no;
            this.ReceivedTime = receivedTime;
        }

        #region Clone

        /// <summary>
        /// 複製を取得
        /// </summary>
        /// <returns>複製</returns>
        public MarkEntity Clone()
        {
            return (MarkEntity)this.CloneableClone();
        }

        /// <summary>
        /// CloneableClone
        /// </summary>
        private object CloneableClone()
        {
            return new MarkEntity(this.No, this.ReceivedTime);
        }

        object ICloneable.Clone() => this.CloneableClone();
        #endregion

        #region Compare
        /// <summary>
        /// Compares No only; two marks with the same No but different ReceivedTime sort as equal
        /// while Equals returns false.
        /// </summary>
        public int CompareTo(MarkEntity? other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));

            //以下はNoで比較
            return this.No.CompareTo(other.No);
        }

        public override bool Equals(object? obj) => obj is MarkEntity entity && this.Equals(entity);

        public bool Equals(MarkEntity? other) => other is object
            && this.No.Equals(other.No) //No
            && this.ReceivedTime.Equals(other.ReceivedTime); //受信日時

        public override int GetHashCode()
        {
            return this.No.GetHashCode() ^ this.ReceivedTime.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal, a null and a non-null are not; otherwise Equals decides.
        /// </summary>
        public static bool operator ==(MarkEntity x, MarkEntity y)
        {
            if (x is object)
                return x.Equals(y);

            return y is null;
        }

        public static bool operator !=(MarkEntity x, MarkEntity y)
        {
            return !(x == y);
        }
        #endregion

    }
}
