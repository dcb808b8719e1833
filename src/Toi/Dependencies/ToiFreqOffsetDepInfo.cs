/*
 * Moves the lower and upper tones when the frequency offset changes, setting each shown tone to
 * its hardware value plus the offset. The limits are the active database's CF clip range shifted
 * by the offset. The limit in the direction of movement is moved before the tones are set, and the
 * opposite limit after.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using Keysight.SA.Data;
// added because this now needs to know about the base classes
using BriroDor.Measurements.Toi;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class ToiFreqOffsetDepInfo : FrequencyOffsetDepInfo
    {
        private IFrequencyParameter m_lowerTone;
        private IFrequencyParameter m_lowerToneHW;
        private IFrequencyParameter m_upperTone;
        private IFrequencyParameter m_upperToneHW;

        public ToiFreqOffsetDepInfo(IDataDictionary info) : base( info )
        {
            m_lowerTone = (IFrequencyParameter)info["Lower Tone"];
            m_lowerToneHW = (IFrequencyParameter)info["Lower Tone HW"];
            m_upperTone = (IFrequencyParameter)info["Upper Tone"];
            m_upperToneHW = (IFrequencyParameter)info["Upper Tone HW"];
        }

        protected override void AdjustFrequencies()
        {
            base.AdjustFrequencies();

            double incomingOffset = frequencyOffset.Value;
            double previousOffset = frequencyOffset.PreviousValue;
            
            ActiveDatabase activeDB = _data.SafeGet<ActiveDatabase>("ActiveDB");
            double minFreq = (double)activeDB["CurrentCfUiClipMin"];
            // The minimum is floored at 10 and the maximum pulled 1000 below the clip max, and
            // both are then shifted by the offset.
            minFreq = Math.Max( 10.0, minFreq );
            minFreq += incomingOffset;
            double maxFreq = (double)activeDB["CurrentCfUiClipMax"];
            maxFreq = maxFreq - 1000.0 + incomingOffset;
            
            // Example: a clip range of 10 to 3.6e9 with the offset raised from 0 to 1e6 moves max
            // to 3600999000 first, then shifts the tones up by 1e6, then sets min to 1000010.
            if( incomingOffset > previousOffset )
            {
                m_lowerTone.MaxValue = maxFreq;
                m_upperTone.MaxValue = maxFreq;
            }
            else if( incomingOffset < previousOffset )
            {  
                m_lowerTone.MinValue = minFreq;
                m_upperTone.MinValue = minFreq;
            }
           
            // With an unchanged offset no limit moves, but the tones are still rewritten from
            // their hardware values.
            double newValue = m_lowerToneHW.Value + incomingOffset;
            m_lowerTone.Value = newValue;
            m_upperTone.Value = m_upperToneHW.Value + incomingOffset;

            // The opposite limit moves only after the tones are set, so the old tone values are
            // not checked against it.
            if( incomingOffset < previousOffset )
            {  
                m_lowerTone.MaxValue = maxFreq;
                m_upperTone.MaxValue = maxFreq;
            }
            else if( incomingOffset > previousOffset )
            {
                m_lowerTone.MinValue = minFreq;
                m_upperTone.MinValue = minFreq;
            }
        }
    }
}
