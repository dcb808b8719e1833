/*
 * Wraps the Rho Calc Offset time parameter with no rules of its own; StepCaptureIntervalDepInfo
 * reads its value.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class RhoCalcOffsetDepInfo : DataObjDepInfo
    {
        public RhoCalcOffsetDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("Rho Calc Offset")) { }
    }

}
