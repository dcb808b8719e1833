using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Specifies the order for the disturbance details table.
	/// </summary>
	/// <remarks>
	/// Specifies the order the results are shown in the disturbance details table and
	/// the order in which results are returned by the accessor methods that return the table contents.
	/// </remarks>
	public enum DanListSortBy
	{
		/// <summary>
		/// Sorted by the time at which the disturbance started.
		/// </summary>
		[EnumGuiName("Time")]Time,

		/// <summary>
		/// Sorted by the length of time the disturbance lasted.
		/// </summary>
		[EnumGuiName("Duration")]Duration,

		/// <summary>
		/// Sorted by the peak amplitude reached by the disturbance.
		/// </summary>
		[EnumGuiName("PeakAmptd")]PeakAmplitude,

		/// <summary>
		/// Sorted by the quasi-peak amplitude of the disturbance.
		/// </summary>
		[EnumGuiName("QpdAmptd")]QpdAmplitude,

		/// <summary>
		/// Sorted by the type of disturbance.
		/// </summary>
		[EnumGuiName("TypeOfDist")]TypeOfDisturbance
	} /* enum DanListSortBy */
}
