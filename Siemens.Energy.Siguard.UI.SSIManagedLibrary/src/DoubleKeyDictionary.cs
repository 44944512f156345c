/*
 * Maps a pair of keys to a value by nesting: the first key selects an inner dictionary, created on
 * first write, and the second key selects the value in it. Enumeration flattens the nesting into
 * one DoubleKeyPairValue per entry. Equals walks the entries of the other dictionary, looks each
 * one up here, and then compares the totals.
 */
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Outer dictionary on the first key holding inner dictionaries on the second key. Equals
    /// compares the content: the same key pairs with equal values.
    /// </summary>
    public class DoubleKeyDictionary<K, T, V> : IDoubleKeyDictionary<K, T, V>
    {
        private Dictionary<K, Dictionary<T, V>> _outer = new Dictionary<K, Dictionary<T, V>>();

        public V this[K index1, T index2]
        {
            // Reading an absent pair throws KeyNotFoundException at either level. Writing creates
            // the inner dictionary when needed and overwrites a value that exists.
            get { return _outer[index1][index2]; }
            set { inner(index1)[index2] = value; }
        }

        public bool Equals(IDoubleKeyDictionary<K, T, V> other)
        {
            if (other == null)
                return false;
            int count = 0;
            IEnumerator<IDoubleKeyPairValue<K, T, V>> pairs = other.GetEnumerator();
            while (pairs.MoveNext())
            {
                Dictionary<T, V> values;
                V value;
                if (!_outer.TryGetValue(pairs.Current.Key1, out values) ||
                    !values.TryGetValue(pairs.Current.Key2, out value) ||
                    !EqualityComparer<V>.Default.Equals(value, pairs.Current.Value))
                    return false;
                count++;
            }
            // Every entry of other was found here, so equal totals mean nothing stored here is
            // missing from other. For example, 3 entries found against 4 stored gives false.
            return count == _outer.Values.Sum(values => values.Count);
        }

        /// <summary>
        /// Returns the live outer dictionary, not a copy, so changes made through it show up here.
        /// </summary>
        public Dictionary<K, Dictionary<T, V>> GetOuterDictionary()
        {
            return _outer;
        }

        public void Add(K key1, T key2, V value)
        {
            // Add throws ArgumentException when the pair already exists, unlike the indexer's
            // setter.
            inner(key1).Add(key2, value);
        }

        public IEnumerator<IDoubleKeyPairValue<K, T, V>> GetEnumerator()
        {
            foreach (KeyValuePair<K, Dictionary<T, V>> outerPair in _outer)
                foreach (KeyValuePair<T, V> innerPair in outerPair.Value)
                    yield return new DoubleKeyPairValue<K, T, V>(outerPair.Key, innerPair.Key, innerPair.Value);
        }

        /// <summary>
        /// Gets or creates the inner dictionary for key1. The indexer's setter and Add both use it.
        /// </summary>
        private Dictionary<T, V> inner(K key1)
        {
            Dictionary<T, V> values;
            if (!_outer.TryGetValue(key1, out values))
            {
                values = new Dictionary<T, V>();
                _outer.Add(key1, values);
            }
            return values;
        }
    }
}
