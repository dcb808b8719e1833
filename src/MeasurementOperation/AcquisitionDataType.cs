namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// The kind of data an acquisition delivers
	/// </summary>
	public enum AcquisitionDataType
	{
		/// <summary>
		/// IQ Pairs
		/// </summary>
		IQPairs = 0,
		/// <summary>
		/// Swept Buckets
		/// </summary>
		SweptBuckets = 1
	}
}
