/*
 * Derives "Number of Set Points" from the span: under the Sweep method it is one point per
 * integration span, rounded up; under any other method it is fixed at one. All three parameters
 * are fetched afresh on each Adjust.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbemMeasurement {
    public class NumSetPointDepInfo : DataObjDepInfo {
        private static Type[] sups = new Type[] { typeof(SpanDepInfo), typeof(MeasMethodDepInfo) };

        public NumSetPointDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["Number of Set Points"] as IIntParameter, dd, sups) {
        }

        public override void Adjust() {
            base.Adjust();
            IIntParameter numSetPointData = _data.SafeGet<IIntParameter>("Number of Set Points");
            IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>(@"Span");
            IEnumParameter measMethodParameter = _data.SafeGet<IEnumParameter>("MeasMethod");

            // Ceiling keeps a partial last step: a 23e6 span over the 1e6 integration span gives
            // 23, while 23.5e6 gives 24.
            if ((MeasureMethod)measMethodParameter.Value == MeasureMethod.Sweep)
                numSetPointData.Value = (int)Math.Ceiling(span.Value / Constants.INTEGRATION_SPAN);
            else
                numSetPointData.Value = 1;
            }
        }

        
}
