/*
 * Wraps the "DVB NTSC-J Table" enum parameter from the data dictionary as a dependency node
 * without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBNTSCJTableDepInfo : DataObjDepInfo
   {
      public DVBNTSCJTableDepInfo( IDataDictionary data )
         : base( data.SafeGet<IEnumParameter>( "DVB NTSC-J Table" ), data )
      {
      }

   }
}
