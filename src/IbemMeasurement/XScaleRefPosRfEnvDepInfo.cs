/*
 * Wraps the "XRefPosition_RfEnv" enum as a dependency node, which XScaleRefLevelRfEnvDepInfo lists
 * as a superior.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.BluetoothEnums;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.IbemMeasurement
{
   public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
   {
      public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
         : base(data.SafeGet<IEnumParameter>("XRefPosition_RfEnv"), data)
      {
      }
   }
}
