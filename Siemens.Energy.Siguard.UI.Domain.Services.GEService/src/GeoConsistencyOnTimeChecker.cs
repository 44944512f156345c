/*
 * Wraps a GeoConsistency so that its check can run through a method taking one object argument.
 * That argument is ignored.
 */
namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    public class GeoConsistencyOnTimeChecker
    {
        private GeoConsistency m_GeoConsistency;
        public GeoConsistencyOnTimeChecker(GeoConsistency geoConsistency)
        {
            m_GeoConsistency = geoConsistency;
        }

        public void CheckConsistency(object dummy)
        {
            m_GeoConsistency.CheckConsistency();
        }

    }
}
