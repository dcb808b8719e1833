/*
 * Wraps LPS_SampleInterval as a dependency node with no superiors; DeltaTimeDepInfo lists it and
 * copies its value into the delta time.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class SampleIntervalDepInfo : DRCL.DataObjDepInfo
    {
        public SampleIntervalDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<ITimeParameter>("LPS_SampleInterval"),
            data)
        {
        }
    }
}
