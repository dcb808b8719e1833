/*
 * Binds the "RFBurst Trigger Zero Span Delay Comp" entry to the base dependency logic, with no
 * extra adjustment.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class RFBurstTriggerZeroSpanDelayCompDepInfo : DataObjDepInfo {
        public RFBurstTriggerZeroSpanDelayCompDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["RFBurst Trigger Zero Span Delay Comp"], dd) { }
    }
}
