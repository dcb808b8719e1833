/*
 * Applies pass/fail limit checks to averaged WLAN modulation results and works out the RMS EVM
 * limit that each check uses. LimitTest is the entry point: it branches on the radio standard,
 * sets the per-test result, fail-status and limit fields, and records any failure in
 * m_climitsFail. For OFDM standards it first gets the RMS EVM limit from ComputeLimitRmsEvm11ag or
 * ComputeLimitRmsEvm11n. For 11ax it also gets per-RU limits from GetAxRmsEvmLimit, which reads
 * m_ofdm11acUserInfoV as consecutive 20-float records, one per RU. ComputeDataRate turns the first
 * four L-SIG bits into a data rate.
 */
using System;
using System.Linq;

using Agilent.Common.MemoryManager;
using Agilent.TMFrameworkInternal;

using Agilent.CommonUtilities;

using Keysight.Ccl.Api.UI;

using BriroDor.Types;
using SAApp = BriroDor.Application;
using Utils = BriroDor.Utils;
using DataPoints = BriroDor.Vsa.DataPoints;
using SpectrumMask = BriroDor.Vsa.SpectrumMask;
using Keysight.SA.Data;
using ShortFileUtil = BriroDor.Physics.ShortFileUtil;
using Microsoft.Win32;



namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Computes limits locally, determines Pass/Fail
        /// </summary>
        public virtual void LimitTest()
        {
            // Starts true and only ever goes false; any single failed check makes the whole
            // measurement fail, and NoTest results leave it unchanged.
            bool climitPass = true;

            // 11b has its own set of checks (RMS EVM, chip peak EVM, carrier suppression); every
            // other standard goes through the OFDM path.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211b)
            {
                // RMS EVM limit test
                if (double.IsNaN(m_rmsEvmAvg.Value))
                {
                    // A NaN average means nothing was measured; the fail-status field is left as
                    // it was, not cleared.
                    m_rmsEvmTest.Value = LimitTestResult.NoTest;
                }
                else if (m_rmsEvmAvg.Value <= m_limitRmsEvm.Value)
                {
                    // Equality counts as pass, so an average exactly at the limit is accepted.
                    m_rmsEvmTest.Value = LimitTestResult.Pass;
                    m_rmsEvmFailStatus.Value = false;
                }
                else
                {
                    m_rmsEvmTest.Value = LimitTestResult.Fail;
                    m_rmsEvmFailStatus.Value = true;
                    climitPass = false;
                }

                // Chip Peak EVM limit test
                if (double.IsNaN(m_chipPeakEvmAvg.Value))
                {
                    m_chipsEvmTest.Value = LimitTestResult.NoTest;
                }
                else if (m_chipPeakEvmAvg.Value <= m_limit1000ChipsEvm.Value)
                {
                    m_chipsEvmTest.Value = LimitTestResult.Pass;
                    m_chipsEvmFailStatus.Value = false;
                }
                else
                {
                    m_chipsEvmTest.Value = LimitTestResult.Fail;
                    m_chipsEvmFailStatus.Value = true;
                    climitPass = false;
                }

                // RF carrier suppression limit test
                if (double.IsNaN(m_carrSupprAvg.Value))
                {
                    m_rfCarrSuppTest.Value = LimitTestResult.NoTest;
                }
                else if (m_carrSupprAvg.Value > m_limitRfCarrSuppress.Value)
                {
                    // This check runs the other way round: pass needs the average to be strictly
                    // greater than the limit, so a value equal to the limit fails.
                    m_rfCarrSuppTest.Value = LimitTestResult.Pass;
                    m_rfCarrSuppFailStatus.Value = false;
                }
                else
                {
                    m_rfCarrSuppTest.Value = LimitTestResult.Fail;
                    m_rfCarrSuppFailStatus.Value = true;
                    climitPass = false;
                }
            }
            else
            {
                // set up mcs index for 11g
                if (Utilities.Is11ag_OFDM(m_radioStd))
                {
                    // Entry 19 of the results table is treated as the data rate in Mbps that
                    // ComputeLimitRmsEvm11ag matches against.
                    double dataRate = (double)m_macMeas.ModScalerReslutsTable[19];
                    m_limitOfdmRmsEvm.Value = ComputeLimitRmsEvm11ag(dataRate);
                }
                else if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd))
                {
                    // The limit comes from the stored MCS index and the current standard.
                    m_limitOfdmRmsEvm.Value = ComputeLimitRmsEvm11n(m_mcsIndex.Value, (WLANRadioStandard)m_radioStd.Value);
                }
                else if (Utilities.Is11ax(m_radioStd))
                {
                    // A zero limit turns the scalar OFDM EVM check below into an automatic pass;
                    // 11ax EVM is judged per RU further down.
                    m_limitOfdmRmsEvm.Value = 0.0;
                }

                // OFDM EVM limit test
                if (double.IsNaN(m_rmsEvmAvg.Value))
                {
                    m_rmsEvmTest.Value = LimitTestResult.NoTest;
                }
                else if ((m_rmsEvmAvg.Value <= m_limitOfdmRmsEvm.Value) ||   // fail if exceeds limits                         
                         (System.Math.Abs(m_limitOfdmRmsEvm.Value) < 0.001)) // but don't fail if no limits (control - switch in cfg file)              
                {
                    // Reached when the average is within the limit, or when the limit's magnitude
                    // is under 0.001, which counts as no limit. For example, an unknown 11a rate
                    // gives a limit of 0.0, so any measured EVM passes.
                    m_rmsEvmTest.Value = LimitTestResult.Pass;
                    m_rmsEvmFailStatus.Value = false;
                }
                else
                {
                    m_rmsEvmTest.Value = LimitTestResult.Fail;
                    m_rmsEvmFailStatus.Value = true;
                    climitPass = false;
                }

                // I/Q origin offset limit test
                if (double.IsNaN(m_iqOffsetAvg.Value))
                {
                    m_iqOffsetTest.Value = LimitTestResult.NoTest;
                }
                else if (m_iqOffsetAvg.Value <= m_limitIqOffset.Value)
                {
                    m_iqOffsetTest.Value = LimitTestResult.Pass;
                    m_iqOffsetFailStatus.Value = false;
                }
                else
                {
                    m_iqOffsetTest.Value = LimitTestResult.Fail;
                    m_iqOffsetFailStatus.Value = true;
                    climitPass = false;
                }

                #region 11ax limit test
                //Add Media Dependant Offset
                if (Utilities.Is11ax(m_radioStd))
                {
                    //Add Media Dependant Offset
                    double Offset = m_avgBurstPowerAvg.Value;
                    //-20 , < -20 , -20
                    double TmpLimit = m_limitIqOffset.Value;
                    // The I/Q offset limit is shifted by the average burst power and floored at
                    // -20. For example, with a limit of -27 and power 10 the limit becomes
                    // max(-17, -20) = -17, and the test is iq + 10 <= -17, so iq <= -27. With
                    // power 3 the floor applies, max(-24, -20) = -20, so iq <= -23.
                    TmpLimit = System.Math.Max(Offset + TmpLimit, -20.0);

                    // For 11ax this overwrites the I/Q offset result set just above; climitPass
                    // keeps whatever the earlier check wrote to it.
                    if (double.IsNaN(m_iqOffsetAvg.Value))
                    {
                        m_iqOffsetTest.Value = LimitTestResult.NoTest;
                    }
                    else if ((m_iqOffsetAvg.Value + Offset) <= TmpLimit)
                    {
                        m_iqOffsetTest.Value = LimitTestResult.Pass;
                        m_iqOffsetFailStatus.Value = false;
                    }
                    else
                    {
                        m_iqOffsetTest.Value = LimitTestResult.Fail;
                        m_iqOffsetFailStatus.Value = true;
                        climitPass = false;
                    }

                    //11ax  Limit Test
                    double[] LimitRmsEvm = this.GetAxRmsEvmLimit();
                    // A null array means the user info holds only its single -999 value, so no
                    // per-RU check runs and rsmEvmFailStatus keeps its previous contents.
                    if (LimitRmsEvm != null)
                    {
                        // A new array is made on each call, one flag per RU and in the same order
                        // as the records.
                        rsmEvmFailStatus = new bool[LimitRmsEvm.Length];

                        for (int i = 0; i < LimitRmsEvm.Length; i++)
                        {
                            // Each RU's value at offset 10 of its 20-float record is compared with
                            // that RU's limit. Limits GetAxRmsEvmLimit did not fill stay 0.0 and
                            // are compared as they are.
                            if (m_ofdm11acUserInfoV.Value[i * 20 + 10] <= LimitRmsEvm[i])
                            {
                                rsmEvmFailStatus[i] = false;
                            }
                            else
                            {
                                rsmEvmFailStatus[i] = true;
                                climitPass = false;
                            }
                        }
                    }
                }
                #endregion

                // Runs on every OFDM path, after the 11ax checks have read m_ofdm11acUserInfoV by
                // record index.
                ReArrangeUserInfo();

                #region "Result of trigger based unused tone error limit test"
                // Trigger-based mode also gets an unused-tone check for each RU; its flags and
                // margins are stored but do not feed climitPass.
                if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED)
                {
                    // The measured list sets the RU count, and m_unusedToneErrorLimitMask is
                    // indexed with the same positions.
                    int numOfRus = ((ListValue)m_ofdm11axUnusedToneErrorVsRu.Value).Length;
                    float[] margins = new float[numOfRus];
                    bool[] fail = new bool[numOfRus];

                    for (int idx = 0; idx < numOfRus; idx++)
                    {
                        // Margin is limit mask minus measured error, so a positive margin means
                        // the error is below the mask. For example, mask -20 and measured -25 give
                        // a margin of 5.
                        margins[idx] = m_unusedToneErrorLimitMask.Value[idx] - m_ofdm11axUnusedToneErrorVsRu.Value[idx];

                        // The active RU is never flagged, whatever its margin.
                        if (idx == m_activeRuIndex.Value)
                        {
                            fail[idx] = false;
                        }
                        else
                        {
                            // A margin of exactly zero counts as a failure, since only a strictly
                            // positive margin passes.
                            fail[idx] = margins[idx] > 0 ? false : true;
                        }
                    }

                    // Both result lists are replaced as a whole, with one element per RU.
                    m_UnusedToneErrorFailIndicatorV.Value = new SAListValue<bool>(fail);
                    m_UnusedToneErrorMarginV.Value = new SAListValue<float>(margins);

                }
                #endregion
            }

            // The frequency and clock error checks below run for every standard, 11b included.
            if (double.IsNaN(m_freqErrorMaxPpm.Value))
            {
                m_freqErrorTest.Value = LimitTestResult.NoTest;
            }
            else if (Utils.IoUtils.InputPortValue == SignalInput.External)
            {
                // With external input the frequency error check always passes, whatever the
                // measured value.
                m_freqErrorTest.Value = LimitTestResult.Pass;
                m_freqErrorFailStatus.Value = false;
            }
            else if (System.Math.Abs(m_freqErrorMaxPpm.Value) <= m_limitFreqError.Value)
            {
                // The absolute value is compared, so the limit holds on both sides of zero: -3 ppm
                // against a limit of 5 passes.
                m_freqErrorTest.Value = LimitTestResult.Pass;
                m_freqErrorFailStatus.Value = false;
            }
            else
            {
                m_freqErrorTest.Value = LimitTestResult.Fail;
                m_freqErrorFailStatus.Value = true;
                climitPass = false;
            }

            // Clock error uses the same symmetric comparison but has no exception for external
            // input.
            if (double.IsNaN(m_clockErrorMax.Value))
            {
                m_clockErrorTest.Value = LimitTestResult.NoTest;
            }
            else if (System.Math.Abs(m_clockErrorMax.Value) <= m_limitClockError.Value)
            {
                m_clockErrorTest.Value = LimitTestResult.Pass;
                m_clockErrorFailStatus.Value = false;
            }
            else
            {
                m_clockErrorTest.Value = LimitTestResult.Fail;
                m_clockErrorFailStatus.Value = true;
                // m_climitsFail is the inverse of this accumulator and is set once, after all
                // checks have run.
                climitPass = false;
            }

            //Macro 'SendResultsToSCPI' now computes measurement status
            m_climitsFail = !climitPass;
        }

        /// <summary>
        /// Computes RMS EVM limit for 11a OFDM data rates
        /// (11b computed in LimitTest()).
        /// </summary>
        /// <param name="dataRate">dataRate in Mbps</param>
        private double ComputeLimitRmsEvm11ag(double dataRate)
        {
            // -999 is returned for standards this method does not handle and for 11j or 11p 10 MHz
            // rates that are not positive.
            double retVal = -999;

            if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211a) ||
                ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211p))
            {
                // 11a and 11p need an exact match on one of the eight rates; any other rate gives
                // 0.0, which LimitTest treats as no limit.
                if (dataRate == 54.0)
                {
                    retVal = m_limit54MRmsEvm.Value;
                }
                else if (dataRate == 48.0)
                {
                    retVal = m_limit48MRmsEvm.Value;
                }
                else if (dataRate == 36.0)
                {
                    retVal = m_limit36MRmsEvm.Value;
                }
                else if (dataRate == 24.0)
                {
                    retVal = m_limit24MRmsEvm.Value;
                }
                else if (dataRate == 18.0)
                {
                    retVal = m_limit18MRmsEvm.Value;
                }
                else if (dataRate == 12.0)
                {
                    retVal = m_limit12MRmsEvm.Value;
                }
                else if (dataRate == 9.0)
                {
                    retVal = m_limit9MRmsEvm.Value;
                }
                else if (dataRate == 6.0)
                {
                    retVal = m_limit6MRmsEvm.Value;
                }
                else
                    retVal = 0.0;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211jDot10)
            {
                // For 11j the rates are matched as ranges from the top down, so each rate picks
                // the first threshold it is above. For example, 27 Mbps is above 24 and gets the
                // 64-QAM 3/4 limit, and 10 Mbps is above 9 and gets the 16-QAM 1/2 limit.
                if (dataRate > 24.0)
                {
                    retVal = m_limit64QamR3B4RmsEvm.Value;
                }
                else if (dataRate > 18.0)
                {
                    retVal = m_limit64QamR2B3RmsEvm.Value;
                }
                else if (dataRate > 12.0)
                {
                    retVal = m_limit16QamR3B4RmsEvm.Value;
                }
                else if (dataRate > 9.0)
                {
                    retVal = m_limit16QamR1B2RmsEvm.Value;
                }
                else if (dataRate > 6.0)
                {
                    retVal = m_limitQpskR3B4RmsEvm.Value;
                }
                else if (dataRate > 4.5)
                {
                    retVal = m_limitQpskR1B2RmsEvm.Value;
                }
                else if (dataRate > 3.0)
                {
                    retVal = m_limitBpskR3B4RmsEvm.Value;
                }
                else if (dataRate > 0.0)
                {
                    retVal = m_limitBpskR1B2RmsEvm.Value;
                }
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211p10Mhz)
            {
                // The 10 MHz 11p thresholds are half the 11a rates. For example, 9 Mbps is not
                // above 9 but is above 6, so it gets the 16-QAM 3/4 limit.
                if (dataRate > 12.0)
                {
                    retVal = m_limit64QamR3B4RmsEvm.Value;
                }
                else if (dataRate > 9.0)
                {
                    retVal = m_limit64QamR2B3RmsEvm.Value;
                }
                else if (dataRate > 6.0)
                {
                    retVal = m_limit16QamR3B4RmsEvm.Value;
                }
                else if (dataRate > 4.5)
                {
                    retVal = m_limit16QamR1B2RmsEvm.Value;
                }
                else if (dataRate > 3.0)
                {
                    retVal = m_limitQpskR3B4RmsEvm.Value;
                }
                else if (dataRate > 2.25)
                {
                    retVal = m_limitQpskR1B2RmsEvm.Value;
                }
                else if (dataRate > 1.5)
                {
                    retVal = m_limitBpskR3B4RmsEvm.Value;
                }
                else if (dataRate > 0.0)
                {
                    retVal = m_limitBpskR1B2RmsEvm.Value;
                }
            }

            // Exactly one branch sets the value, or none, in which case -999 is returned.
            return retVal;
        }

        /// <summary>
        /// Computes RMS EVM limit for 11n OFDM MCS rates
        /// (11b computed in LimitTest()).
        /// </summary>
        /// <param name="mcsIndex">MCS Index</param>
        protected virtual double ComputeLimitRmsEvm11n(int mcsIndex, WLANRadioStandard radioStd)
        {
            // -999 is returned when nothing below matches, for example 11n with an MCS above 32.
            double retVal = -999;

            if (radioStd == WLANRadioStandard.Std80211n || radioStd == WLANRadioStandard.Std80211nAdvanced)
            {
                // From 802.11-2012 Table 20-45, except for the MCS 33 and 39,
                // which are taken from IEEE 802.11-04/0889r2

                //Do not exist in 11n20M or 11n 40M
                if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n20DL ||
                    (Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL)
                {
                    // A zero limit makes LimitTest's OFDM EVM check pass.
                    retVal = 0;
                }
                else if (mcsIndex < 32)  // Eight subframes per stream
                {
                    int dataindex;
                    // DivRem splits the index into a stream count and a modulation-and-coding
                    // position from 0 to 7. For example, MCS 13 gives a quotient of 1 and a
                    // remainder of 5, which selects the 64-QAM 2/3 limit.
                    int stream = System.Math.DivRem(mcsIndex, 8, out dataindex);

                    if (dataindex == 0)
                        retVal = m_limitBpskR1B2RmsEvm.Value;
                    else if (dataindex == 1)
                        retVal = m_limitQpskR1B2RmsEvm.Value;
                    else if (dataindex == 2)
                        retVal = m_limitQpskR3B4RmsEvm.Value;
                    else if (dataindex == 3)
                        retVal = m_limit16QamR1B2RmsEvm.Value;
                    else if (dataindex == 4)
                        retVal = m_limit16QamR3B4RmsEvm.Value;
                    else if (dataindex == 5)
                        retVal = m_limit64QamR2B3RmsEvm.Value;
                    else if (dataindex == 6)
                        retVal = m_limit64QamR3B4RmsEvm.Value;
                    else if (dataindex == 7)
                        retVal = m_limit64QamR5B6RmsEvm.Value;
                }
                else if (mcsIndex == 32)
                {
                    // MCS 32 is handled on its own with the BPSK 1/2 limit.
                    retVal = m_limitBpskR1B2RmsEvm.Value;
                }
            }
            else if (((int)radioStd >= (int)WLANRadioStandard.Std80211ac) && //11ac radio stnds and 11ah radio stnds
                ((int)radioStd <= (int)WLANRadioStandard.Std80211ac160MhzN1MhzCci6NoFilt) || ((int)radioStd >= (int)WLANRadioStandard.Std80211ah) && ((int)radioStd <= (int)WLANRadioStandard.Std80211ah16Mhz))
            {
                // Table 22-28, IEEE P802.11ac/D3.1: - 160 MHz system has no effect on EVM limits
                // Must exclude MODB, NB etc. MCS index in 11ac is izero base (0 to 9),

                //Do not exist in 11ac160 Mhz mode or 80 Mhz mode
                if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211ac160DL ||
                    (Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211ac80DL ||
                    (Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL ||
                    (Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n20DL)
                {
                    // These sub-modes get a zero limit, which means no limit is applied.
                    retVal = 0;
                }
                else
                {
                    // Starting at 0 means MCS values not listed below, such as 10, 11 or anything
                    // higher, get no limit.
                    retVal = 0;
                    if (mcsIndex == 0)
                        retVal = m_limitBpskR1B2RmsEvm.Value;
                    else if (mcsIndex == 1)
                        retVal = m_limitQpskR1B2RmsEvm.Value;
                    else if (mcsIndex == 2)
                        retVal = m_limitQpskR3B4RmsEvm.Value;
                    else if (mcsIndex == 3)
                        retVal = m_limit16QamR1B2RmsEvm.Value;
                    else if (mcsIndex == 4)
                        retVal = m_limit16QamR3B4RmsEvm.Value;
                    else if (mcsIndex == 5)
                        retVal = m_limit64QamR2B3RmsEvm.Value;
                    else if (mcsIndex == 6)
                        retVal = m_limit64QamR3B4RmsEvm.Value;
                    else if (mcsIndex == 7)
                        retVal = m_limit64QamR5B6RmsEvm.Value;
                    else if (mcsIndex == 8)
                        retVal = m_limit256QamR3B4RmsEvm.Value;
                    else if (mcsIndex == 9)
                        retVal = m_limit256QamR5B6RmsEvm.Value;
                    else if (mcsIndex == 10 || mcsIndex == 11)
                    {
                        // 0 means no limit, the same value as the initial one.
                        retVal = 0;  // Table 22-29 Not testable values
                    }
                }
            }
            else if (Utilities.Is11ah(m_radioStd))
            {
                // This test uses the m_radioStd field rather than the radioStd argument, and only
                // runs when the argument falls outside both enum ranges above. MCS 10 has its own
                // repetition limit.
                if (mcsIndex == 0)
                    retVal = m_limitBpskR1B2RmsEvm.Value;
                else if (mcsIndex == 1)
                    retVal = m_limitQpskR1B2RmsEvm.Value;
                else if (mcsIndex == 2)
                    retVal = m_limitQpskR3B4RmsEvm.Value;
                else if (mcsIndex == 3)
                    retVal = m_limit16QamR1B2RmsEvm.Value;
                else if (mcsIndex == 4)
                    retVal = m_limit16QamR3B4RmsEvm.Value;
                else if (mcsIndex == 5)
                    retVal = m_limit64QamR2B3RmsEvm.Value;
                else if (mcsIndex == 6)
                    retVal = m_limit64QamR3B4RmsEvm.Value;
                else if (mcsIndex == 7)
                    retVal = m_limit64QamR5B6RmsEvm.Value;
                else if (mcsIndex == 8)
                    retVal = m_limit256QamR3B4RmsEvm.Value;
                else if (mcsIndex == 9)
                    retVal = m_limit256QamR5B6RmsEvm.Value;
                else if (mcsIndex == 10)  //Draft 07, MCS 10 (2 Symbol Repetitions)
                    retVal = m_limitBpskR1B2Rep2RmsEvm.Value; //compatibile with  11ah
            }
            else if (Utilities.Is11ax(m_radioStd))
            {
                // Zero means no scalar limit for 11ax; LimitTest uses GetAxRmsEvmLimit instead.
                retVal = 0;
            }
            // The result is one of the limit fields, 0 for no limit, or -999 when nothing matched.
            return retVal;
        }

        /// <summary>
        /// Compute Rms Evm Limit for 11ax data.
        /// Return : double[] : The array of Rms Evm Limit for each Ru, 
        ///                     if no valid data returns NULL.
        /// </summary>
        protected double[] GetAxRmsEvmLimit()
        {
            double[] RetVml;

            // A user-info list holding only the single value -999 counts as no data.
            if (((ListValue)m_ofdm11acUserInfoV.Value).Length == 1 &&
               m_ofdm11acUserInfoV.Value[0] == -999)
            {
                return null;
            }

            // Integer division sets the RU count from the 20-float records; any floats left over
            // are ignored. For example, 45 floats give 2 RUs.
            int Ru_Num = ((ListValue)m_ofdm11acUserInfoV.Value).Length / 20;
            RetVml = new double[Ru_Num];

            if ((StdModeEnum)m_Ofdm11acStdMode.Value != StdModeEnum.StdModeHE_TRIG_BASED)
            {
                // isDcm stays all false in any non-trigger mode other than SU, extended-range SU
                // and MU.
                bool[] isDcm = new bool[Ru_Num];

                if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_SU ||
                    (StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_EXT)
                {
                    // In SU and extended-range SU, one DCM bit taken from the SIG-A bits applies
                    // to every RU.
                    bool dcmbit = Utilities.GetHESuAndExtendedRangeSuDcm(m_ofdm11axSigABitV.Value);

                    for (int i = 0; i < Ru_Num; i++)
                    {
                        isDcm[i] = dcmbit;
                    }
                }
                else if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU)
                {
                    for (int i = 0; i < Ru_Num; i++)
                    {
                        // In MU, each RU's DCM setting comes from offset 4 of its own record, and
                        // only a value of 1 counts as on.
                        isDcm[i] = ((int)m_ofdm11acUserInfoV.Value[i * 20 + 4] == 1) ? true : false;
                    }
                }


                for (int i = 0; i < Ru_Num; i++)
                {
                    int mcs_value = (int)m_ofdm11acUserInfoV.Value[i * 20 + 3];
                    if (isDcm[i])                                                    // dcm on
                    {
                        if (mcs_value >= 0 && mcs_value <= 4 && mcs_value != 2)
                        {
                            // DCM limits have no entry for MCS 2, so MCS 3 and 4 move down one
                            // place. For example, MCS 4 reads index 3 and MCS 1 reads index 1.
                            // Other MCS values keep a limit of 0.0.
                            int index = (mcs_value > 2) ? (mcs_value - 1) : mcs_value;
                            RetVml[i] = m_LimitAxCommonDcmRmsEvmArray[index].Value;
                        }
                    }
                    else
                    {
                        // The MCS is range-checked against the table size, so an out-of-range MCS
                        // leaves that RU's limit at 0.0 instead of throwing.
                        if (mcs_value >= 0 && mcs_value < m_LimitAxCommonRmsEvmArray.Size)
                        {
                            RetVml[i] = m_LimitAxCommonRmsEvmArray[mcs_value].Value;
                        }
                    }
                }
            }
            else if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED)
            {
                // Trigger-based mode fills only the active RU's slot, using the configured MCS and
                // DCM rather than values from the records; every other RU stays 0.0.
                int ActiveRuIndex = m_activeRuIndex.Value;
                int trig_mcs = m_AxTriggerBasedMcs.Value;
                bool trig_dcm = m_AxTriggerBasedDcm.Value;

                //Get per user max power
                float User_Power = m_ofdm11acUserInfoV.Value[ActiveRuIndex * 20 + 9];

                // The active RU's power, at offset 9 of its record, chooses the table set. At or
                // below m_MaxPowerOfMcs7 the Mcs7 tables are used; above it the general
                // trigger-based tables are used.
                if (User_Power <= m_MaxPowerOfMcs7.Value)             ////////Low Power
                {
                    if (trig_dcm)
                    {
                        //Check limit line DCM ON (Index 0 : MCS 7)  //MCS9-11 is Reserved.
                        if (trig_mcs >= 0 && trig_mcs <= 4 && trig_mcs != 2)
                        {
                            // The same skip over MCS 2 applies here as in the non-trigger DCM
                            // case.
                            int index = (trig_mcs > 2) ? (trig_mcs - 1) : trig_mcs;
                            RetVml[ActiveRuIndex] = m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[index].Value;
                        }
                    }
                    else
                    {
                        //Check limit line DCM off (Index 0 : MCS 0)
                        if (trig_mcs >= 0 && trig_mcs < m_LimitAxTriggerBasedMcs7RmsEvmArray.Size)
                        {
                            RetVml[ActiveRuIndex] = m_LimitAxTriggerBasedMcs7RmsEvmArray[trig_mcs].Value;
                        }
                    }
                }
                else                                                  ////////High Power
                {
                    if (trig_dcm)
                    {
                        //Check limit line DCM ON (Index 0 : MCS 0)   //MCS9-11 is Reserved.
                        if (trig_mcs >= 0 && trig_mcs <= 4 && trig_mcs != 2)
                        {
                            int index = (trig_mcs > 2) ? (trig_mcs - 1) : trig_mcs;
                            RetVml[ActiveRuIndex] = m_LimitAxTriggerBasedDcmRmsEvmArray[index].Value;
                        }
                    }
                    else
                    {
                        //Check limit line DCM off (Index 0 : MCS 0)
                        if (trig_mcs >= 0 && trig_mcs < m_LimitAxTriggerBasedRmsEvmArray.Size)
                        {
                            RetVml[ActiveRuIndex] = m_LimitAxTriggerBasedRmsEvmArray[trig_mcs].Value;
                        }
                    }
                }
            }

            // The array has one entry per RU, and entries that got no limit are 0.0.
            return RetVml;
        }

        /// <summary>
        /// Compute DataRate
        /// OFDM11nLSigBitV: L-SIG field
        /// </summary>
        private double ComputeDataRate(ArraySegmentEx<float> OFDM11nLSigBitV)
        {
            // The L-SIG rate bits are assembled with element 0 as the most significant bit. For
            // example, bits 1, 1, 0, 1 give 8 + 4 + 0 + 1 = 13, which maps to 6.0.
            double TMPDataRate = 0.0;
            //---------------------------------------------------
            #region ---- compute 11 abg data rate ----------
            int mcsIndex = (int)((float)1 * OFDM11nLSigBitV[3] + (float)2 * OFDM11nLSigBitV[2] +
                           (float)4 * OFDM11nLSigBitV[1] + (float)8 * OFDM11nLSigBitV[0]);

            if (mcsIndex == 13)
            {
                TMPDataRate = 6.0;
            }
            else if (mcsIndex == 15)
            {
                TMPDataRate = 9.0;
            }
            else if (mcsIndex == 5)
            {
                TMPDataRate = 12.0;
            }
            else if (mcsIndex == 7)
            {
                TMPDataRate = 18.0;
            }
            else if (mcsIndex == 9)
            {
                TMPDataRate = 24.0;
            }
            else if (mcsIndex == 11)
            {
                TMPDataRate = 36.0;
            }
            else if (mcsIndex == 1)
            {
                TMPDataRate = 48.0;
            }
            else if (mcsIndex == 3)
            {
                TMPDataRate = 54.0;
            }
            else
            {
                // Any bit pattern not listed falls back to the lowest rate, 6.0.
                TMPDataRate = 6.0;
            }

            //Handle 80211p half clock
            if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211p10Mhz) ||
               ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211jDot10))
            {
                // The rate is only rescaled for these two standards when the 40 MHz sub-mode is
                // set. For example, 54 / 7.5 = 7.2.
                if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL)
                {
                    TMPDataRate /= 7.5;
                }
            }
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std80211ac160MhzN1MhzCci6NoFilt)
            {
                if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL)
                {
                    // The same kind of rescaling applies to this CCI standard: 54 / 5.625 = 9.6.
                    TMPDataRate /= 5.625;  // cci temp data rate hack
                }
            }

            #endregion
            //----------------------------------------------------
            return TMPDataRate;
        }
    }
}
