/*
 * Keeps the resolution bandwidth and RBWX consistent with the EMC standard, the frequency and the
 * RBW mode. In auto mode RBW is picked from a frequency table for CISPR or MIL and then passed to
 * the EMI helper. Otherwise the helper used depends on the EMC standard monitor. The display
 * format is then refreshed, and the frequency step follows RBWX when its state is on.
 */
using System;

using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class RbwDepInfo : RbwBaseDepInfo
    {
        private static Type[] m_superiors = {
            typeof(SpanDepInfo),
			typeof(FrequencyDepInfo), 
            typeof(FrequencyRangeDepInfo),
            typeof(RbwModeDepInfo),       
			typeof(CenterFreqDepInfo),
            typeof(RbwFilterBWDepInfo),
            typeof(EmcStandardDepInfo),
            typeof(PresetEventDepInfo),
		};

        private IBooleanParameter m_emcStdMonitor;
        private IFrequencyParameter m_freq;

        public RbwDepInfo(IDataDictionary info)
            : base(info, m_superiors)
        {
            m_emcStdMonitor = _data.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);
            m_freq = _data.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
        }
        
        public override void Adjust()
        {
            SelectRbwEntryQuantizer();
            // In auto mode with a standard other than CISPR or MIL, none of the branches below
            // sets RBW.
            if (m_rbwMode.Value)
            {
                if ((EmcStandard)m_emcStd.Value == EmcStandard.Cispr)
                {
                    // CISPR bands: below 150 kHz gives 200 Hz, 150 kHz to 30 MHz inclusive gives 9
                    // kHz, above 30 MHz and below 1 GHz gives 120 kHz, and 1 GHz or above gives 1
                    // MHz. For example, exactly 30e6 gives 9 kHz.
                    if (m_freq.Value < 150e3)
                        m_rbw.Value = 200;
                    else if (m_freq.Value >= 150e3 && m_freq.Value <= 30e6)
                        m_rbw.Value = 9e3;
                    else if (m_freq.Value > 30e6 && m_freq.Value < 1e9)
                        m_rbw.Value = 120e3;
                    else if (m_freq.Value >= 1e9)
                        m_rbw.Value = 1e6;
                    // Only the CISPR path reselects the RBWX quantizer before calling the helper.
                    SelectRbwxEntryQuantizer();
                    StateHelpersBase.SetRbwToRbwxForEmi(_data);
                }
                else if ((EmcStandard)m_emcStd.Value == EmcStandard.Mil)
                {
                    // MIL steps up by band, e.g. 5 kHz gives 100 Hz and exactly 1e9 gives 100 kHz,
                    // while anything above 1e9 gives 1 MHz.
                    if (m_freq.Value < 1e3)
                        m_rbw.Value = 10;
                    else if (m_freq.Value >= 1e3 && m_freq.Value < 10e3)
                        m_rbw.Value = 100;
                    else if (m_freq.Value >= 10e3 && m_freq.Value < 150e3)
                        m_rbw.Value = 1e3;
                    else if (m_freq.Value >= 150e3 && m_freq.Value <= 30e6)
                        m_rbw.Value = 10e3;
                    else if (m_freq.Value > 30e6 && m_freq.Value <= 1e9)
                        m_rbw.Value = 100e3;
                    else
                        m_rbw.Value = 1e6;
                    StateHelpersBase.SetRbwToRbwxForEmi(_data);
                }
            }
            else if (m_emcStdMonitor.Value)
            {
                if ((EmcStandard)m_emcStd.Value != EmcStandard.Invalid)
                    StateHelpersBase.SetRbwxToRbwForEmi(_data);
                else
                    SyncRbwxToRbw();
            }				
            else
            {
                if ((EmcStandard)m_emcStd.Value != EmcStandard.Invalid)
                    StateHelpersBase.SetRbwToRbwxForEmi(_data);
                else
                    SyncRbwToRbwX();
            }
			AdjustDisplayFormat();

            // The frequency step copies RBWX only while its state is on, after RBW and RBWX have
            // been settled above.
            if (m_freqStepState.Value == true)
            {
                m_freqStep.Value = m_rbwx.Value;
            }
        }
    }
}
