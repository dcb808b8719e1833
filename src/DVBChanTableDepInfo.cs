/*
 * Wraps the "DVB Channel Table" enum parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBChanTableDepInfo : DataObjDepInfo
   {
      public DVBChanTableDepInfo( IDataDictionary data ) :
          base( data.SafeGet<IEnumParameter>( "DVB Channel Table" ), data )
      {
      }

   }
}
