/*
 * Registers the CDMA1xEVDO ACP offset gate delay time parameter as a data object and adds no
 * behaviour of its own.
 */
namespace BriroDor.Measurements.Acpr
{
    using BriroDor.InstInterfaces;

    public class CDMA1xEVDO_OffsetGateDelayDepInfo : global::Common.DR.DataObjDepInfo
    {
        public CDMA1xEVDO_OffsetGateDelayDepInfo(IDataDictionary data)
            : base((Keysight.SA.Data.IParameter)data.SafeGet<Keysight.SA.Data.ITimeParameter>("CDMA1xEVDO_ACP_OffsetGateDelay"), data)
        {
        }
    }
}
