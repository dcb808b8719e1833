using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Provides default value based on MeasurementChanged notification.
	/// </summary>
	/// <date>7/24/2014</date>	
	public class YScaleRefPosUnusedToneErrorDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Wraps the reference position parameter only, with no supporting dependencies and no
		/// adjustment of its own.
		/// </summary>
		public YScaleRefPosUnusedToneErrorDepInfo( IDataDictionary info )
			: base( info.SafeGet<IEnumParameter>( NameStrings.YScaleRefPosUnusedToneError ) )
		{
		}
	}
}
