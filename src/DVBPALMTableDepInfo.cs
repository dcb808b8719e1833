/*
 * Wraps the "DVB Pal-M Table" enum parameter from the data dictionary as a dependency node with no
 * superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBPALMTableDepInfo : DataObjDepInfo
   {
      public DVBPALMTableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB Pal-M Table" ), data )
      {
      }

   }
}
