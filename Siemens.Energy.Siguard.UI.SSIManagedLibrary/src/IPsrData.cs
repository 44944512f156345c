using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    // Interface for an SIGUARD DSA Power Swing data record
    public interface IPsrData
    {
        ePsrQuality Quality { get; } // getter for the power swing quality flags
        IEnumerable<long> Measurements { get; } // getter for a list of all measurements id which have anomalies 
    }
}
