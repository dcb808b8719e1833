/*
 * Checks the measurement's scalar results against limits and stores the pass/fail flags in two
 * trace slots. The limits depend on the device (BTS or mobile), the test condition (normal or
 * extreme), the burst type and the modulation scheme. LimitCheck reads results set elsewhere, such
 * as m_sresEvmRms, m_sresModSchemeNum, m_sresFreqErr and the phase error maxima, so those must be
 * current before it runs. Small predicates (IsBts, IsTestConditionNormal, IsLimitTestOn,
 * IsBtsEqual) wrap the parameter reads used in every branch. The file also holds a one-shot update
 * flag with set and read-and-clear accessors, a marker handler accessor, and a SwappedIn override
 * that refreshes microwave path settings after the base swap-in.
 */
using System;
using System.Collections;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.Display;
using Agilent.TMFrameworkInternal.DataVisualization;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Summary description for Measurement.
    /// </summary>
    public partial class EdgeEvmMeasurement : MeasurementBase
    {
        /// <summary>
        /// Returns true when limit testing is off, and also when at least one check fails; it
        /// returns false only when testing is on and every flag is 0. In both cases it first writes
        /// trace slots 6 and 25, so callers see flags that match this call.
        /// </summary>
        private bool LimitCheck()
        {
            // With testing off, every flag is written as 1.0 and the checks below are skipped, so
            // no limit parameter or result is read.
            if (!IsLimitTestOn())
            {
                //Any failure result has to turn off
                //Header limit failure results
                m_traceArray[6].Value = new SAListValue<double>(new double[] { 1.0, 1.0, 1.0, 1.0, 1.0 });//EVM RMS,Peak,95%,IrOffset,FreqErr
                //Slot Center Limit Failure Results
                m_traceArray[25].Value = new SAListValue<double>(new double[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 });//EVM RMS,Peak,95%,IrOffset,FreqErr,PhaseRms,PhasePeak
                // Stops here so the flag lists written just above are not overwritten by the
                // computed flags at the end.
                return true;
            }

            // limitTest decides whether the RMS EVM check counts at all. Any scheme or burst with
            // no table entry clears it, and the RMS failure flag then stays 0 whatever the
            // measured value.
            bool limitTest = true;
            // The 1000.0 start is replaced whenever a table entry matches; when none matches,
            // limitTest is false and the value is unused.
            double limitEvmRms = 1000.0;
            // Burst type C, or N or H with automatic scheme detection, picks the limit from the
            // detected scheme number; otherwise the configured scheme enum for the burst type is
            // used.
            if (m_burstType.Value == GsmBurstType.C || (m_burstType.Value == GsmBurstType.N && m_modSchemeAuto.Value) || (m_burstType.Value == GsmBurstType.H && m_modSchemeHsrAuto.Value))//C149150
            {
                if (IsBts())
                {
                    if (IsTestConditionNormal())
                    {
                        // The keys follow the mapping in UpdateModScheme: 1, 2 and 3 are NB 8PSK,
                        // 16QAM and 32QAM, 10 is NB AQPSK, and 11 to 13 are HB QPSK, 16QAM and
                        // 32QAM. Scheme 0 (NB GMSK) reaches default, so GMSK bursts get no RMS EVM
                        // check and are judged by the phase error limits further down.
                        switch ((int)m_sresModSchemeNum.Value)
                        {
                            case 1: limitEvmRms = m_limitEvmRmsBtsNormal.Value;
                                break;
                            case 2: limitEvmRms = m_limitEvmRmsBtsNormalNsrQam16.Value;
                                break;
                            case 3: limitEvmRms = m_limitEvmRmsBtsNormalNsrQam32.Value;
                                break;
                            // The BTS AQPSK limit comes from a utility lookup on the data
                            // dictionary rather than from a field of this class; its Value is read
                            // at once.
                            case 10: { var param = EdgeEvmUtilities.GetLimitEvmRmsBtsNormalNsrAqpskParam(this.DataDictionary);
                                    limitEvmRms = param.Value;
                                    break;}
                            case 11: limitEvmRms = m_limitEvmRmsBtsNormalHsrQpsk.Value;
                                break;
                            case 12: limitEvmRms = m_limitEvmRmsBtsNormalHsrQam16.Value;
                                break;
                            case 13: limitEvmRms = m_limitEvmRmsBtsNormalHsrQam32.Value;
                                break;
                            default: limitTest = false;
                                break;
                        }
                    }
                    else
                    {
                        // Same keys as the normal table, but each maps to the extreme-condition
                        // limit.
                        switch ((int)m_sresModSchemeNum.Value)
                        {
                            case 1: limitEvmRms = m_limitEvmRmsBtsExtreme.Value;
                                break;
                            case 2: limitEvmRms = m_limitEvmRmsBtsExtremeNsrQam16.Value;
                                break;
                            case 3: limitEvmRms = m_limitEvmRmsBtsExtremeNsrQam32.Value;
                                break;
                            // Extreme-condition counterpart of the AQPSK lookup.
                            case 10: { var param = EdgeEvmUtilities.GetLimitEvmRmsBtsExtremeNsrAqpskParam(this.DataDictionary);
                                    limitEvmRms = param.Value;
                                    break;}
                            case 11: limitEvmRms = m_limitEvmRmsBtsExtremeHsrQpsk.Value;
                                break;
                            case 12: limitEvmRms = m_limitEvmRmsBtsExtremeHsrQam16.Value;
                                break;
                            case 13: limitEvmRms = m_limitEvmRmsBtsExtremeHsrQam32.Value;
                                break;
                            default: limitTest = false;
                                break;
                        }
                    }
                }
                else
                {
                    if (IsTestConditionNormal())
                    {
                        // The mobile tables have no case 10, so a detected NB AQPSK burst on a
                        // mobile device falls to default and skips the RMS EVM check.
                        switch ((int)m_sresModSchemeNum.Value)
                        {
                            case 1: limitEvmRms = m_limitEvmRmsMsNormal.Value;
                                break;
                            case 2: limitEvmRms = m_limitEvmRmsMsNormalNsrQam16.Value;
                                break;
                            case 3: limitEvmRms = m_limitEvmRmsMsNormalNsrQam32.Value;
                                break;
                            case 11: limitEvmRms = m_limitEvmRmsMsNormalHsrQpsk.Value;
                                break;
                            case 12: limitEvmRms = m_limitEvmRmsMsNormalHsrQam16.Value;
                                break;
                            case 13: limitEvmRms = m_limitEvmRmsMsNormalHsrQam32.Value;
                                break;
                            default: limitTest = false;
                                break;
                        }
                    }
                    else
                    {
                        switch ((int)m_sresModSchemeNum.Value)
                        {
                            case 1: limitEvmRms = m_limitEvmRmsMsExtreme.Value;
                                break;
                            case 2: limitEvmRms = m_limitEvmRmsMsExtremeNsrQam16.Value;
                                break;
                            case 3: limitEvmRms = m_limitEvmRmsMsExtremeNsrQam32.Value;
                                break;
                            case 11: limitEvmRms = m_limitEvmRmsMsExtremeHsrQpsk.Value;
                                break;
                            case 12: limitEvmRms = m_limitEvmRmsMsExtremeHsrQam16.Value;
                                break;
                            case 13: limitEvmRms = m_limitEvmRmsMsExtremeHsrQam32.Value;
                                break;
                            default: limitTest = false;
                                break;
                        }
                    }
                }
            }
            else
            {
                if (IsBts())
                {
                    if (IsTestConditionNormal())
                    {
                        // In the configured-scheme path, N bursts switch on m_modScheme and H
                        // bursts on m_modSchemeHsr; GMSK and any unlisted value reach default and
                        // disable the RMS check.
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            switch (m_modScheme.Value)
                            {
                                case GsmModSchemeType.Psk8: limitEvmRms = m_limitEvmRmsBtsNormal.Value;
                                    break;
                                case GsmModSchemeType.NsrQam16: limitEvmRms = m_limitEvmRmsBtsNormalNsrQam16.Value;
                                    break;
                                case GsmModSchemeType.NsrQam32: limitEvmRms = m_limitEvmRmsBtsNormalNsrQam32.Value;
                                    break;
                                // As in the detected path, only BTS has an AQPSK entry.
                                case GsmModSchemeType.NsrAqpsk: { var param = EdgeEvmUtilities.GetLimitEvmRmsBtsNormalNsrAqpskParam(this.DataDictionary);
                                        limitEvmRms = param.Value;
                                        break;}
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else if (m_burstType.Value == GsmBurstType.H)//C149150
                        {
                            switch (m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.Qpsk: limitEvmRms = m_limitEvmRmsBtsNormalHsrQpsk.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam16: limitEvmRms = m_limitEvmRmsBtsNormalHsrQam16.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam32: limitEvmRms = m_limitEvmRmsBtsNormalHsrQam32.Value;
                                    break;
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else
                        {
                            // Burst types other than C, N and H land here. The 8PSK limit is
                            // stored but the test is disabled, so no RMS failure can be reported
                            // for them.
                            limitEvmRms = m_limitEvmRmsBtsNormal.Value;
                            limitTest = false;
                        }
                    }
                    else
                    {
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            switch (m_modScheme.Value)
                            {
                                case GsmModSchemeType.Psk8: limitEvmRms = m_limitEvmRmsBtsExtreme.Value;
                                    break;
                                case GsmModSchemeType.NsrQam16: limitEvmRms = m_limitEvmRmsBtsExtremeNsrQam16.Value;
                                    break;
                                case GsmModSchemeType.NsrQam32: limitEvmRms = m_limitEvmRmsBtsExtremeNsrQam32.Value;
                                    break;
                                case GsmModSchemeType.NsrAqpsk: { var param = EdgeEvmUtilities.GetLimitEvmRmsBtsExtremeNsrAqpskParam(this.DataDictionary);
                                        limitEvmRms = param.Value;
                                        break;}
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else if (m_burstType.Value == GsmBurstType.H)//C149150
                        {
                            switch (m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.Qpsk: limitEvmRms = m_limitEvmRmsBtsExtremeHsrQpsk.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam16: limitEvmRms = m_limitEvmRmsBtsExtremeHsrQam16.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam32: limitEvmRms = m_limitEvmRmsBtsExtremeHsrQam32.Value;
                                    break;
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else
                        {
                            // Same outcome as the normal-condition fallback; the assignment order
                            // makes no difference because limitTest is false.
                            limitTest = false;
                            limitEvmRms = m_limitEvmRmsBtsExtreme.Value;
                        }
                    }
                }
                else
                {
                    if (IsTestConditionNormal())
                    {
                        // Mobile configured N bursts accept only 8PSK, 16QAM and 32QAM; AQPSK and
                        // GMSK disable the RMS check.
                        if (m_burstType.Value == GsmBurstType.N)
                        {
                            switch (m_modScheme.Value)
                            {
                                case GsmModSchemeType.Psk8: limitEvmRms = m_limitEvmRmsMsNormal.Value;
                                    break;
                                case GsmModSchemeType.NsrQam16: limitEvmRms = m_limitEvmRmsMsNormalNsrQam16.Value;
                                    break;
                                case GsmModSchemeType.NsrQam32: limitEvmRms = m_limitEvmRmsMsNormalNsrQam32.Value;
                                    break;
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else if (m_burstType.Value == GsmBurstType.H)//C149150
                        {
                            switch (m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.Qpsk: limitEvmRms = m_limitEvmRmsMsNormalHsrQpsk.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam16: limitEvmRms = m_limitEvmRmsMsNormalHsrQam16.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam32: limitEvmRms = m_limitEvmRmsMsNormalHsrQam32.Value;
                                    break;
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else
                        {
                            // Mobile counterpart of the fallback for burst types other than N and
                            // H.
                            limitEvmRms = m_limitEvmRmsMsNormal.Value;
                            limitTest = false;
                        }
                    }
                    else
                    {
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            switch (m_modScheme.Value)
                            {
                                case GsmModSchemeType.Psk8: limitEvmRms = m_limitEvmRmsMsExtreme.Value;
                                    break;
                                case GsmModSchemeType.NsrQam16: limitEvmRms = m_limitEvmRmsMsExtremeNsrQam16.Value;
                                    break;
                                case GsmModSchemeType.NsrQam32: limitEvmRms = m_limitEvmRmsMsExtremeNsrQam32.Value;
                                    break;
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else if (m_burstType.Value == GsmBurstType.H)//C149150
                        {
                            switch (m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.Qpsk: limitEvmRms = m_limitEvmRmsMsExtremeHsrQpsk.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam16: limitEvmRms = m_limitEvmRmsMsExtremeHsrQam16.Value;
                                    break;
                                case GsmHsrModSchemeType.HsrQam32: limitEvmRms = m_limitEvmRmsMsExtremeHsrQam32.Value;
                                    break;
                                default: limitTest = false;
                                    break;
                            }
                        }
                        else
                        {
                            limitTest = false;
                            limitEvmRms = m_limitEvmRmsMsExtreme.Value;
                        }
                    }
                }
            }
            //Header Rms Evm Limit
            double limitFailEvmHeaderRms = 0.0;
            // Failure requires the measured RMS to exceed the limit strictly; a result equal to
            // the limit passes.
            if (limitTest == true && (limitEvmRms < m_sresEvmRms.Value))
                limitFailEvmHeaderRms = 1.0;
            //Header Peak Evm Limit
            double limitEvmHeaderPeak = 0.0;
            // Unlike RMS, the peak, 95th percentile and IQ offset limits depend only on device and
            // condition. They are checked on every call that gets past the limit-test gate, for
            // every burst type and scheme.
            if (IsBts())
            {
                if (IsTestConditionNormal())
                    limitEvmHeaderPeak = m_limitEvmPeakBtsNormal.Value;
                else
                    limitEvmHeaderPeak = m_limitEvmPeakBtsExtreme.Value;
            }
            else
            {
                if (IsTestConditionNormal())
                    limitEvmHeaderPeak = m_limitEvmPeakMsNormal.Value;
                else
                    limitEvmHeaderPeak = m_limitEvmPeakMsExtreme.Value;
            }
            // Strictly greater than the limit fails. For example, a peak limit of 22 with a
            // measured peak of 22 gives 0.0, and 22.1 gives 1.0.
            double limitFailEvmHeaderPeak = (limitEvmHeaderPeak < m_sresEvmPeak.Value) ? 1.0 : 0.0;
            //Header 95% Evm Limit
            double limitEvmHeader95percent = 0.0;
            // 95th percentile limit selection follows the same device and condition split as the
            // peak limit.
            if (IsBts())
            {
                if (IsTestConditionNormal())
                    limitEvmHeader95percent = m_limitEvm95percentBtsNormal.Value;
                else
                    limitEvmHeader95percent = m_limitEvm95percentBtsExtreme.Value;
            }
            else
            {
                if (IsTestConditionNormal())
                    limitEvmHeader95percent = m_limitEvm95percentMsNormal.Value;
                else
                    limitEvmHeader95percent = m_limitEvm95percentMsExtreme.Value;
            }
            // The 95th percentile result is compared directly, without an absolute value.
            double limitFailEvmHeader95th = (limitEvmHeader95percent < m_sresEvm95th.Value) ? 1.0 : 0.0;
            //Header IQ offset Limit
            double limitIqOffset = 0.0;
            // IQ offset limit selection follows the same device and condition split.
            if (IsBts())
            {
                if (IsTestConditionNormal())
                    limitIqOffset = m_limitIqOffsetBtsNormal.Value;
                else
                    limitIqOffset = m_limitIqOffsetBtsExtreme.Value;
            }
            else
            {
                if (IsTestConditionNormal())
                    limitIqOffset = m_limitIqOffsetMsNormal.Value;
                else
                    limitIqOffset = m_limitIqOffsetMsExtreme.Value;
            }
            // The measured IQ offset is compared as stored. A more negative value is a smaller
            // number and therefore passes.
            double limitFailIqOffset = (limitIqOffset < m_sresIqOffset.Value) ? 1.0 : 0.0;
            //Header FreqErr Limit
            double limitFailFreqError = 1.0;
            // The sign of the frequency error is dropped, so an error of -50 is judged the same as
            // +50.
            double freqError = Math.Abs(m_sresFreqErr.Value);
            //14.0 version has absolute value
            InputFreqSetParameter inputFreqSetParameter = m_data.SafeGet<InputFreqSetParameter>("Center Frequency");
            IFrequencyParameter freqParam = inputFreqSetParameter.GetFreqParm(SignalInput.RF);
            // Hz are divided by 1e6 to give MHz, and each limit below is that figure times a
            // per-MHz factor. A 900e6 Hz center gives 900.0, a factor of 0.05 gives a limit of 45,
            // and a measured error of -50 then fails because 50 > 45.
            double freqCenter = freqParam.Value / 1000000.0;
            double limitFreqError;
            if (IsBts())
            {
                if (IsTestConditionNormal())
                {
                    // The three micro variants share one factor and Pico has its own. Normal and
                    // any unlisted BTS type use the normal BTS factor.
                    if (IsBtsEqual(GsmBtsType.Normal))
                        limitFreqError = freqCenter * m_limitFreqErrBtsNormal.Value;
                    else if (IsBtsEqual(GsmBtsType.MicroBts) || IsBtsEqual(GsmBtsType.MicroRrh) || IsBtsEqual(GsmBtsType.MicroBbu))
                        limitFreqError = freqCenter * m_limitFreqErrBtsMicroNormal.Value;
                    else if (IsBtsEqual(GsmBtsType.Pico))
                        limitFreqError = freqCenter * m_limitFreqErrBtsPicoNormal.Value;
                    else
                        limitFreqError = freqCenter * m_limitFreqErrBtsNormal.Value;
                }
                else
                {
                    // Extreme-condition version of the same BTS type split.
                    if (IsBtsEqual(GsmBtsType.Normal))
                        limitFreqError = freqCenter * m_limitFreqErrBtsExtreme.Value;
                    else if (IsBtsEqual(GsmBtsType.MicroBts) || IsBtsEqual(GsmBtsType.MicroRrh) || IsBtsEqual(GsmBtsType.MicroBbu))
                        limitFreqError = freqCenter * m_limitFreqErrBtsMicroExtreme.Value;
                    else if (IsBtsEqual(GsmBtsType.Pico))
                        limitFreqError = freqCenter * m_limitFreqErrBtsPicoExtreme.Value;
                    else
                        limitFreqError = freqCenter * m_limitFreqErrBtsExtreme.Value;
                }
            }
            else
            {
                // Mobile devices have no subtype, so only the test condition chooses the factor.
                if (IsTestConditionNormal())
                    limitFreqError = freqCenter * m_limitFreqErrMsNormal.Value;
                else
                    limitFreqError = freqCenter * m_limitFreqErrMsExtreme.Value;
            }
            // Strict comparison again: an absolute error equal to the scaled limit passes.
            limitFailFreqError = (limitFreqError < freqError) ? 1.0 : 0.0;
            // The 1e6 defaults matter only when phase_error_limit_valid stays false, and in that
            // case the phase flags remain 0 without being compared.
            double limitPhaseErrRms = 1.0e+6;
            double limitPhaseErrPeak = 1.0e+6;
            bool phase_error_limit_valid = false;
            //Slot Center PhaseErr RMS Limit
            if (m_burstType.Value == GsmBurstType.C || (m_burstType.Value == GsmBurstType.N && m_modSchemeAuto.Value) || (m_burstType.Value == GsmBurstType.H && m_modSchemeHsrAuto.Value))//C149150
            {
                if (IsBts())
                {
                    if (IsTestConditionNormal())
                    {
                        // In the detected path, only scheme number 0 (NB GMSK) enables the phase
                        // error checks.
                        if ((int)m_sresModSchemeNum.Value == 0)
                        {
                            phase_error_limit_valid = true;
                            limitPhaseErrRms = m_limitPhaseErrRmsBtsNormalGmsk.Value;
                            limitPhaseErrPeak = m_limitPhaseErrPeakBtsNormalGmsk.Value;
                        }
                    }
                    else
                    {
                        if ((int)m_sresModSchemeNum.Value == 0)
                        {
                            phase_error_limit_valid = true;
                            limitPhaseErrRms = m_limitPhaseErrRmsBtsExtremeGmsk.Value;
                            limitPhaseErrPeak = m_limitPhaseErrPeakBtsExtremeGmsk.Value;
                        }
                    }
                }
                else
                {
                    if (IsTestConditionNormal())
                    {
                        if ((int)m_sresModSchemeNum.Value == 0)
                        {
                            phase_error_limit_valid = true;
                            limitPhaseErrRms = m_limitPhaseErrRmsMsNormalGmsk.Value;
                            limitPhaseErrPeak = m_limitPhaseErrPeakMsNormalGmsk.Value;
                        }
                    }
                    else
                    {
                        if ((int)m_sresModSchemeNum.Value == 0)
                        {
                            phase_error_limit_valid = true;
                            limitPhaseErrRms = m_limitPhaseErrRmsMsExtremeGmsk.Value;
                            limitPhaseErrPeak = m_limitPhaseErrPeakMsExtremeGmsk.Value;
                        }
                    }
                }
            }
            else
            {
                if (IsBts())
                {
                    if (IsTestConditionNormal())
                    {
                        // In the configured path, only N bursts with the Gmsk scheme enable phase
                        // checks. H bursts and other burst types never do.
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            if (m_modScheme.Value == GsmModSchemeType.Gmsk)
                            {
                                phase_error_limit_valid = true;
                                limitPhaseErrRms = m_limitPhaseErrRmsBtsNormalGmsk.Value;
                                limitPhaseErrPeak = m_limitPhaseErrPeakBtsNormalGmsk.Value;
                            }
                        }
                    }
                    else
                    {
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            if (m_modScheme.Value == GsmModSchemeType.Gmsk)
                            {
                                phase_error_limit_valid = true;
                                limitPhaseErrRms = m_limitPhaseErrRmsBtsExtremeGmsk.Value;
                                limitPhaseErrPeak = m_limitPhaseErrPeakBtsExtremeGmsk.Value;
                            }
                        }
                    }
                }
                else
                {
                    if (IsTestConditionNormal())
                    {
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            if (m_modScheme.Value == GsmModSchemeType.Gmsk)
                            {
                                phase_error_limit_valid = true;
                                limitPhaseErrRms = m_limitPhaseErrRmsMsNormalGmsk.Value;
                                limitPhaseErrPeak = m_limitPhaseErrPeakMsNormalGmsk.Value;
                            }
                        }
                    }
                    else
                    {
                        if (m_burstType.Value == GsmBurstType.N)//C149150
                        {
                            if (m_modScheme.Value == GsmModSchemeType.Gmsk)
                            {
                                phase_error_limit_valid = true;
                                limitPhaseErrRms = m_limitPhaseErrRmsMsExtremeGmsk.Value;
                                limitPhaseErrPeak = m_limitPhaseErrPeakMsExtremeGmsk.Value;
                            }
                        }
                    }
                }
            }
            double limitFailPhaseErrRms = 0.0;
            double limitFailPhaseErrPeak = 0.0;
            if (phase_error_limit_valid)
            {
                // Both phase results are compared by magnitude and use the maximum-hold values
                // (RmsMax, PeakMax), not the single-burst values.
                if (limitPhaseErrRms < Math.Abs(m_sresPhaseErrRmsMax.Value))
                    limitFailPhaseErrRms = 1.0;
                if (limitPhaseErrPeak < Math.Abs(m_sresPhaseErrPeakMax.Value))
                    limitFailPhaseErrPeak = 1.0;
            }
            // Slot 6 receives the five header flags. Slot 25 repeats them and appends the two
            // phase flags, and the same order must hold in both lists.
            m_traceArray[6].Value = new SAListValue<double>(new double[] { limitFailEvmHeaderRms, limitFailEvmHeaderPeak, limitFailEvmHeader95th, limitFailIqOffset, limitFailFreqError });//EVM RMS,Peak,95%,IrOffset,FreqErr
            m_traceArray[25].Value = new SAListValue<double>(new double[] { limitFailEvmHeaderRms, limitFailEvmHeaderPeak, limitFailEvmHeader95th, limitFailIqOffset, limitFailFreqError, limitFailPhaseErrRms, limitFailPhaseErrPeak });//EVM RMS,Peak,95%,IrOffset,FreqErr,PhaseRms,PhasePeak
            // A single flag equal to 1.0 is enough to return true. Flags are only ever 0.0 or 1.0,
            // so the exact equality test is sound here.
            if ((limitFailEvmHeaderRms == 1.0) || (limitFailEvmHeaderPeak == 1.0) || (limitFailEvmHeader95th == 1.0) || (limitFailIqOffset == 1.0) || (limitFailFreqError == 1.0) || (limitFailPhaseErrRms == 1.0) || (limitFailPhaseErrPeak == 1.0))
                return true;
            else
                return false;
        }

        private bool IsBts()
        {
            if (m_radioDevice.Value == RadioDevice.BTS)
                return true;
            return false;
        }

        /// <summary>
        /// Any test condition other than Normal is treated as extreme throughout LimitCheck.
        /// </summary>
        private bool IsTestConditionNormal()
        {
            if ((TestConditionType)m_testCondition.Value == TestConditionType.Normal)
                return true;
            return false;
        }

        private bool IsLimitTestOn()
        {
            if (m_limitTest.Value)
                return true;
            return false;
        }

        /// <summary>
        /// Compares the configured BTS subtype; used only to choose the frequency error factor.
        /// </summary>
        private bool IsBtsEqual(GsmBtsType btsType)
        {
            if (m_btsType.Value == btsType)
                return true;
            return false;
        }

        /// <summary>
        /// Raises a one-shot flag that is consumed by GetStatusForUpdate.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Reading clears the flag, so two calls in a row return true then false unless
        /// SetStatusForUpdate runs in between.
        /// </summary>
        public bool GetStatusForUpdate()
        {
            bool status = m_statusForUpdate;
            m_statusForUpdate = false;
            return status;
        }

        public EdgeEvmMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// The base swap-in runs first, then the valid microwave path settings are refreshed from
        /// the "Microwave Path Implemented" table in the data dictionary.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            Hashtable microwavePath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePath);
        }
    }
}
