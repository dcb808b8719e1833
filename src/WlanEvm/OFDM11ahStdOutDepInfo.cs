/*
 * Registers the 11ah subcarrier standard parameter with the dependency base class and adds no
 * adjustment logic of its own.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for OFDM11ahStdOutDepInfo.
	/// </summary>
	public class OFDM11ahStdOutDepInfo : DataObjDepInfo
	{
		public OFDM11ahStdOutDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>( NameStrings.SubCarrierStd11ah ) as IParameter, data)
		{
		}
	}
}
