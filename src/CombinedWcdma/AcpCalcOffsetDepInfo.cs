/*
 * Wraps the ACP Calc Offset time parameter as a dependency object with no rules of its own;
 * StepCaptureIntervalDepInfo reads its value.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class AcpCalcOffsetDepInfo : DataObjDepInfo
    {
        public AcpCalcOffsetDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("ACP Calc Offset")) { }
    }

}
