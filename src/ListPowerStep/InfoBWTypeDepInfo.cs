using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DRCL = Common.DR;
using DRWPF = Common.DR.WPF;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Exposes the IF filter type as the info bandwidth type, so changing it marks results invalid
    /// and restarts the measurement.
    /// </summary>
    public class InfoBWTypeDepInfo : DRCL.DataObjDepInfo
    {
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IEnumParameter>("LPS_IFFilterType"),
            data)
        {
        }
    }
}
