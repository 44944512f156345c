using System;

using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces;

namespace Siemens.Energy.Siguard.UI.Domain.Services
{
    /// <summary>
    /// Unit type.
    /// </summary>
    public class UnitType : IUnitType, IEquatable<UnitType>
    {
        #region Members

        /// <summary>
        /// Unit type id.
        /// </summary>
        protected internal int _id;

        /// <summary>
        /// Unit type name.
        /// </summary>
        protected internal string _name;

        /// <summary>
        /// Unit type unit.
        /// </summary>
        protected internal string _unit;

        #endregion

        #region Properties

        /// <summary>
        /// Gets and Setss Id.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets and Setss Name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets and Setss Unit.
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        #endregion

        #region Equal operations

        /// <summary>
        /// Implementation of IEquatable.
        /// </summary>
        /// <param name="other"> UnitType.</param>
        /// <returns>Equals yes or no.</returns>
        public bool Equals(UnitType other)
        {
            // A null argument is never equal, so Equals(null) returns false rather than throwing.
            if (other == null)
            {
                return false;
            }

            if (Id != other.Id)
            {
                return false;
            }

            // Name and Unit are compared by string value, and case matters. Two nulls count as
            // equal.
            if (Name != other.Name)
            {
                return false;
            }

            if (Unit != other.Unit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overrides GetHashCode().
        /// </summary>
        /// <returns> HashCode.</returns>
        public override int GetHashCode()
        {
            // A null Name or Unit contributes 0, since Equals accepts nulls. XOR also lets fields
            // cancel; for example, Id 3 with equal Name and Unit strings hashes to 3.
            return Id.GetHashCode() ^ (Name == null ? 0 : Name.GetHashCode()) ^ (Unit == null ? 0 : Unit.GetHashCode());
        }

        /// <summary>
        /// Implementation of Equal.
        /// </summary>
        /// <param name="obj"> Unit type.</param>
        /// <returns> Equals yes or no.</returns>
        public override bool Equals(object obj)
        {
            // A subclass instance passes this cast and is compared on these three fields only.
            UnitType ftObj = obj as UnitType; 

            return ftObj != null && this.Equals(ftObj);
        }

        /// <summary>
        /// Operator ==.
        /// </summary>
        /// <param name="ut1"> Unit type.</param>
        /// <param name="ut2"> Unit type.</param>
        /// <returns> Equals yes or no.</returns>
        public static bool operator ==(UnitType ut1, UnitType ut2)
        {
            // The reference check comes first, so null == null returns true without dereferencing.
            if (object.ReferenceEquals(ut1, ut2))
            {
                return true;
            }

            // Both operands are checked for null before calling Equals, because ut1.Equals would
            // throw on a null ut1.
            if (object.ReferenceEquals(ut1, null))
            {
                return false;
            }

            if (object.ReferenceEquals(ut2, null))
            {
                return false;
            }

            return ut1.Equals(ut2);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        /// <param name="ut1"> Unit type.</param>
        /// <param name="ut2"> Unit type.</param>
        /// <returns> Equals yes or no.</returns>
        public static bool operator !=(UnitType ut1, UnitType ut2)
        {
            // This mirrors operator == exactly, so != is always the negation of ==.
            if (object.ReferenceEquals(ut1, ut2))
            {
                return false;
            }

            if (object.ReferenceEquals(ut1, null))
            {
                return true;
            }

            if (object.ReferenceEquals(ut2, null))
            {
                return true;
            }

            return !ut1.Equals(ut2);
        }

        #endregion
    }
}
