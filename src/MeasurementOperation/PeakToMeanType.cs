using System;
using BriroDor.Common;
using BriroDor.Types;

namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// Peak To Mean Type
	/// </summary>
	public enum PeakToMeanType
	{
		/// <summary>
		/// User Entry
		/// </summary>
		UserEntry,
		/// <summary>
		/// Measured
		/// </summary>
		Measured
	}
}
