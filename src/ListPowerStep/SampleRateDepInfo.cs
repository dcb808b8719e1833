/*
 * Wraps the LPS_SampleRate double as a dependency node with no superiors;
 * ListPowerStepRestartDepInfo does not restart when this is the instigator.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class SampleRateDepInfo : DRCL.DataObjDepInfo
    {
        public SampleRateDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IDoubleParameter>("LPS_SampleRate"),
            data)
        {
        }
    }
}
