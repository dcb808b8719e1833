/*
 * Chooses the IF gain state from the frequency range, total attenuation and preamp state while IF
 * gain auto is on, and turns auto off when the state is first changed directly. Its superiors are
 * the dependency objects for the auto flag, center frequency, span, total attenuation and internal
 * preamp.
 */
using Common;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class IfGainStateDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_ifGainAutoMan;
        private IBooleanParameter m_ifGainState;
        private IRelativeAmplitudeParameter m_totalAtten;
        private IBooleanParameter m_internalPreampState;
        private IDoubleParameter m_centerFreq, m_span;

        public IfGainStateDepInfo(IBooleanParameter ifGainState,
                                  IBooleanParameter ifGainAutoMan,
                                  IRelativeAmplitudeParameter totalAtten,
                                  IBooleanParameter internalPreampState,
                                  IDoubleParameter centerFreq,
                                  IDoubleParameter span)
            : base(ifGainState,
            typeof(IfGainAutoManDepInfo),
            typeof(CenterFreqDepInfo),
            typeof(SpanDepInfo),
            typeof(TotalAttenDepInfo),
            typeof(InternalPreampOnOffDepInfo)
            )
        {
            m_ifGainAutoMan = ifGainAutoMan;
            m_ifGainState = ifGainState;
            m_totalAtten = totalAtten;
            m_internalPreampState = internalPreampState;
            m_centerFreq = centerFreq;
            m_span = span;

            ConnectDataTouchedEvent(); // Needed for first change to occur
        }

        /// <summary>
        /// Called when this dep-info has changed.
        /// </summary>
        public override void FirstChange()
        {
            // Once auto is cleared, Adjust no longer overrides the value that was set directly.
            m_ifGainAutoMan.Value = false;
        }

        public override void Adjust()
        {
            if (m_ifGainAutoMan.Value)
            {
                // The lowest frequency is the RF center minus half the span. A center of 1 GHz
                // with a 20 MHz span gives 990 MHz, which passes the 10 MHz check below.
                double minFreq = FreqAdjUtilities.GetRFValue(m_centerFreq) - (m_span.Value / 2);

                if (minFreq >= 1e7)
                {
                    if (m_internalPreampState.Value)
                    {
                        double maxFreq = FreqAdjUtilities.GetRFValue(m_centerFreq) + (m_span.Value / 2);
                        // With the preamp on, gain is set only if attenuation is at most 2.0 and
                        // the top of the span is at most 3.6 GHz. A center of 3.59 GHz with a 40
                        // MHz span reaches 3.61 GHz, so it falls through to off.
                        if ((m_totalAtten.Value <= 2.0)
                           && (maxFreq <= 3.6e9))
                        {
                            // The value is written only when it differs, so an unchanged state
                            // causes no write.
                            if (!m_ifGainState.Value)
                            {
                                m_ifGainState.Value = true;
                            }
                            return;
                        }
                    }
                    else
                    {
                        // With the preamp off, only an attenuation of exactly 0.0 turns gain on.
                        if (m_totalAtten.Value == 0.0)
                        {
                            if (!m_ifGainState.Value)
                            {
                                m_ifGainState.Value = true;
                            }
                            return;
                        }
                    }
                }

                // Any case that did not return above, including a lowest frequency under 10 MHz,
                // ends here with gain off.
                if (m_ifGainState.Value)
                {
                    m_ifGainState.Value = false;
                }
            }

        }
    }
}
