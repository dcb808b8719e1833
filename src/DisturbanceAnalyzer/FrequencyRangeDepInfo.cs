/*
 * When the frequency-range selection first changes, sets the Frequency parameter to the fixed
 * frequency for that range.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{ 
       public class FrequencyRangeDepInfo : DataObjDepInfo
        {
            private IFrequencyParameter m_frequency;

            public FrequencyRangeDepInfo(IDataDictionary data)
                : base(data.SafeGet<IEnumParameter>(NameStrings.FrequencyRange), data)
            {
			    m_frequency = data.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            }

            public override void FirstChange()
            {
                base.FirstChange();
                // Maps the range to a frequency, e.g. F1400KHZ gives 1400e3 Hz. A range value
                // matching none of the four leaves Frequency unchanged, and base.FirstChange runs
                // before the write.
                if (ExternalObject.Value.Equals(FrequencyRange.F150KHZ))
                    m_frequency.Value = 150e3;
                else if (ExternalObject.Value.Equals(FrequencyRange.F500KHZ))
                    m_frequency.Value = 500e3;
                else if (ExternalObject.Value.Equals(FrequencyRange.F1400KHZ))
                    m_frequency.Value = 1400e3;
                else if (ExternalObject.Value.Equals(FrequencyRange.F30MHZ))
                    m_frequency.Value = 30e6;
            }
        }
}
