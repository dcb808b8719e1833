/*
 * Places "StartFrequency" half an integration bandwidth inside the low edge of the span: centre
 * minus half the span plus 5e4, recomputed from freshly fetched values on each Adjust. For
 * example, a 2.441e9 centre with an 81e6 span gives 2.4005e9 + 5e4 = 2.40055e9.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.IbemMeasurement {
    public class StartFrequencyDepInfo : DataObjDepInfo {
        private static Type[] sups = new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo) };

        public StartFrequencyDepInfo(BriroDor.InstInterfaces.IDataDictionary dd) : base( dd["StartFrequency"] as IFrequencyParameter, dd, sups) {
        }

        public override void Adjust() {
            base.Adjust();
            IFrequencyParameter startFreq = _data.SafeGet<IFrequencyParameter>("StartFrequency");
            IFrequencyParameter centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>("Span");

            startFreq.Value = centerFreq.Value - span.Value / 2 + Constants.HALF_INTEGRATION_BW;
        }
    }
}
