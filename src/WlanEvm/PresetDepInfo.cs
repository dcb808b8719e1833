/*
 * Registers the WLAN preset parameter and connects the base class's data touched event at
 * construction.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

using Common.DR;


namespace BriroDor.Measurements.WlanEvm
{
	public class PresetDepInfo : DataObjDepInfo
	{
		public PresetDepInfo( IDataDictionary dd )
			: base( dd.SafeGet<IParameter>( NameStrings.WLANPreset ), dd )
		{
			ConnectDataTouchedEvent();
		}
	}
}
