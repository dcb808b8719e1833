/*
 * Wraps the "Average Type" enum as a dependency node with no superiors; DirtyMarkerDepInfo ignores
 * its changes while averaging is off.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class AvgTypeDepInfo : DRCL.DataObjDepInfo
    {
        public AvgTypeDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IEnumParameter>("Average Type"),
            data)
        {
        }
    }
}
