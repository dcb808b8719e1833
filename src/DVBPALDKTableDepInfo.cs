/*
 * Wraps the "DVB Pal-D/K Table" enum parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBPALDKTableDepInfo : DataObjDepInfo
   {
      public DVBPALDKTableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB Pal-D/K Table" ), data )
      {
      }
   }
}
