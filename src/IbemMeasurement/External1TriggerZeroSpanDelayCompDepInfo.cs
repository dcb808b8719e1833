/*
 * Binds the "External1 Trigger Zero Span Delay Comp" entry to the base dependency logic, with no
 * extra adjustment.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class External1TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo {
        public External1TriggerZeroSpanDelayCompDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["External1 Trigger Zero Span Delay Comp"], dd) { }
    }
}
