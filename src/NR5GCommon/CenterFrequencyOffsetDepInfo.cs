/*
 * Keeps CenterFreqOffset equal to Center Frequency minus CarrierRefFreq, and clamps it so that
 * reference plus offset stays within the center frequency's limits. AppCenterFrequencyDepInfo is
 * among the superior names and computes the opposite direction, so in manual mode the two nodes
 * convert between each other. FirstChange only clamps, and in auto mode Adjust leaves the offset
 * untouched.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NR5GCommon
{
    public class CenterFrequencyOffsetDepInfo : DataObjDepInfo
    {
        private static readonly string[] Superios = new string[] { typeof(AppCenterFrequencyDepInfo).Name
                                                                 , typeof(CarrierRefFrequencyDepInfo).Name
                                                                 , typeof(CenterFrequencyAutoDepInfo).Name };
        private IFrequencyParameter _centerFrequency;
        private IBooleanParameter _centerFrequencyAuto;
        private IFrequencyParameter _carrierRefFreq;

        public CenterFrequencyOffsetDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("CenterFreqOffset"), dict, Superios, null)
        {
            _centerFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _centerFrequencyAuto = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            _carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        public override void Adjust()
        {
            if (!_centerFrequencyAuto.Value)// manual
            {
                var cf = _centerFrequency.Value;
                var refcf = _carrierRefFreq.Value;
                // Example: a center of 1.01 GHz with a reference of 1 GHz gives an offset of 10
                // MHz.
                var value = cf - refcf;
                ExternalObject.Value = value;
                LimitCheck();
            }
        }
        /// <summary>
        /// Shifts the center frequency's bounds by the reference. With a 6 GHz maximum and a 1 GHz
        /// reference, an offset of 7 GHz is clamped to 5 GHz. The value is written back even when
        /// it is already in range.
        /// </summary>
        private void LimitCheck()
        {
            var maxValue = _centerFrequency.MaxValue;
            var minValue = _centerFrequency.MinValue;
            var cf = _carrierRefFreq.Value;
            var min = minValue - cf;
            var max = maxValue - cf;
            var externalValue = (double)ExternalObject.Value;
            externalValue = externalValue < min ? min : externalValue;
            externalValue = externalValue > max ? max : externalValue;
            ExternalObject.Value = externalValue;
        }
    }
}
