/*
 * Declares an empty KmlFactory class with only a parameterless constructor.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class KmlFactory
    {
        public KmlFactory() { }



    }
}
