/*
 * A list of translation entries with lookup by key. The first GetEntity call builds a frozen
 * dictionary keyed by Key and caches it, so entries added or changed afterwards are not seen by
 * later lookups.
 */
using System.Collections.Frozen;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// 表示翻訳情報のコレクションクラスです。
    /// </summary>
    [XmlInclude(typeof(TranslateEntity))]
    [Serializable]
    public sealed class TranslateCollection : List<TranslateEntity>
    {
        /// <summary>
        /// キャッシュ保持した検索用辞書です。
        /// </summary>
        private FrozenDictionary<string, TranslateEntity>? _searchDic;

        /// <summary>
        /// 検索用辞書を取得します。
        /// </summary>
        private FrozenDictionary<string, TranslateEntity> SearchDictionary
            => this._searchDic ??=
                this.ToFrozenDictionary(x => x.Key, x => x);


        /// <summary>
        /// キーがStringKeyと一致する項目を抽出します。
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public TranslateEntity? GetEntity(string key)
        {
            // A missing key returns null instead of throwing.
            return !this.SearchDictionary.TryGetValue(key, out var retVal) ? null : retVal;
        }
    }
}
