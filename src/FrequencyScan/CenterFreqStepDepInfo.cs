/*
 * Keeps the center frequency step tied to the center frequency while its auto state is on, and
 * turns auto off when the step itself is edited. FirstChange clears the auto flag. Adjust, when
 * the flag is set, picks a decade multiplier from the current center frequency and scales it by
 * Percent to set the step. The three parameters are looked up once in the constructor and shared
 * by both overrides.
 */
using System;
using C = Common.DR;
using Common.DR;
using D = Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This class is used to resolve dependencies between parameters.
    /// The specific functionality related to the 'parent' parameter is
    /// contained within this class.
    /// </summary>
    public class CenterFreqStepDepInfo : DataObjDepInfo
    {
        private readonly D.IBooleanParameter m_cfStepAuto;
        private readonly D.IFrequencyParameter m_centerFrequency;
        private D.IFrequencyParameter m_CenterFreqStep;
        /// <summary>
        /// Fraction of the decade multiplier used as the step; e.g. a center frequency of 15000000
        /// lies in [10000000, 100000000), gives 100000000 and a step of 100000.
        /// </summary>
        private const double Percent = 0.001;

        #region Constructors

        public CenterFreqStepDepInfo(IO.IDataDictionary dict)
            : base(dict["Center Frequency Step"],
                dict, m_superiors)
        {
           this.m_cfStepAuto = dict.SafeGet<D.IBooleanParameter>("Center Frequency Step State");
           this.m_centerFrequency = dict.SafeGet<D.IFrequencyParameter>("Center Frequency");
           this.m_CenterFreqStep = dict.SafeGet<D.IFrequencyParameter>("Center Frequency Step");
        }
        #endregion

        /// <summary>
        /// Forces CenterFreqStepAuto to be disabled.
        /// </summary>		
        #region DataObjDepInfo Override
        public override void FirstChange()
        {
            this.m_cfStepAuto.Value = false;
        }

        public override void Adjust()
        {
            if (this.m_cfStepAuto.Value)
            {
                this.m_CenterFreqStep.Value = GetFreqStepMultiplier(m_centerFrequency.Value) * Percent;
            }
        }

        /// <summary>
        /// Returns the upper decade bound of the frequency's magnitude using half-open bands, so an
        /// exact positive power of ten such as 1000000 lands in the higher band and yields
        /// 10000000, while -1000000 yields 1000000.
        /// </summary>
        private double GetFreqStepMultiplier(double freq)
        {
            if (freq < -10000000) { return 100000000; }
            if (FreqRange(freq, -10000000, -1000000)) { return 10000000; }
            if (FreqRange(freq, -1000000, -100000)) { return 1000000; }
            if (FreqRange(freq, -100000, -10000)) { return 100000; }
            if (FreqRange(freq, -10000, -1000)) { return 10000; }
            if (FreqRange(freq, -1000, 0)) { return 1000; }
            if (FreqRange(freq, 0, 1000)) { return 1000; }
            if (FreqRange(freq, 1000, 10000)) { return 10000; }
            if (FreqRange(freq, 10000, 100000)) { return 100000; }
            if (FreqRange(freq, 100000, 1000000)) { return 1000000; }
            if (FreqRange(freq, 1000000, 10000000)) { return 10000000; }
            if (FreqRange(freq, 10000000, 100000000)) { return 100000000; }
            if (FreqRange(freq, 100000000, 1000000000)) { return 1000000000; }
            if (FreqRange(freq, 1000000000, 10000000000)) { return 10000000000; }
            if (freq >= 10000000000) { return 100000000000; }
            // Only a NaN frequency fails every band test above and reaches this line; the current
            // step is then returned as the multiplier.
            return this.m_CenterFreqStep.Value; 
        }

        private bool FreqRange(double centerFreq, double lowerRange, double upperRange)
        {
            return centerFreq >= lowerRange && centerFreq < upperRange;
        }
        #endregion

        private static Type[] m_superiors = new Type[] { typeof(DetectorFreqDepInfo), typeof(CFStepAutoDepInfo) };
    }
}
