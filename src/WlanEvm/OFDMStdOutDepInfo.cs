/*
 * Registers the 11n subcarrier standard parameter with the dependency base class and adds no
 * adjustment logic of its own.
 */
using Keysight.SA.Data;

using Common.DR;

using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for OFDMStdOutDepInfo.
	/// </summary>
	public class OFDMStdOutDepInfo : DataObjDepInfo
	{
		public OFDMStdOutDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>( NameStrings.SubCarrierStd11n ) as IParameter, data)
		{
		}
	}
}
