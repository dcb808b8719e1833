/*
 * Keeps the demodulated pulse acquisition length short enough that its sample count fits the IQ
 * capture limit. The base class manages the acquisition length, with sample rate and extra samples
 * listed as superiors. FirstChange and Adjust both run the base logic first and then the same
 * clipping step.
 */
namespace BriroDor.Measurements.Pulse {
    using global::Common.DR;
    using Keysight.SA.Data;

    internal class AcquisitionLengthClippingDepInfo : DataObjDepInfo {
        private const int MarginLength = 1000;
        private const int FixedNumberOfSamplingPointsIQData = 7982;

        private IFrequencyParameter _sampleRate;
        private ITimeParameter _acquisitionLength;
        private IIntParameter _acquisitionExtraSamples;

        public AcquisitionLengthClippingDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IParameter>(PulseMeasurement.DataKey.DemodPulseAcqLen), new string[] { PulseMeasurement.DataKey.SampleRate, PulseMeasurement.DataKey.DemodPulseAcqExtraSmp }) {
            _sampleRate = data.SafeGet<IFrequencyParameter>(PulseMeasurement.DataKey.SampleRate);
            _acquisitionLength = data.SafeGet<ITimeParameter>(PulseMeasurement.DataKey.DemodPulseAcqLen);
            _acquisitionExtraSamples = data.SafeGet<IIntParameter>(PulseMeasurement.DataKey.DemodPulseAcqExtraSmp);
        }

        public override void FirstChange() {
            base.FirstChange();
            ClippingBySampleRate();
        }

        public override void Adjust() {
            base.Adjust();
            ClippingBySampleRate();
        }

        private void ClippingBySampleRate() {
            // The point budget is the IQ maximum minus the fixed IQ block, the extra samples
            // counted twice, and the margin; the result is an int.
            int maxSamplePoints = BriroDor.Utils.IoUtils.MaxIQPoints - FixedNumberOfSamplingPointsIQData - _acquisitionExtraSamples.Value * 2 - MarginLength;
            if (_sampleRate.Value * _acquisitionLength.Value > maxSamplePoints) {
                // The length becomes budget divided by rate, e.g. a budget of 100000 points at
                // 50e6 samples per second gives 2e-3.
                _acquisitionLength.Value = maxSamplePoints / _sampleRate.Value;
            }
        }
    }
}
