namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
	/// <para>Interface for a key pair value</para>
    /// <para>This is the tuple type of the 2 key dictionary</para>
	/// </summary>
    public interface IDoubleKeyPairValue<K, T, V>
    {
        K Key1 { get; set; } // first key value
        T Key2 { get; set; } // seoncd key value
        V Value { get; set; } // dictionary stored value
        string ToString();
    }
}
