/*
 * A translation entry: a key and its list of key-value items. Clone builds a new entity with the
 * same key and a cloned copy of each item. Ordering compares keys only. Equality needs both equal
 * keys and Items.Equals, and the hash code is built from the same two parts.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// 表示翻訳情報クラスです。
    /// </summary>
    [Serializable]
    public sealed class TranslateEntity : System.ICloneable
                                        , IComparable, IComparable<TranslateEntity>
                                        , IEquatable<TranslateEntity>
    {
        #region 翻訳情報に関連するプロパティ

        /// <summary>
        /// キー値を取得または設定します。
        /// </summary>
        public String Key { get; set; } = String.Empty;

        /// <summary>
        /// 翻訳情報リストを取得します。
        /// </summary>
        [XmlArrayItem(typeof(KeyValueEntity))]
        public KeyValueCollection Items { get; } = new KeyValueCollection();

        #endregion

        #region ICloneable メンバー

        /// <summary>
        /// クローンを作成します。
        /// </summary>
        /// <returns></returns>
        public TranslateEntity Clone()
        {
            return (TranslateEntity)this.CloneableClone();
        }

        /// <summary>
        /// Items are added one by one through their own Clone, so adding or removing items on the
        /// copy leaves the original list untouched.
        /// </summary>
        private Object CloneableClone()
        {
            var entity = new TranslateEntity() { Key = this.Key };

            foreach (var item in this.Items)
            {
                entity.Items.Add(item.Clone());
            }

            return entity;
        }

        /// <summary>
        /// The explicit ICloneable form shares the same copy logic but returns object.
        /// </summary>
        Object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        #endregion

        #region IComparable メンバー

        /// <summary>
        /// TranslateEntityインスタンスが占める位置が、指定したオブジェクトの位置の前か後かの比較を行います。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Int32 CompareTo(object? obj)
        {
            // Anything that is not a TranslateEntity, null included, throws ArgumentException.
            if (obj is not TranslateEntity)
            {
                throw new ArgumentException(nameof(obj));
            }

            return this.CompareTo((TranslateEntity)obj);
        }

        #endregion

        #region IComparable<TranslateEntity> メンバー

        /// <summary>
        /// TranslateEntityインスタンスが占める位置が、指定したTranslateEntityの位置の前か後かの比較を行います。
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Int32 CompareTo(TranslateEntity? other)
        {
            ArgumentNullException.ThrowIfNull(other);

            // String.CompareTo compares with the current culture, so sort order can vary by
            // culture; only Key counts.
            return this.Key.CompareTo(other.Key);
        }

        #endregion

        #region IEquatable<TranslateEntity> メンバー

        /// <summary>
        /// 対象のTranslateEntityインスタンスが、指定したObjectと等しいかどうかを判断します。
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object? obj)
        {
            return obj is TranslateEntity other && this.Equals(other);
        }

        /// <summary>
        /// 対象のTranslateEntityインスタンスが、指定したTranslateEntityと等しいかどうかを判断します。
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Equals(TranslateEntity? other)
        {
            // Key uses ordinal string equality, and Items is compared through the collection's own
            // Equals.
            return other != null
                && this.Key.Equals(other.Key)
                && this.Items.Equals(other.Items);
        }

        #endregion
        #region Object メンバー

        public override Int32 GetHashCode()
        {
            // XOR of the hashes of the same two parts that Equals checks.
            return this.Key.GetHashCode()
                 ^ this.Items.GetHashCode();
        }

        #endregion

        #region 演算子のオーバーロード: TranslateEntity
        public static Boolean operator ==(TranslateEntity x, TranslateEntity y)
        {
            // Two nulls are equal, and a null left side equals only a null right side; otherwise
            // Equals decides.
            return x is not null ? x.Equals(y) : y is null;
        }
        public static Boolean operator !=(TranslateEntity x, TranslateEntity y)
        {
            return !(x == y);
        }

        #endregion
    }
}
