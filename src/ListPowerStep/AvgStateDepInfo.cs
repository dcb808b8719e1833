/*
 * Wraps the "Average State" boolean as a dependency node with no superiors; DirtyMarkerDepInfo
 * also reads it to decide whether average changes matter.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class AvgStateDepInfo : DRCL.DataObjDepInfo
    {
        public AvgStateDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("Average State"),
            data)
        {
        }
    }
}
