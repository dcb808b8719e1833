/*
 * Derives StartFrequency from Center Frequency and Span, adjusting after the dependency infos for
 * those two.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
    public class StartFrequencyDepInfo : DataObjDepInfo
    {
        private static System.Type[] sups = new System.Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo) };

        public StartFrequencyDepInfo(IDataDictionary dd)
			: base((IFrequencyParameter)dd["StartFrequency"], dd, sups)
		{ }

        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IFrequencyParameter StartFrequency = _data.SafeGet<IFrequencyParameter>("StartFrequency");
            IFrequencyParameter CenterFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter Span = _data.SafeGet<IFrequencyParameter>("Span");

			base.Adjust();

            // Puts the start at the center of the first 100 kHz integration band. With a center of
            // 2.441 GHz and a span of 79 MHz, the start is 2.441 GHz minus 39.5 MHz plus 50 kHz,
            // which is 2.40155 GHz.
            StartFrequency.Value = CenterFrequency.Value - (Span.Value / 2) + Constants.HALF_INTEGRATION_BW;
        }
    }
}
