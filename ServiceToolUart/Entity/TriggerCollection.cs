/*
 * A list of trigger entries that is copied deeply: both Clone forms build a new collection holding
 * a Clone of each entry.
 */
namespace ServiceToolUart.Entity
{
    /// <summary>
    /// モーショントリガー情報のコレクションクラスです。
    /// </summary>
    [Serializable]
    public sealed class TriggerCollection : List<TriggerEntity>, ICloneable
    {
        #region ICloneable メンバー

        /// <summary>
        /// クローンを作成します。
        /// </summary>
        /// <returns></returns>
        public TriggerCollection Clone()
        {
            return (TriggerCollection)this.CloneableClone();
        }
        /// <summary>
        /// Entries are added in the same order, so indexes match the source.
        /// </summary>
        private Object CloneableClone()
        {
            var retVal = new TriggerCollection();

            foreach (var item in this)
            {
                retVal.Add(item.Clone());
            }

            return retVal;
        }

        Object ICloneable.Clone()
        {
            return this.CloneableClone();
        }

        #endregion
    }
}
