/*
 * Carries one key pair and its value as settable properties. ToString prints them as "Key1, Key2:
 * Value", for example "3, A: 1.5".
 */
namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// One entry of a DoubleKeyDictionary.
    /// </summary>
    public class DoubleKeyPairValue<K, T, V> : IDoubleKeyPairValue<K, T, V>
    {
        public DoubleKeyPairValue(K key1, T key2, V value)
        {
            Key1 = key1;
            Key2 = key2;
            Value = value;
        }

        public K Key1 { get; set; }
        public T Key2 { get; set; }
        public V Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, {1}: {2}", Key1, Key2, Value);
        }
    }
}
