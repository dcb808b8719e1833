using Keysight.SA.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;

using IObject = Keysight.SA.Data.IObject;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Summary description for DTMBCFStepStateDepInfo
	/// </summary>
	public class DTMBCFStepStateDepInfo:DataObjDepInfo
	{
		/// <summary>
		/// Creates a new DTMBCFStepStateDepInfo
		/// </summary>
		public DTMBCFStepStateDepInfo(IDataDictionary data) :
			base(data.SafeGet<IBooleanParameter>("Center Frequency Step State"), data)
		{
		}
	}
}
