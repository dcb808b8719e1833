/*
 * Wraps the Rho Calc Length time parameter with no rules of its own; MeasOffsetDepInfo and
 * StepCaptureIntervalDepInfo read its value.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class RhoCalcLengthDepInfo : DataObjDepInfo
    {
        public RhoCalcLengthDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("Rho Calc Length")) { }
    }

}
