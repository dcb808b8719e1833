namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// Enumeration for MpaPreAmpState
	/// </summary>
	public enum MpaPreAmpState
	{
		/// <summary>
		/// Off
		/// </summary>
		Off,
		/// <summary>
		/// On
		/// </summary>
		On
	}
}
