namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    /// <summary>
    /// Selects which sub-value of a channel sample to read.
    /// </summary>
    public enum eChannelSubValueType
    {
        /// <summary>
        /// Value based analog and phasor condition data.
        /// </summary>
		Value = 0,
        /// <summary>
        /// A timeslice of values minimum based value.
        /// </summary>
		MinValue = 1,
        /// <summary>
        /// A timeslice of values maximum based value.
        /// </summary>
		MaxValue = 2,
        /// <summary>
        /// A timeslice of values average based value.
        /// </summary>
		AvgValue = 3,
        /// <summary>
        /// A timeslice of value comparing average based values.
        /// </summary>
		Angle = 4,
        /// <summary>
        /// A timeslice of value comparing minimum based values.
        /// </summary>
		MinAngle = 5,
        /// <summary>
        /// A timeslice of value comparing maximum based values.
        /// </summary>
		MaxAngle = 6,
        /// <summary>
        /// A timeslice of value comparing average based values.
        /// </summary>
		AvgAngle = 7,
        /// <summary>
        /// Digital data.
        /// </summary>
		Digital = 8,
        /// <summary>
        /// Discrete data.
        /// </summary>
		Discrete = 9,
        /// <summary>
        /// Real part of Value regardless to the condition data available at value based or timeslice of values.
        /// </summary>
		Real = 10,
        /// <summary>
        /// Imaginary part of Value regardless to the condition data available at value based or timeslice of values.
        /// </summary>
		Imag = 11,
        /// <summary>
        /// Retrieve the state of the Value.
        /// </summary>
		Quality = 12,
        /// <summary>
        /// Retrieve the condition states of the Value.
        /// </summary>
		State = 13
    }
}
