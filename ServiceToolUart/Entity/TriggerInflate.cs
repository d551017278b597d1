/*
 * An expanded trigger: a trigger string with a list of motion items. Clone makes a new instance
 * holding a cloned copy of each item. Equality compares the trigger string and then the items in
 * order. The hash code draws only on the trigger string and the item count, so equal instances
 * always hash alike. A private helper turns a step string into an integer.
 */
using ServiceToolUart.Extensions;
using System.Globalization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// インフレトリガー情報クラスです。
    /// </summary>
    [Serializable]
    public sealed class TriggerInflate : ICloneable
                                       , IEquatable<TriggerInflate>
    {
        /// <summary>
        /// ステップ文字列を実際のステップ値に変換します。
        /// </summary>
        private static Int32 StepToActualValue(String stepString)
        {
            // Blank or null input means step 0. Text starting with lowercase "0x" goes to the hex
            // converter; anything else is parsed as an invariant-culture decimal, so "25" gives
            // 25, while "0X10" or other non-numeric text throws FormatException.
            if (String.IsNullOrWhiteSpace(stepString))
            {
                return 0;
            }

            return stepString.StartsWith("0x")
                ? stepString.HexStringToInteger()
                : Int32.Parse(stepString, CultureInfo.InvariantCulture);
        }

        #region インフレトリガー情報に関連するプロパティ

        /// <summary>
        /// モーショントリガー名を取得または設定します。
        /// </summary>
        public String Trigger { get; set; } = String.Empty;

        /// <summary>
        /// モーション情報リストを取得します。
        /// </summary>
        public List<MotionInflate> Items { get; set; } = new List<MotionInflate>();

        #endregion

        #region ICloneable メンバー
        /// <summary>
        /// クローンを作成します。
        /// </summary>
        /// <returns></returns>
        public TriggerInflate Clone()
        {
            // Items are cloned one by one into the new list, so the copy and the source do not
            // share a list.
            var entity = new TriggerInflate { Trigger = Trigger };

            foreach (var item in Items)
            {
                entity.Items.Add(item.Clone());
            }

            return entity;
        }

        /// <summary>
        /// クローンを作成します。
        /// </summary>
        /// <returns></returns>
        public Object CloneableClone()
        {
            // Public object-returning form that delegates to the typed Clone.
            return this.Clone();
        }

        Object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        #endregion

        #region IEquatable<TriggerInflate> メンバー
        /// <summary>
        /// 対象のTriggerInflateインスタンスが、指定したObjectと等しいかどうかを判断します。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override Boolean Equals(Object? obj)
        {
            // The as-cast turns null or any other type into null, which Equals treats as not
            // equal.
            return this.Equals(obj as TriggerInflate);
        }

        /// <summary>
        /// 対象のTriggerInflateインスタンスが、指定したTriggerInflateと等しいかどうかを判断します。
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Equals(TriggerInflate? other)
        {
            // Items are compared one by one, so a clone's separate list counts as equal.
            return other != null
                && String.Equals(this.Trigger, other.Trigger)
                && this.Items.SequenceEqual(other.Items);
        }

        #endregion

        #region Object メンバー
        public override Int32 GetHashCode()
        {
            // Combines the trigger hash (0 when null) with the item count. Equal instances have
            // equal triggers and equal counts, so they always get the same hash, and item contents
            // do not affect it.
            return 0x1F
                 ^ (this.Trigger == null ? 0 : Trigger.GetHashCode()) // Nullableを許容
                 ^ (this.Items == null ? 0 : Items.Count);    // Nullableを許容
        }
        #endregion
    }
}
