/*
 * Wraps the "YRefPosition_RF" enum as a dependency node, which YScaleRefLevelRfEnvDepInfo lists as
 * a superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
   {
      public YScaleRefPosRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IEnumParameter>("YRefPosition_RF"), data)
      {
      }
   }
}
