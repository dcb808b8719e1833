/*
 * Snaps a gate delay parameter, chosen by key, to a whole number of sample periods at the current
 * sample rate, capped at 65535 samples. FirstChange and Adjust both run the base logic before the
 * rounding.
 */
namespace BriroDor.Measurements.Pulse {
    using System;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.SA.Data;

    internal class GateDelayDepInfo : DataObjDepInfo {
        private const int MaxDelayInSample = 65535;

        private readonly IFrequencyParameter _sampleRate;
        private readonly bool _isNegativeDelay;

        public GateDelayDepInfo(BriroDor.InstInterfaces.IDataDictionary data, string keyName, bool isNegativeDelay)
            : base(data.SafeGet<IParameter>(keyName), new string[] { DataKeys.SampleRate }, keyName) {
            _sampleRate = data.SafeGet<IFrequencyParameter>(DataKeys.SampleRate);
            _isNegativeDelay = isNegativeDelay;
        }

        public override void FirstChange() {
            base.FirstChange();
            RoundWithSampleInterval();
        }

        public override void Adjust() {
            base.Adjust();
            RoundWithSampleInterval();
        }

        private void RoundWithSampleInterval() {
            double sampleInterval = 1 / _sampleRate.Value;
            // Only the magnitude is used; the output sign comes from the constructor flag, not
            // from the stored value.
            double delayInSamples = Math.Abs((double)_externalObj.Value / sampleInterval);
            // Example: a rate of 100e6 gives 1e-8 per sample, and a delay of 1.23e-7 is 12.3
            // samples, rounded to 12. That gives 1.2e-7, or -1.2e-7 when the negative flag is set.
            int roundedDelay = Math.Min((int)Math.Round(delayInSamples), MaxDelayInSample);
            _externalObj.Value = _isNegativeDelay ? -roundedDelay * sampleInterval : roundedDelay * sampleInterval;
        }
    }
}
