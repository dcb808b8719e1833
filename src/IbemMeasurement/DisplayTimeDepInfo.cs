/*
 * Wraps the "DisplayTime" parameter as a dependency node, which the X scale resolvers here list as
 * a superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class DisplayTimeDepInfo : DataObjDepInfo
   {
      public DisplayTimeDepInfo(IDataDictionary data)
         : base(data.SafeGet<IParameter>("DisplayTime"))
      {
      }
   }
}
