/*
 * Pairs keys with data values in a list searched by key. Lookup is a linear scan that returns the
 * first match, so duplicate keys are allowed and later ones are never found.
 */
using System.Collections.Generic;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 带键的数据项
    /// </summary>
    public class MultiSubItem<TKey, TData>
    {
        private TKey key;
        private TData dataDomain;

        public MultiSubItem(TKey key, TData dataDomain)
        {
            this.key = key;
            this.dataDomain = dataDomain;
        }

        public TKey Key { get { return key; } }

        public TData DataDomain { get { return dataDomain; } }
    }

    /// <summary>
    /// 按键查找的数据列表；FindIndex 找不到时返回 -1
    /// </summary>
    public class MultiSubItemList<TKey, TData> : List<MultiSubItem<TKey, TData>>
    {
        public void Add(TKey key, TData data)
        {
            Add(new MultiSubItem<TKey, TData>(key, data));
        }

        public int FindIndex(TKey key)
        {
            // The default equality comparer accepts null keys, and compares strings ordinally and
            // case-sensitively.
            return FindIndex(delegate(MultiSubItem<TKey, TData> item) { return EqualityComparer<TKey>.Default.Equals(item.Key, key); });
        }
    }
}
