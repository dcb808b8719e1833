/*
 * Exposes the Resolution Bandwidth Shape enum as a dependency node with no superiors; the
 * bandwidth nodes depend on it.
 */
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        public InfoBWTypeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"), data)
        {
        }
    }
}
