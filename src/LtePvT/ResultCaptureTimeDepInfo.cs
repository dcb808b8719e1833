using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
	/// <summary>
	/// Similar to SampleRateDepInfo, but just used as a dependency placeholder.
	/// </summary>
	public class ResultCaptureTimeDepInfo : DataObjDepInfo
	{
		#region Constructors

		/// <summary>
		/// Passes no data dictionary, unlike its siblings; it only holds "PVT_CaptureTime" as a
		/// dependency node.
		/// </summary>
		public ResultCaptureTimeDepInfo(IDataDictionary data)
			: base(data.SafeGet<ITimeParameter>("PVT_CaptureTime"))
		{}
		#endregion
	}
}
