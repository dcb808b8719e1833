/*
 * Keeps the two WLAN carrier segment frequencies, the center frequency and the channel span
 * consistent after the first segment's carrier frequency changes. The constructor looks up every
 * involved parameter once and passes CarrierFreqSegment1 to the base class. FirstChange acts only
 * for the Auto 802.11a and Auto 802.11ac standards. It makes the segment difference an even number
 * of hertz by moving segment 1, sets the center to the midpoint and the span to spacing plus 80
 * MHz, and reports spacings outside 80 to 565 MHz. When the two-80 MHz mask is on, it also
 * rewrites the BTS offset frequencies and limit tables.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;
using Common.DR;

namespace BriroDor.Measurements.Sem
{
    public class CarrierFrequencySegment1DepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IFrequencyParameter m_centerFreq;
        private IFrequencyParameter m_chanSpan;
        private IEnumParameter m_radioStd;
        private IFrequencyParameterArray m_startFrequencyArrayBts;
        private IFrequencyParameterArray m_stopFrequencyArrayBts;
        private IBooleanParameterArray m_stateArrayBts;
        private IBooleanParameter m_two80MHzMask;
        private IMeasurement m_meas;

        /// <summary>
        /// Absolute limit written to every start and stop entry when the two-80 MHz mask applies.
        /// </summary>
        private const double m_stdOffsetAbsLimit = -69;

        /// <summary>
        /// Paired by index with the stop table, offsets 0 to 7 get relative segments -40 to -40,
        /// -40 to -28, -28 to -20, -20 to 0, 0 to -20, -20 to -28, -28 to -40 and -40 to -40, a
        /// ramp peaking at 0 in the middle.
        /// </summary>
        private double[] m_stdOffsetRelLimitStart = new double[] { -40, -40, -28, -20, 0.0, -20, -28, -40 };
        private double[] m_stdOffsetRelLimitStop = new double[] { -40, -28, -20, 0.0, -20, -28, -40, -40 };

        private IDoubleParameterArray m_offsetLimitAbsStartArrayBts;
        private IDoubleParameterArray m_offsetLimitAbsStopArrayBts;
        private IBooleanParameterArray m_offsetLimitAbsStopAutoArrayBts;

        private IDoubleParameterArray m_offsetLimitRelStartArrayBts;
        private IDoubleParameterArray m_offsetLimitRelStopArrayBts;
        private IBooleanParameterArray m_offsetLimitRelStopAutoArrayBts;

        private IEnumParameterArray m_offsetLimitFailMaskArrayBts;

        public CarrierFrequencySegment1DepInfo(IDataDictionary data, IMeasurement theMeasment)
            : base((IParameter)(IFrequencyParameter)data.SafeGet("CarrierFreqSegment1"))
        {
            // The cast and index run now, so ChanSpan must exist with at least one element when
            // this object is built; only element 0 is tracked.
            m_chanSpan = ((IFrequencyParameterArray)data.SafeGet("ChanSpan"))[0];
            // These lookups use as, so an entry of another type leaves the field null and fails
            // only when FirstChange dereferences it.
            m_radioStd = data.SafeGet("WLANRadioStd") as IEnumParameter;
            m_centerFreq = data.SafeGet("Center Frequency") as IFrequencyParameter;
            m_cfSegment1 = data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
            m_cfSegment2 = data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
            m_two80MHzMask = data.SafeGet("Two80MHzMaskState") as IBooleanParameter;

            m_startFrequencyArrayBts = data.SafeGet("OffsetStartFrequencyBTS") as IFrequencyParameterArray;
            m_stopFrequencyArrayBts = data.SafeGet("OffsetStopFrequencyBTS") as IFrequencyParameterArray;
            m_stateArrayBts = data.SafeGet("OffsetStateBTS") as IBooleanParameterArray;
            m_meas = theMeasment;


            m_offsetLimitAbsStartArrayBts = data.SafeGet("OffsetLimitAbsStartBTS") as IAmplitudeParameterArray;
            m_offsetLimitAbsStopArrayBts = data.SafeGet("OffsetLimitAbsStopBTS") as IAmplitudeParameterArray;
            m_offsetLimitAbsStopAutoArrayBts = data.SafeGet("OffsetLimitAbsStopAutoBTS") as IBooleanParameterArray;

            m_offsetLimitRelStartArrayBts = data.SafeGet("OffsetLimitRelStartBTS") as IRelativeAmplitudeParameterArray;
            m_offsetLimitRelStopArrayBts = data.SafeGet("OffsetLimitRelStopBTS") as IRelativeAmplitudeParameterArray;
            m_offsetLimitRelStopAutoArrayBts = data.SafeGet("OffsetLimitRelStopAutoBTS") as IBooleanParameterArray;

            m_offsetLimitFailMaskArrayBts = data.SafeGet("OffsetLimitFailMaskBTS") as IEnumParameterArray;

        }

        /// <summary>
        /// Steps run in a fixed order: parity nudge, midpoint, range report, span, then mask
        /// tables, and each later step reads values the earlier ones wrote.
        /// </summary>
        public override void FirstChange()
        {
            // Any other radio standard leaves every segment, center and span parameter untouched.
            if (!((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Auto80211a || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Auto80211ac))
            {
                return;
            }

            // Check that which ever one is changed add or subtract 1 to make the the offset
            // an odd multiple of half the resolution bw. Otherwise the signal is centered
            // between bins. That is bad.

            Int64 freqDiff = (Int64)(m_cfSegment2.Value - m_cfSegment1.Value);

            // Integer MOD 2
            if (freqDiff / 2 * 2 != freqDiff)
            {
                // Integer division truncates toward zero, so the parity test also catches negative
                // odd differences (-3/2*2 is -2). The nudge moves segment 1 one hertz back toward
                // its previous value: from 100 to 99 with segment 2 at 200, the difference is 101,
                // so segment 1 becomes 100.
                if (m_cfSegment1.Value < m_cfSegment1.PreviousValue)
                    m_cfSegment1.Value = m_cfSegment1.Value + 1;
                else
                    m_cfSegment1.Value = m_cfSegment1.Value - 1;
            }
            Int64 spacingFreq = (Int64)Math.Abs(m_cfSegment2.Value - m_cfSegment1.Value);
            double centerFreq = 0.5 * (m_cfSegment2.Value + m_cfSegment1.Value);
            // Center is the midpoint of the adjusted segments; 5.18 GHz and 5.50 GHz give 5.34
            // GHz.
            m_centerFreq.Value = centerFreq;

            // Need to adjust the other parameters based on the new change.
            // The assumption is that we want the center frequency to be accurately reported

            // If center freq was increased, then one of the variables was increased
            if (m_centerFreq.Value > centerFreq)
            {
                if (m_cfSegment1.Value < m_cfSegment2.Value)
                {
                    m_cfSegment1.Value = m_centerFreq.Value;
                    m_centerFreq.Value = m_cfSegment1.Value + 0.5 * spacingFreq;
                    m_cfSegment2.Value = m_cfSegment1.Value + spacingFreq;
                }
                else
                {
                    m_cfSegment2.Value = m_centerFreq.Value;
                    m_centerFreq.Value = m_cfSegment2.Value + 0.5 * spacingFreq;
                    m_cfSegment1.Value = m_cfSegment2.Value + spacingFreq;
                }
            }
            else if (m_centerFreq.Value < centerFreq)
            {
                if (m_cfSegment1.Value < m_cfSegment2.Value)
                {
                    m_cfSegment2.Value = m_centerFreq.Value;
                    m_centerFreq.Value = m_cfSegment2.Value - 0.5 * spacingFreq;
                    m_cfSegment1.Value = m_cfSegment2.Value - spacingFreq;
                }
                else
                {
                    m_cfSegment1.Value = m_centerFreq.Value;
                    m_centerFreq.Value = m_cfSegment1.Value - 0.5 * spacingFreq;
                    m_cfSegment2.Value = m_cfSegment1.Value - spacingFreq;
                }
            }
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            // This only reports: an out-of-range spacing still flows into the span and offset
            // updates below, so 60 MHz apart is flagged yet the span still becomes 140 MHz.
            if (Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) < 80000000 || Math.Abs(m_cfSegment1.Value - m_cfSegment2.Value) > 565000000)
            {
                // The error is posted only while the active measurement is named SEM.
                if (m_meas.ParentApplication.CurrentMeasurement.Name == "SEM")
                {
                    msgService.PostErrorMsg(ScpiStatusNumber.OutsideRange_221, "Carrier Spacing should be between 80MHz and 565MHz");
                }
            }
            double newSpacing = Math.Abs(m_cfSegment2.Value - m_cfSegment1.Value);
            m_chanSpan.Value = newSpacing + 80e6;
            // Without the mask, the offset frequency, state and limit tables keep their previous
            // values.
            if (m_two80MHzMask.Value)
            {
                // The loop length comes from the stop-frequency array, so the start and state
                // arrays must be at least as long.
                for (int i = 0; i < m_stopFrequencyArrayBts.Size; i++)
                {
                    double startFrequency = OffsetUtil.GetOffsetStartFreq(i, newSpacing);
                    double stopFrequency = OffsetUtil.GetOffsetStopFreq(i, newSpacing);
                    m_startFrequencyArrayBts[i].Value = startFrequency;
                    m_stopFrequencyArrayBts[i].Value = stopFrequency;
                    // An offset whose start equals its stop is switched off; every other offset is
                    // switched on.
                    m_stateArrayBts[i].Value = (startFrequency == stopFrequency) ? false : true;
                }

                // Bounded by the eight-entry tables, so each limit and fail-mask array must hold
                // at least eight elements.
                for (int pos = 0; pos < m_stdOffsetRelLimitStart.Length; pos++)
                {
                    m_offsetLimitFailMaskArrayBts[pos].Value = OffsetUtil.GetOffsetFailMask(pos);

                    m_offsetLimitAbsStartArrayBts[pos].Value = m_stdOffsetAbsLimit;
                    m_offsetLimitAbsStopArrayBts[pos].Value = m_stdOffsetAbsLimit;
                    // Relative stop auto is cleared for each offset before its explicit relative
                    // start and stop values are written.
                    m_offsetLimitRelStopAutoArrayBts[pos].Value = false;

                    m_offsetLimitRelStartArrayBts[pos].Value = m_stdOffsetRelLimitStart[pos];
                    m_offsetLimitRelStopArrayBts[pos].Value = m_stdOffsetRelLimitStop[pos];
                }
            }
        }
    }
}
