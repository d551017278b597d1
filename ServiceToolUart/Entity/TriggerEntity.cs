/*
 * A motion trigger: a trigger string, how it is matched and a list of motion entries. When
 * CompareMethod is Regex, the trigger string is compiled once into a cached Regex; otherwise
 * RegexTrigger stays null. Clone copies the string and the method and clones each motion. Ordering
 * uses the trigger string alone, while equality also needs the same method and equal Items.
 */
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// モーショントリガー情報クラスです。
    /// </summary>
    [Serializable]
    public sealed class TriggerEntity : ICloneable
                                      , IComparable, IComparable<TriggerEntity>
                                      , IEquatable<TriggerEntity>
    {
        /// <summary>
        /// 条件判定方法
        /// </summary>
        public CompareMethod CompareMethod { get; set; }

        /// <summary>
        /// Cache behind RegexTrigger, filled on the first read of that property, so an invalid
        /// pattern throws ArgumentException at that read rather than when Trigger is set. Because
        /// the cache is filled once, changing Trigger or CompareMethod later does not rebuild it.
        /// With any other CompareMethod, the null-coalescing assignment stores null and the
        /// property returns null.
        /// </summary>
        public Regex? _regexTrigger;

        /// <summary>
        /// 正規表現型の条件判定用のRegexクラス
        /// </summary>
        public Regex RegexTrigger
            => this._regexTrigger ??= this.CompareMethod == CompareMethod.Regex
                ? new Regex(Trigger, RegexOptions.Compiled | RegexOptions.CultureInvariant)
                : this._regexTrigger;

        #region モーショントリガー情報に関連するプロパティ
        /// <summary>
        /// モーショントリガー名を取得または設定します。
        /// </summary>
        public String Trigger { get; set; } = String.Empty;

        /// <summary>
        /// モーション情報リストを取得します。
        /// </summary>
        [XmlArrayItem(typeof(MotionEntity))]
        public MotionCollection Items { get; } = new MotionCollection();
        #endregion

        #region ICloneable メンバー
        /// <summary>
        /// クローンを作成します。
        /// </summary>
        /// <returns></returns>
        public TriggerEntity Clone()
        {
            return (TriggerEntity)this.CloneableClone();
        }

        /// <summary>
        /// The copy starts with an empty regex cache, so it compiles its own on first use.
        /// </summary>
        private Object CloneableClone()
        {
            var entity = new TriggerEntity
            {
                Trigger = this.Trigger,
                CompareMethod = this.CompareMethod
            };

            foreach (var item in Items)
            {
                entity.Items.Add(item.Clone());
            }

            return entity;
        }

        Object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        #endregion

        #region IComparable メンバー
        /// <summary>
        /// TriggerEntityインスタンスが占める位置が、指定したオブジェクトの位置の前か後かの比較を行います。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object? obj)
        {
            // A null argument reaches ThrowIfNull and throws ArgumentNullException; an object of
            // another type fails the cast with InvalidCastException.
            return this.CompareTo((TriggerEntity?)obj);
        }
        #endregion

        #region IComparable<TriggerEntity> メンバー

        /// <summary>
        /// TriggerEntityインスタンスが占める位置が、指定したTriggerEntityの位置の前か後かの比較を行います。
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(TriggerEntity? other)
        {
            ArgumentNullException.ThrowIfNull(other);

            // Culture-sensitive comparison of the trigger string only; CompareMethod and Items do
            // not affect the order.
            return this.Trigger.CompareTo(other.Trigger);
        }

        #endregion

        #region IEquatable<TriggerEntity> メンバー
        /// <summary>
        /// 対象のTriggerEntityインスタンスが、指定したObjectと等しいかどうかを判断します。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override Boolean Equals(Object? obj)
        {
            return obj is TriggerEntity other && this.Equals(other);
        }

        /// <summary>
        /// 対象のTriggerEntityインスタンスが、指定したTriggerEntityと等しいかどうかを判断します。
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Equals(TriggerEntity? other)
        {
            // Trigger uses ordinal equality, CompareMethod enum equality and Items the
            // collection's own Equals; the cached regex is not compared.
            return other != null
                && this.Trigger.Equals(other.Trigger)
                && this.CompareMethod.Equals(other.CompareMethod)
                && this.Items.Equals(other.Items);
        }
        #endregion

        #region Object メンバー
        public override Int32 GetHashCode()
        {
            // XOR of the hashes of the three parts that Equals compares.
            return this.Trigger.GetHashCode()
                 ^ this.CompareMethod.GetHashCode()
                 ^ this.Items.GetHashCode();
        }
        #endregion

        #region 演算子のオーバーロード: TriggerEntity

        public static Boolean operator ==(TriggerEntity x, TriggerEntity y)
        {
            // Two nulls are equal, and a null left side matches only a null right side.
            return x is not null ? x.Equals(y) : y is null;
        }
        public static Boolean operator !=(TriggerEntity x, TriggerEntity y)
        {
            return !(x == y);
        }
        #endregion
    }
}
