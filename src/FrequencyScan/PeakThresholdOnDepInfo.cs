using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency Info class to control constraint on Threshold state and line state
    /// All dependencies and constraints go here.
    /// </summary>
	public class PeakThresholdOnDepInfo : DataObjDepInfo
	{
		#region Methods.

		/// <summary>
		/// Constructor.
		/// </summary>
		public PeakThresholdOnDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("PeakThresholdOn"), data)
		{
		}
		
		#endregion
	}
}
