/*
 * Wraps the QPSK EVM Calc Length time parameter with no rules of its own;
 * StepCaptureIntervalDepInfo reads its value.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class EvmqCalcLengthDepInfo : DataObjDepInfo
    {
        public EvmqCalcLengthDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.ITimeParameter>("QPSK EVM Calc Length")) { }
    }

}
