/*
 * Wraps the "DVB Channel Number Step" integer parameter from the data dictionary as a dependency
 * node without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class DVBChanNumStepDepInfo : DataObjDepInfo
   {
      public DVBChanNumStepDepInfo( IDataDictionary data ) :
          base( data.SafeGet<IIntParameter>( "DVB Channel Number Step" ), data )
      {
      }
   }
}
