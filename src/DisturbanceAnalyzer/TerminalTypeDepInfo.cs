/*
 * When the terminal type first changes, re-applies the frequency implied by the current frequency
 * range, using the same mapping as FrequencyRangeDepInfo.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class TerminalTypeDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_frequency;
        private IEnumParameter m_freqRange;

        public TerminalTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.TerminalType), data)
        {
			m_frequency = data.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_freqRange = data.SafeGet<IEnumParameter>(NameStrings.FrequencyRange);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Reads the range parameter, not the terminal type, so F500KHZ gives 500e3 Hz
            // whichever terminal was chosen. An unmatched range leaves Frequency untouched.
            if (m_freqRange.Value.Equals(FrequencyRange.F150KHZ))
                m_frequency.Value = 150e3;
            else if (m_freqRange.Value.Equals(FrequencyRange.F500KHZ))
                m_frequency.Value = 500e3;
            else if (m_freqRange.Value.Equals(FrequencyRange.F1400KHZ))
                m_frequency.Value = 1400e3;
            else if (m_freqRange.Value.Equals(FrequencyRange.F30MHZ))
                m_frequency.Value = 30e6;
        }
    }   
	
}
