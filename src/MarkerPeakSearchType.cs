namespace BriroDor.Measurements
{
	/// <summary>
	/// Specifies the peak search type
	/// </summary>
	public enum MarkerPeakSearchType
	{
		/// <summary>
		/// Minimum marker type.
		/// </summary>
		Min = 0,

		/// <summary>
		/// Maximum marker type.
		/// </summary>
		Max = 1,

		/// <summary>
		/// Next Peak search Type.
		/// </summary>
		NextLow = 2,

		/// <summary>
		/// Next Peak Search Type
		/// </summary>
		NextHigh = 3,

		/// <summary>
		/// /Next Peak Search Type Toward left
		/// </summary>
		NextLeft = 4,

		/// <summary>
		/// Next Peak Search Type towards Right
		/// </summary>
		NextRight = 5
	}
}
