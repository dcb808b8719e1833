/*
 * Presets two spurious-emission range limits from the channel mean power when the range table
 * still holds its fixed six-range frequency layout. The constructor caches the mean-power
 * parameter and the range frequency and limit arrays from the dictionary. The first change runs
 * the preset, and no other member writes the limits.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.SpuriousEmission;

namespace BriroDor.Measurements
{
    public class DVBTHRefChannelPowerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Thresholds in watts. The preset converts them with 10·log10, giving about 43.98 and
        /// exactly 60.
        /// </summary>
        internal static readonly double c_LowerPowerThresholdWatt = 25000; //25kW
        internal static readonly double c_HigherPowerThresholdWatt = 1000000; //1MW
        private static Type[] m_superiors = new Type[0];
        protected IAmplitudeParameterArray m_rangeLimitStartArray;
        protected IAmplitudeParameterArray m_rangeLimitStopArray;
        protected IFrequencyParameterArray m_rangeStartFreqArray;
        protected IFrequencyParameterArray m_rangeStopFreqArray;
        protected IAmplitudeParameter m_signalOutputPower;
        protected double lowerPowerThresholdDBm;
        protected double higherPowerThresholdDBm;
       
        public DVBTHRefChannelPowerDepInfo(IAmplitudeParameter signalPower, IDataDictionary data)
            : base(signalPower, data, m_superiors)
        {
            _data = data;

            // Looked up by indexer with as-casts, so each field is null if its entry is missing or
            // of another type.
            m_signalOutputPower = _data[DVBTHSpuriousEmissionNameStrings.CHMeanPowerForDVBTH] as IAmplitudeParameter;
            m_rangeStartFreqArray = _data[SpuriousEmissionNameStrings.RangeStartFrequencyArray] as IFrequencyParameterArray;
            m_rangeStopFreqArray = _data[SpuriousEmissionNameStrings.RangeStopFrequencyArray] as IFrequencyParameterArray;
            m_rangeLimitStartArray = _data[SpuriousEmissionNameStrings.RangeStartLimitArray] as IAmplitudeParameterArray;
            m_rangeLimitStopArray = _data[SpuriousEmissionNameStrings.RangeStopLimitArray] as IAmplitudeParameterArray;
        }

        public override void FirstChange()
        {
            PresetRangeTableForDVBTH();
        }

        public override void Adjust()
        {
            _ = _dependencyResolver.Instigator;
        }

        private void PresetRangeTableForDVBTH()
        {
           // The preset runs only when ranges 0 to 5 match these exact start and stop frequencies,
           // each starting where the previous one stops; any edited edge leaves the limits
           // untouched. The arrays need at least six elements.
           if (m_rangeStartFreqArray[0].Value == 9e3 && m_rangeStopFreqArray[0].Value == 174e6 &&
               m_rangeStartFreqArray[1].Value == 174e6 && m_rangeStopFreqArray[1].Value == 400e6 &&
               m_rangeStartFreqArray[2].Value == 400e6 && m_rangeStopFreqArray[2].Value == 790e6 &&
               m_rangeStartFreqArray[3].Value == 790e6 && m_rangeStopFreqArray[3].Value == 862e6 &&
               m_rangeStartFreqArray[4].Value == 862e6 && m_rangeStopFreqArray[4].Value == 1000e6 &&
               m_rangeStartFreqArray[5].Value == 1000e6 && m_rangeStopFreqArray[5].Value == 4500e6)
            {
                lowerPowerThresholdDBm = 10 * Math.Log10(c_LowerPowerThresholdWatt);
                higherPowerThresholdDBm = 10 * Math.Log10(c_HigherPowerThresholdWatt);
                double rangeLimitStart1 = -(82);
                double rangeLimitStop1 = -(76);

                // The three bands meet at their edges. At 43.98 the middle formula gives about
                // -82.02 and -76.02, and at 60 it gives -66 and -60, matching the outer cases.
                if (m_signalOutputPower.Value <= lowerPowerThresholdDBm)
                {
                    rangeLimitStart1 = -(82);
                    rangeLimitStop1 = -(76);
                }
                else if (m_signalOutputPower.Value > lowerPowerThresholdDBm && m_signalOutputPower.Value <= higherPowerThresholdDBm)
                {
                    // Example: a mean power of 50 gives a start value of 50 - 126 = -76 and a stop
                    // value of 50 - 120 = -70.
                    rangeLimitStart1 = m_signalOutputPower.Value - 96 - 30;
                    rangeLimitStop1 = m_signalOutputPower.Value - 96 - 24;
                }
                else
                {
                    rangeLimitStart1 = -66;
                    rangeLimitStop1 = -60;
                }

                // Range 1 receives the start value in both its start and stop limits, and range 3
                // receives the stop value in both of its limits.
                m_rangeLimitStartArray[1].Value = rangeLimitStart1;
                m_rangeLimitStopArray[1].Value = rangeLimitStart1;

                m_rangeLimitStartArray[3].Value = rangeLimitStop1;
                m_rangeLimitStopArray[3].Value = rangeLimitStop1;
            }
        }
    }
}
