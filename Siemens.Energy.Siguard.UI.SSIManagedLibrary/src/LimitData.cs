/*
 * Holds one limit of a given type with an editable value and an enabled flag. A new limit starts
 * at 0.0 and disabled.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
	public class LimitData : ILimitData
	{
		/// <summary>
		/// Private, so a limit cannot be created without a type. The type has no setter and cannot
		/// change afterwards.
		/// </summary>
		private LimitData()
		{
		}

		public LimitData(eLimitType type)
		{
            __Type = type;
            __Value = 0.0;
            __Enabled = false;
		}

		// -----------------------------------------------------
		#region public properties

        public eLimitType Type
		{
			get { return __Type; }
		}

        public double Value
		{
			get { return __Value; }
			set { __Value = value; }
		}

		public bool Enabled
		{
			get { return __Enabled; }
			set { __Enabled = value; }
		}
		#endregion

		// -----------------------------------------------------
        #region private variables
        private eLimitType __Type;
		private double __Value;
        private bool __Enabled;
		#endregion
	}
}
