/*
 * Registers the "View Selection" enum from the data dictionary as a dependency node, so other
 * nodes can list this type as a superior.
 */
using BriroDor.Measurements;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ChannelPower
{
    public class ISDBTChpViewSwitchDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ISDBTChpViewSwitchDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("View Selection"), data)
        {
        }
    }
}
