using Keysight.SA.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;

using IObject = Keysight.SA.Data.IObject;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Summary description for DTMB_RadioBWDepInfo
	/// </summary>
	public class DTMBRadioBWDepInfo:DataObjDepInfo
	{
		/// <summary>
		/// Creates a new DTMBRadioBWDepInfo
		/// </summary>
		public DTMBRadioBWDepInfo(IDataDictionary data) :
			base(data.SafeGet<IEnumParameter>("Radio BW"), data)
		{
		}
	}
}
