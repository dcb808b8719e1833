namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// The type of Auto Ranging being done
	/// </summary>
	public enum AttenRangeType
	{
		/// <summary>
		/// ADC Clip
		/// </summary>
		ADCClip = 0,
		/// <summary>
		/// TOI
		/// </summary>
		TOI = 1
	}
}
