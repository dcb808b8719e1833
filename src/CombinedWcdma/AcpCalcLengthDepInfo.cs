/*
 * Wraps the ACP Calc Length time parameter from the data dictionary as a dependency object with no
 * rules of its own.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class AcpCalcLengthDepInfo : DataObjDepInfo
    {
        public AcpCalcLengthDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("ACP Calc Length")) { }
    }

}
