/*
 * Wraps the "DVB Pal-B/G Table" enum parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBPALBGTableDepInfo : DataObjDepInfo
   {
      public DVBPALBGTableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB Pal-B/G Table" ), data )
      {
      }

   }
}
