/*
 * Wraps the "DVB NTSC-B Table" enum parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBNTSCBTableDepInfo : DataObjDepInfo
   {
      public DVBNTSCBTableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB NTSC-B Table" ), data )
      {
      }

   }
}
