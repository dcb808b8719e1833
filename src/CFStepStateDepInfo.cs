/*
 * Wraps the "Center Frequency Step State" boolean parameter from the data dictionary as a
 * dependency node without superiors.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
   public class CFStepStateDepInfo : DataObjDepInfo
   {
      public CFStepStateDepInfo( IDataDictionary data ) :
          base( data.SafeGet<IBooleanParameter>( "Center Frequency Step State" ), data)
      {
      }
   }
}
