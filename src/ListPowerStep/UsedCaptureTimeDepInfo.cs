/*
 * Wraps the LPS_Used_CaptureTime time parameter as a dependency node; its constructor passes no
 * superiors to the base.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class UsedCaptureTimeDepInfo : DRCL.DataObjDepInfo
    {
        public UsedCaptureTimeDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<ITimeParameter>("LPS_Used_CaptureTime"),
            data)
        {
        }
    }
}
