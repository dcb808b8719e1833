/*
 * Wraps the QPSK EVM Calc Offset time parameter with no rules of its own;
 * StepCaptureIntervalDepInfo reads its value.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class EvmqCalcOffsetDepInfo : DataObjDepInfo
    {
        public EvmqCalcOffsetDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("QPSK EVM Calc Offset")) { }
    }

}
