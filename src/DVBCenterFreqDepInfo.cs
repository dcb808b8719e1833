/*
 * Wraps the "Center Frequency" frequency parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBCenterFreqDepInfo : DataObjDepInfo
   {
      public DVBCenterFreqDepInfo( IDataDictionary data ) :
          base( data.SafeGet<IFrequencyParameter>( "Center Frequency" ), data )
      {
      }

   }
}
