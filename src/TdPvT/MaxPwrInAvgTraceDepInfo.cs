using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.TdPvT
{
	/// <summary>
	/// Dependee info for Max Pwr In Avg Trace.
	/// </summary>
	public class MaxPwrInAvgTraceDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Constructs a new <see cref="MaxPwrInAvgTraceDepInfo"/>.
		/// </summary>
		/// <param name="data">The data dictionary used to dig out the MaxPower parameter.</param>
		public MaxPwrInAvgTraceDepInfo(IDataDictionary data)
			: base(DicUtil.SafeBind(data, "PVT_MaxPower", typeof(IAmplitudeParameter)) as IAmplitudeParameter)
		{ }
	}
}
