/*
 * Wraps the "DoYAutoScale_RF" boolean as a dependency node, which both Y scale resolvers here list
 * as a superior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class DoYAutoScaleDepInfo : DataObjDepInfo
   {
      public DoYAutoScaleDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_RF"), data)
      {
      }
   }
}
