/*
 * Binds the "External2 Trigger Zero Span Delay Comp" entry to the base dependency logic, with no
 * extra adjustment.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IbemMeasurement {
    public class External2TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo {
        public External2TriggerZeroSpanDelayCompDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["External2 Trigger Zero Span Delay Comp"], dd) { }
    }
}
