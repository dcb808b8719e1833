/*
 * Binds three trigger zero-span delay compensation parameters, each looked up by a fixed string
 * key, to the dependency base; none passes superiors or adds adjustment logic.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    public class External1TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public External1TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base(dd["External1 Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    /// <summary>
    /// The external 1, external 2 and RF burst classes differ only in the dictionary key they read.
    /// </summary>
    public class External2TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public External2TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base(dd["External2 Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    public class RFBurstTriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public RFBurstTriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base(dd["RFBurst Trigger Zero Span Delay Comp"], dd)
        {
        }
    }
}
