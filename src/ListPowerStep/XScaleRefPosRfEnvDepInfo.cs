/*
 * Registers LPS_XRefPosition_RfEnv as a dependency, which XScaleRefLevelRfEnvDepInfo lists as a
 * superior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.ListPowerStep
{
    public class XScaleRefPosRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LPS_XRefPosition_RfEnv"), data)
        {
        }
    }
}
