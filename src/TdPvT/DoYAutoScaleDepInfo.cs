using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.TdPvT
{
	/// <summary>
	/// Dependee info for DoYAutoScaleRfEnv parameter.
	/// </summary>
	public class DoYAutoScaleDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Constructs a new <see cref="DoYAutoScaleDepInfo"/>.
		/// </summary>
		/// <param name="data">The data dictionary used to dig out the DoYAutoScaleRfEnv parameter.</param>
		public DoYAutoScaleDepInfo(IDataDictionary data)
			: base(DicUtil.SafeBind(data, "PVT_DoYAutoScale_RfEnv", typeof(IBooleanParameter)) as IBooleanParameter)
		{ }
	}
}
