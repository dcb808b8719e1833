/*
 * Wraps the "DVB Pal-I Table" enum parameter from the data dictionary as a dependency node with no
 * superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBPALITableDepInfo : DataObjDepInfo
   {
      public DVBPALITableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB Pal-I Table" ), data )
      {
      }

   }
}
