/*
 * Two plain dependency nodes: one for the IF filter type enum and one for the information
 * bandwidth frequency. Both are superiors of the pre-ADC filter bandwidth node, which reads these
 * values to derive its own. The filter type node is also a superior of the restart node.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class InfoBwTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        public InfoBwTypeDepInfo(IDataDictionary data) : base((IParameter)data.SafeGet<IEnumParameter>("PVT_IFFilterType"), data)
        { }
    }

    public class InfoBWDepInfo : global::Common.DR.DataObjDepInfo
    {
        public InfoBWDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<IFrequencyParameter>("PVT_InfoBw"), data, new System.Type[0])
        { }
    }
}
