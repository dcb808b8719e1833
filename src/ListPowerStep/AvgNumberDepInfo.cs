/*
 * Wraps the "Average Number" integer as a dependency node with no superiors; DirtyMarkerDepInfo
 * ignores its changes while averaging is off.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class AvgNumberDepInfo : DRCL.DataObjDepInfo
    {
        public AvgNumberDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IIntParameter>("Average Number"),
            data)
        {
        }
    }
}
