/*
 * Binds the "YRefPosition" enum parameter as a plain node; the Y reference level node lists it as
 * a superior.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.TdPvT
{
    public class YScaleRefPosRfEnvDepInfo : global::Common.DR.DataObjDepInfo
    {
        public YScaleRefPosRfEnvDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("YRefPosition"), data) { }
    }
}
