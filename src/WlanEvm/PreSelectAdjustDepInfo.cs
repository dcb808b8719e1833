/*
 * Registers the preselector adjust parameter with the dependency base class and overrides nothing,
 * so base behavior applies.
 */
using Keysight.SA.Data;

using Common.DR;

using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for PreSelectAdjustDepInfo.
	/// </summary>
	public class PreSelectAdjustDepInfo : DataObjDepInfo
	{
		public PreSelectAdjustDepInfo(IDataDictionary dd)
			:base( dd.SafeGet<IParameter>("Preselector Adjust"), dd)
		{
		}
	}
}
