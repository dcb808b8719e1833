using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class keeps the tracking source uncal frequency and amplitude status bits in step with
    /// the sweep, RBW and source settings. It caches each bit to avoid redundant writes.
    /// </summary>
    public class TgUncalDepInfo : DependencyInfo
    {
        //members
        private static string[] m_sups = new string[]
        {
            "StartDepInfo",    
            "SpanDepInfo",
            "SweepPointsDepInfo",
            "RbwDepInfo",
            "EscTrackingEnabledDepInfo",
            "SourceStartAmplitudeDepInfo",
            "SourceStopAmplitudeDepInfo",
            "SourceStartFreqDepInfo",
            "SourceStopFreqDepInfo", 
            "SourceAddressDepInfo"
        };
        private IFrequencyParameter m_startFreq;
        private IFrequencyParameter m_span;
        private IIntParameter m_sweepPoints;            
        private IFrequencyParameter m_rbw;
        private IBooleanParameter m_tracking;
        private IFrequencyParameter m_tgStartFreq;
        private IFrequencyParameter m_tgStopFreq;
        private IAmplitudeParameter m_tgStartAmp;
        private IAmplitudeParameter m_tgStopAmp;
        private IStringParameter m_sourceAddress;

        private IMessageService m_msg = null;
        private bool m_tgUncalFreq = false;
        private bool m_tgUncalAmp = false;

        //constructor
        public TgUncalDepInfo(IDataDictionary info)
            : base(m_sups)
        {
            // We use the Start freq, Span, and Sweep Points, and resolution band widths for 
            // break
            m_startFreq = info["Start Frequency"] as IFrequencyParameter;
            m_span = info["Span"] as IFrequencyParameter;
            m_sweepPoints = info["Sweep Points"] as IIntParameter;
            m_rbw = info["Resolution Band Width"] as IFrequencyParameter;

            // and also if tracking and the center freq, span & sweep point 
            // cause the steepness of the slope to exceed 2.5 x the RBW
            m_tracking = info["SourceTrackingEnabled"] as IBooleanParameter;

            // get tg config
            m_tgStartFreq = info.SafeGet<IFrequencyParameter>("SourceStartFrequency");
            m_tgStopFreq = info.SafeGet<IFrequencyParameter>("SourceStopFrequency");
            m_tgStartAmp = info.SafeGet<IAmplitudeParameter>("SourceStartAmplitude");
            m_tgStopAmp = info.SafeGet<IAmplitudeParameter>("SourceStopAmplitude");

            m_sourceAddress = info.SafeGet<IStringParameter>("SourceAddress");

            // message service for status bit
            m_msg = InstrumentServiceProvider.GetService<IMessageService>();
        }

        //methods
        public override void Adjust()
        {
            base.Adjust();

            // parameters may be null
            if (m_startFreq == null || m_span == null || m_sweepPoints == null || m_rbw == null)
                return;
                        
            // if this is the instigator of the dependency, then we need to 
            // broadcast our results even if our state hasn't changed
            bool force = false;

            // A null instigator means this object started the resolution, so the bit is broadcast
            // even when the cached state has not changed.
            if (_dependencyResolver.Instigator == null)
                force = true;

            // the amplitude check is only done with the internal source and
            // a stepped TG license
            if (EscUtils.InternalSource() && EscUtils.SteppedTgLicensed)
            {
                // m_tracking is dereferenced without a null check, unlike the four parameters
                // tested above.
                if (m_tracking.Value)
                {

                    // here we want to put up the warning if the start freq
                    // is too close to the RBW
                    double stepx = 0.5 * m_span.Value / (m_sweepPoints.Value - 1);
                    double tgFreqStep = m_startFreq.Value - stepx;

                    // The frequency bit is set when that lowest step is within 2.5 RBW of zero.
                    // With a 500 kHz RBW the limit is 1.25 MHz, so 995 kHz sets it.
                    if (tgFreqStep < 2.5 * m_rbw.Value)
                    {
                        SetTgUncalFreq(force);
                    }
                    else
                    {
                        // when that is not true, we clear that bit
                        ClearTgUncalFreq();

                        // Implement graph by calculating if the start or stop freq/amp are in the 
                        // Range of unalibrated regions
                        if (InAmpUncalRange(m_tgStopFreq.Value, m_tgStopAmp.Value) || InAmpUncalRange(m_tgStartFreq.Value, m_tgStartAmp.Value))
                            SetTgUncalAmp(force);
                        else
                            ClearTgUncalAmp();
                    }
                }
                else
                {
                    // not using tracking
                    ClearTgUncalFreq();
                    ClearTgUncalAmp();
                }
            }
            else
            {
                // the amplitude check does not apply here
                ClearTgUncalAmp();

                // when this is true we want to put up the warning, otherwise clear it
                double stepx = 0.5 * m_span.Value / (m_sweepPoints.Value - 1);
                double tgFreqStep = m_startFreq.Value - stepx;

                if (m_tracking.Value && (tgFreqStep < 2.5 * m_rbw.Value))
                {                                     
                        SetTgUncalFreq(force);
                }
                else
                {
                    ClearTgUncalFreq();
                }
            }
        }

        // Sets the Uncal bit when the start freq - 0.5*span/(numpoints-1) < 2.5 x RBW
        private void SetTgUncalFreq(bool force)
        {
            // The cached flag suppresses repeated status writes, and force bypasses it.
            if (!m_tgUncalFreq || force)
            {
                m_tgUncalFreq = true;
                m_msg.SetStatusBit(StatusQuestionableIntegrityUncal.TgUncalFreqRbwPoint);
            }
        }

        // Clears the uncal bit for the steepness
        private void ClearTgUncalFreq()
        {
            // The bit is cleared only if this object set it, so clearing is never forced.
            if (m_tgUncalFreq)
            {
                m_tgUncalFreq = false;
                m_msg.ClearStatusBit(StatusQuestionableIntegrityUncal.TgUncalFreqRbwPoint);
            }
        }

        // Sets the uncal bit for the amp dependeing on graph
        private void SetTgUncalAmp(bool force)
        {
            if (!m_tgUncalAmp || force)
            {
                m_tgUncalAmp = true;
                m_msg.SetStatusBit(StatusQuestionableIntegrityUncal.TgUncalAmp);
            }
        }

        // Clears the uncal bit for amp
        private void ClearTgUncalAmp()
        {
            if (m_tgUncalAmp)
            {
                m_tgUncalAmp = false;
                m_msg.ClearStatusBit(StatusQuestionableIntegrityUncal.TgUncalAmp);
            }
        }

        // Find if start or stop are in the area of uncal amplitudes from the graphs
        private bool InAmpUncalRange(double freq,  double amp)
        {
            // Frequencies are in Hz and amplitudes in dBm. Below 2 MHz no region is checked and
            // the result is false.
            if (freq >= (2 * 1e6) && freq < (10 * 1e9))
            {
                if (amp < (-35.0))
                    return true;
                else
                    return false;
            }
            else if (freq >= (10 * 1e9) && freq < 20 * 1e9)
            {
                // Between 10 and 20 GHz the calibrated window is from -35 to -5 dBm inclusive, and
                // anything outside it counts as uncalibrated.
                if ((amp < (-35.0)) || (amp > (-5.0)))
                    return true;
                else
                    return false;
            }
            else if (freq >= (20 * 1e9))
            {
                // At 20 GHz and above only levels above -12 dBm are flagged, and there is no low
                // limit.
                if (amp > (-12.0))
                    return true;
                else
                    return false;
            }
            else
            {
                // something wrong with freq
                return false;
            }
        }
    }
}
