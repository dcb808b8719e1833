using BriroDor.Common;
using BriroDor.Types;

namespace BriroDor.Measurements.MeasurementOperation
{
	/// <summary>
	/// The type of Power Search used 
	/// </summary>
	public enum PowerSearchModeType
	{
		/// <summary>
		/// Values are implicit, 0 to 2, so reordering members changes their numbers.
		/// </summary>
		modeAVG,
		modePEAK,
		modePeakAVG
	}
}
