/*
 * Wraps the "DVB NTSC-M Table" enum parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBNTSCMTableDepInfo : DataObjDepInfo
   {
      public DVBNTSCMTableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB NTSC-M Table" ), data )
      {
      }

   }
}
