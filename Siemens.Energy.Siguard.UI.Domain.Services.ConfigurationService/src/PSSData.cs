using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// PSSData.
    /// </summary>
    public class PSSData : IPSSData
    {  
        #region Members

        /// <summary>
        /// ID and Limit have no setters, so they can only be assigned through these internal
        /// fields; Name alone is publicly writable.
        /// </summary>
        internal int _id;

        /// <summary>
        /// A limit of 0 is indistinguishable from one that was never set.
        /// </summary>
        internal double _limit;

        internal string _name;

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets ID.
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets Limit.
        /// </summary>
        public double Limit
        {
            get { return _limit; }
        }

        /// <summary>
        /// Gets or sets Name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        #endregion
    }
}
