/*
 * Binds the "PVT_XRefPosition_RfEnv" enum parameter as a plain node; the X reference level node
 * reads it as a superior.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.TdPvT
{
    public class XScaleRefPosRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("PVT_XRefPosition_RfEnv"), data) { }
    }
}
