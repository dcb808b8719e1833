/*
 * Wraps the "Radio Std" enum parameter as a dependency node; RadioBWDepInfo lists it as a
 * superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
namespace BriroDor.Measurements
{
   public class RadioStdDepInfo : DataObjDepInfo
   {
      public RadioStdDepInfo( IDataDictionary data ) : base(
         data.SafeGet<IEnumParameter>( "Radio Std" ), data )
      {
      }
   }
}
