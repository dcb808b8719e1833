/*
 * Wraps the LpstGateHoldoffType enum as a dependency node with no superiors; both the dirty-marker
 * and restart dependency infos list it.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    public class GateHoldoffTypeDepInfo : DRCL.DataObjDepInfo
    {
        public GateHoldoffTypeDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IEnumParameter>("LpstGateHoldoffType"),
            data)
        {
        }
    }
}
