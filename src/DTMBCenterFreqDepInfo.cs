using Keysight.SA.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;

using IObject = Keysight.SA.Data.IObject;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Summary description for DTMB_CenterFreqDepInfo
	/// </summary>
	public class DTMBCenterFreqDepInfo:DataObjDepInfo
	{
		/// <summary>
		/// Creates a new DTMBCenterFreqDepInfo
		/// </summary>
		public DTMBCenterFreqDepInfo(IDataDictionary data) :
			base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data)
		{
		}
	}
}
