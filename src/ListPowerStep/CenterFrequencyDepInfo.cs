/*
 * Wraps the "Center Frequency" parameter as a dependency node with no superiors; both the
 * dirty-marker and restart dependency infos list it as a superior.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class CenterFrequencyDepInfo : DRCL.DataObjDepInfo
    {
        public CenterFrequencyDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IFrequencyParameter>("Center Frequency"),
            data)
        {
        }
    }
}
