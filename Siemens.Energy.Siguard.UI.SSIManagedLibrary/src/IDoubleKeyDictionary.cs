using System.Collections.Generic;
using System.Linq;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// 2 dimensional dictionary for any arbitrary values corresponding to the values from IxChannelDataRaw
    /// first dimension is the time stamp as system tick value
    /// second dimension is the channel id
    /// </summary>
    public interface IDoubleKeyDictionary<K, T, V> 
    {
        V this[K index1, T index2] { get; set; }    // set and get values by index
        /// <summary>
        /// This overload does not override object.Equals; implementations decide whether content or
        /// reference is compared.
        /// </summary>
        bool Equals(IDoubleKeyDictionary<K,T,V> other); // compare containers if they are equal
        Dictionary<K, Dictionary<T, V>> GetOuterDictionary();   // provides full data as general net dictionary type
        void Add(K key1, T key2, V value); // adds data as an keypair2 value type combined to key1
        IEnumerator<IDoubleKeyPairValue<K,T,V>> GetEnumerator(); // base of a for/while/foreach enumeration of all tuples with key pairs and values
    }
}
