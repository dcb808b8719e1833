/*
 * Runs the pass/fail limit checks for one analysis result set. It reads limit settings and
 * measured results from DataDictionary and picks entry 0 or 1 of each per-side limit array
 * depending on isBase. It compares each result with its limit and writes Pass, Fail or NoTest into
 * a matching result parameter. It returns whether no enabled check failed. Per-burst RCE limits go
 * through the shared lookup tables m_RceLimit and m_RceLimitSingle, which LimitTest fills itself
 * before using them. GetMapParameterPrefix supplies the "Auto" or "Manual" prefix for burst map
 * keys, chosen by the map selection setting.
 */
#region using directives
using System;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Serialize;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.PlatformDatabase;

using Keysight.SA.Data;

using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Measurement;
using Keysight.Ccl.Api.UI;
using BriroDor.GpsaEngine;

#endregion

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public partial class WimaxOfdmaModAnalysisMeasurement
    {
        /// <summary>
        /// Checks run in this order, and none returns early: per-burst RMS RCE, composite RMS RCE,
        /// peak RCE, pilot RCE, frequency error, IQ offset, time offset, the four flatness masks,
        /// then preamble errors. Each check overwrites its own result parameter on every call. The
        /// shared arrays m_RceLimit, m_RceLimitSingle and m_BurstCheck are reset and refilled here,
        /// so they need at least 100 elements.
        /// </summary>
        private bool LimitTest(bool isBase)
        {
            // Starts true, and each failing check clears it. Nothing sets it back to true, so a
            // single Fail anywhere makes the method return false, while NoTest never does.
            bool allPass = true;

            // ************** Find Preamble Present ***************
            IBooleanParameter preamblePresent = (IBooleanParameter)DataDictionary["ResTimeOffsetValid"];
            AssertUtil.DebugAssert("LimitTest", preamblePresent != null);

            // Decides whether ResTimeOffsetValid is set. The result later gates the time offset
            // check.
            IEnumParameter wimaxTrigger = (IEnumParameter)DataDictionary["TriggerSource"];
            AssertUtil.DebugAssert("LimitTest", wimaxTrigger != null);

            // The flag is true only for the Mfast, GemsMeas and Video trigger sources. Every other
            // source clears it, which turns the time offset verdict into NoTest further down.
            if (wimaxTrigger.Value.Equals(BriroDor.Types.TriggerSource.Mfast))
	        {
		        preamblePresent.Value = true;
	        }
	        else if (wimaxTrigger.Value.Equals(BriroDor.Types.TriggerSource.GemsMeas))
	        {
		        preamblePresent.Value = true;
	        }
	        else if (wimaxTrigger.Value.Equals(BriroDor.Types.TriggerSource.Video))
	        {
		        preamblePresent.Value = true;
	        }
	        else
	        {
		        preamblePresent.Value = false;
	        }

            // ============= Get Rce Limits ==============
            // ***** Find BS or MS *****
            int bsms = 1;

            // Index 0 selects the isBase entry and 1 the other entry. Every per-side limit array
            // and state array below is read with this index, so each must hold at least two
            // entries.
            if (isBase)
            {
                bsms = 0;
            }

            // Seven per-rate RMS RCE limit arrays. Each one yields a single value for the selected
            // side through bsms.
            IRelativeAmplitudeParameterArray rmsRceQpsk1by2LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRceQpsk1by2Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRceQpsk1by2LimitArray != null);

            IRelativeAmplitudeParameterArray rmsRceQpsk3by4LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRceQpsk3by4Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRceQpsk3by4LimitArray != null);

            IRelativeAmplitudeParameterArray rmsRce16Qam1by2LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRce16Qam1by2Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRce16Qam1by2LimitArray != null);

            IRelativeAmplitudeParameterArray rmsRce16Qam3by4LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRce16Qam3by4Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRce16Qam3by4LimitArray != null);

            IRelativeAmplitudeParameterArray rmsRce64Qam1by2LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRce64Qam1by2Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRce64Qam1by2LimitArray != null);

            IRelativeAmplitudeParameterArray rmsRce64Qam2by3LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRce64Qam2by3Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRce64Qam2by3LimitArray != null);

            IRelativeAmplitudeParameterArray rmsRce64Qam3by4LimitArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupRmsRce64Qam3by4Limit"];
            AssertUtil.DebugAssert("LimitTest", rmsRce64Qam3by4LimitArray != null);

            IRelativeAmplitudeParameter rmsRceQpsk1By2Limit = (IRelativeAmplitudeParameter)rmsRceQpsk1by2LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRceQpsk1By2Limit != null);

            IRelativeAmplitudeParameter rmsRceQpsk3By4Limit = (IRelativeAmplitudeParameter)rmsRceQpsk3by4LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRceQpsk3By4Limit != null);

            IRelativeAmplitudeParameter rmsRce16Qam1By2Limit = (IRelativeAmplitudeParameter)rmsRce16Qam1by2LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRce16Qam1By2Limit != null);

            IRelativeAmplitudeParameter rmsRce16Qam3By4Limit = (IRelativeAmplitudeParameter)rmsRce16Qam3by4LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRce16Qam3By4Limit != null);

            IRelativeAmplitudeParameter rmsRce64Qam1By2Limit = (IRelativeAmplitudeParameter)rmsRce64Qam1by2LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRce64Qam1By2Limit != null);

            IRelativeAmplitudeParameter rmsRce64Qam2By3Limit = (IRelativeAmplitudeParameter)rmsRce64Qam2by3LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRce64Qam2By3Limit != null);

            IRelativeAmplitudeParameter rmsRce64Qam3By4Limit = (IRelativeAmplitudeParameter)rmsRce64Qam3by4LimitArray.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", rmsRce64Qam3By4Limit != null);

            IBooleanParameterArray rmsLimitState = (IBooleanParameterArray)DataDictionary["SetupRmsRceLimitState"];
            AssertUtil.DebugAssert("LimitTest", rmsLimitState != null);

            // This per-side state gates both the per-burst verdicts and the composite RMS RCE
            // verdict further down.
            IBooleanParameter isRmsLimit = (IBooleanParameter)rmsLimitState.Value[bsms];
            AssertUtil.DebugAssert("LimitTest", isRmsLimit != null);

            // rceMaximum ends up as the smaller (tighter) of the two Qpsk limits. For example, -15
            // and -18 give -18. It is stored in slot 9 of m_RceLimit.
            double rceMaximum = rmsRceQpsk1By2Limit.Value;

            if (rceMaximum > rmsRceQpsk3By4Limit.Value)
            {
                rceMaximum = rmsRceQpsk3By4Limit.Value;
            }

            // The smaller of the two 16Qam limits, stored in slot 19.
            double rce1617Limit = rmsRce16Qam1By2Limit.Value;

            if (rce1617Limit > rmsRce16Qam3By4Limit.Value)
            {
                rce1617Limit = rmsRce16Qam3By4Limit.Value;
            }

            // The smallest of the three 64Qam limits, found by two successive comparisons and
            // stored in slot 29. For example, -22, -25 and -27 give -27.
            double rce64Limit = rmsRce64Qam1By2Limit.Value;

            if (rce64Limit > rmsRce64Qam2By3Limit.Value)
            {
                rce64Limit = rmsRce64Qam2By3Limit.Value;
            }

            if (rce64Limit > rmsRce64Qam3By4Limit.Value)
            {
                rce64Limit = rmsRce64Qam3By4Limit.Value;
            }

            // Clears all 100 slots before they are refilled. Any slot not assigned below keeps
            // -999 as its limit, and m_BurstCheck starts with no slot marked.
            for (int ii = 0; ii < 100; ii++)
            {
                m_RceLimit[ii] = -999.0;
                m_RceLimitSingle[ii] = -999.0;
                m_BurstCheck[ii] = 0;
            }

            // m_RceLimit is indexed by the integer value of each entry in the ModTypeWithRate map
            // list. The layout is groups of ten: slots 0–1, 10–11 and 20–22 hold the individual
            // rate limits, and slots 9, 19 and 29 hold the minimum of each group computed above.
            m_RceLimit[0] = rmsRceQpsk1By2Limit.Value;
            m_RceLimit[1] = rmsRceQpsk3By4Limit.Value;
            m_RceLimit[9] = rceMaximum;
            m_RceLimit[10] = rmsRce16Qam1By2Limit.Value;
            m_RceLimit[11] = rmsRce16Qam3By4Limit.Value;
            m_RceLimit[19] = rce1617Limit;
            m_RceLimit[20] = rmsRce64Qam1By2Limit.Value;
            m_RceLimit[21] = rmsRce64Qam2By3Limit.Value;
            m_RceLimit[22] = rmsRce64Qam3By4Limit.Value;
            m_RceLimit[29] = rce64Limit;

            // m_RceLimitSingle is a compact 0–6 table, indexed by the integer value of the
            // single-burst or uniform-zone modulation enum.
            m_RceLimitSingle[0] = rmsRceQpsk1By2Limit.Value;
            m_RceLimitSingle[1] = rmsRceQpsk3By4Limit.Value;
            m_RceLimitSingle[2] = rmsRce16Qam1By2Limit.Value;
            m_RceLimitSingle[3] = rmsRce16Qam3By4Limit.Value;
            m_RceLimitSingle[4] = rmsRce64Qam1By2Limit.Value;
            m_RceLimitSingle[5] = rmsRce64Qam2By3Limit.Value;
            m_RceLimitSingle[6] = rmsRce64Qam3By4Limit.Value;

            // ************ Individual Burst *************
            IListParameter ResBebopBurstV = (IListParameter)DataDictionary["ResBebopEvmBurstV"];

            string mapPrefix;
            IListParameter DemodOfdmaMap_BurstMCSText;
            IListParameter burstCount;
            IListParameter burstActive;
            IEnumParameter singleMod;
            IEnumParameter uniformMod;

            // Must be called before building the map key names below, because each map key is the
            // prefix followed by a fixed name.
            mapPrefix = GetMapParameterPrefix();

            // isBase picks the DL map lists and the Bs modulation settings. Otherwise the UL map
            // lists and the Ms settings are used.
            if (isBase)
            {
                DemodOfdmaMap_BurstMCSText = DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_ModTypeWithRate");
                burstCount = DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_BurstCount");
                burstActive = DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_BurstActive");
                singleMod = DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeBs");
                uniformMod = DataDictionary.SafeGet<IEnumParameter>("SetupUniformZoneModTypeBs");
            }
            else
            {
                DemodOfdmaMap_BurstMCSText = DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_UL_ModTypeWithRate");
                burstCount = DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_UL_BurstCount");
                burstActive = DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_UL_BurstActive");
                singleMod = DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeMs");
                uniformMod = DataDictionary.SafeGet<IEnumParameter>("SetupUniformZoneModTypeMs");
            }

            IEnumParameter burstMethod = (IEnumParameter)DataDictionary["SetupBurstAnalysisMethod"];

            // ***** Create individual burst rce results list *****
            int burstCountNum = 1;
            // Offset of the selected zone's first burst within the flat per-burst map lists. It
            // stays 0 outside BurstMap mode.
            int burstIdx = 0;

            // Only BurstMap mode reads the per-zone burst counts. SetupZoneNumber is 1-based.
            // Example: counts [3, 2, 4] with zoneNum 2 give burstCountNum 2 and burstIdx 3. If the
            // count list is shorter than zoneNum, the defaults of 1 and 0 remain.
            if (burstMethod.Value.Equals(BurstAnalysisMethod.BurstMap))
            {
                int zoneNum = DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber").Value;

                if (burstCount.Value.Length >= zoneNum)
                {
                    burstCountNum = (int)burstCount.Value[zoneNum - 1];

                    for (int ii = 0; ii < zoneNum - 1; ii++)
                    {
                        burstIdx += (int)burstCount.Value[ii];
                    }
                }
            }

            // One verdict per burst of the selected zone, or a single verdict outside BurstMap
            // mode.
            LimitTestResult[] ArrayResult = new LimitTestResult[burstCountNum];

            double rceCurrent = 0.0;
            // rceLimit is not reset inside the loop. In BurstMap mode, when the map list is too
            // short, a burst keeps the previous burst's limit, or -999 for the first burst.
            double rceLimit = -999.0;

            for (int ii = 0; ii < burstCountNum; ii++)
            {
                // A burst is tested only when the per-side RMS RCE state is on and the measured
                // list holds exactly burstCountNum values. Otherwise every burst gets NoTest and
                // allPass is not touched.
                if (isRmsLimit.Value && ResBebopBurstV.Value.Length == burstCountNum)
                {
                    // Converts a percentage to dB with 20·log10(v/100). For example, 10 gives
                    // 20·log10(0.1) = -20, and 1 gives -40.
                    rceCurrent = 20.0 * Math.Log10(Convert.ToDouble(ResBebopBurstV.Value[ii]) / 100.0);

                    if (burstMethod.Value.Equals(BurstAnalysisMethod.BurstMap))
                    {
                        if (DemodOfdmaMap_BurstMCSText.Value.Length >= burstCountNum + burstIdx)
                        {
                            // The burst's map entry, offset by burstIdx into the flat list, is
                            // cast to an int and used as the slot in m_RceLimit.
                            rceLimit = m_RceLimit[(int)(DemodOfdmaMap_BurstMCSText.Value[ii + burstIdx])];
                        }
                    }
                    else if (burstMethod.Value.Equals(BurstAnalysisMethod.SingleBurst))
                    {
                        rceLimit = m_RceLimitSingle[(int)singleMod.Value];
                    }
                    else
                    {
                        rceLimit = m_RceLimitSingle[(int)uniformMod.Value];
                    }

                    // Pass needs the limit to be strictly above the measurement, so an equal value
                    // fails. For example, limit -20 with measured -25 passes, and limit -20 with
                    // measured -20 fails.
                    if (rceLimit > rceCurrent)
                    {
                        ArrayResult[ii] = LimitTestResult.Pass;
                    }
                    else
                    {
                        ArrayResult[ii] = LimitTestResult.Fail;

                        allPass = false;
                    }
                }
                else
                {
                    ArrayResult[ii] = LimitTestResult.NoTest;
                }
            }

            IListParameter ArrayResultPar = (IListParameter)DataDictionary["LimitTestDataBurstList"];
            // Publishes the per-burst verdicts as a list, replacing whatever list was stored
            // before.
            ArrayResultPar.Value = new ListValue(ArrayResult);

            // ============= Check if the RMS RCE average pass the limits ================
            IEnumParameter resultRmsRce = DataDictionary.SafeGet<IEnumParameter>("LimitTestRmsRce");
            // The composite state array and the composite limit array are both indexed by bsms,
            // like the per-rate arrays above.
            IBooleanParameterArray limitRmsStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("SetupRmsRceCompositeLimitState");
            IRelativeAmplitudeParameterArray limitRmsArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("SetupRmsRceCompositeLimit");

            IBooleanParameter isLimitRmsRce = (IBooleanParameter)limitRmsStateArray.Value[bsms];
            IRelativeAmplitudeParameter limitRmsRce = (IRelativeAmplitudeParameter)limitRmsArray.Value[bsms];

            IDoubleParameter rmsRceAvg = DataDictionary.SafeGet<IDoubleParameter>("ResRmsRceAvg");

            // Starts at 999 so that, in BurstMap mode, the first marked slot lowers it. If no
            // burst is active, it stays 999 until the state check below.
            double currentRmsRceAvg = 999.0;

            if (burstMethod.Value.Equals(BurstAnalysisMethod.BurstMap))
            {
                // Marks the m_RceLimit slot of each active burst in the selected zone, then takes
                // the smallest limit among the marked slots. Example: active bursts with codes 1
                // and 10 and limits -18 and -25 give -25. If either list is too short, nothing is
                // marked.
                if (burstActive.Value.Length >= burstCountNum + burstIdx && DemodOfdmaMap_BurstMCSText.Value.Length >= burstCountNum + burstIdx)
                {
                    for (int ii = 0; ii < burstCountNum; ii++)
                    {
                        if ((bool)burstActive.Value[ii + burstIdx])
                        {
                            m_BurstCheck[(Int32)DemodOfdmaMap_BurstMCSText.Value[ii + burstIdx]] = 1;
                        }
                    }
                }

                for (int ii = 0; ii < 100; ii++)
                {
                    if (m_BurstCheck[ii] == 1 && currentRmsRceAvg > m_RceLimit[ii])
                    {
                        currentRmsRceAvg = m_RceLimit[ii];
                    }
                }
            }
            else if (burstMethod.Value.Equals(BurstAnalysisMethod.SingleBurst))
            {
                // Outside BurstMap mode, the composite limit is the same single-table entry that
                // the per-burst check used.
                currentRmsRceAvg = m_RceLimitSingle[(int)singleMod.Value];
            }
            else
            {
                currentRmsRceAvg = m_RceLimitSingle[(int)uniformMod.Value];
            }

            // When the composite state is on, the value derived from modulation is kept. A
            // positive value, such as the untouched 999 when no burst was marked, becomes -999.
            // When the state is off, the configured composite limit is used instead.
            if (isLimitRmsRce.Value)
            {
                if (currentRmsRceAvg > 0)
                {
                    currentRmsRceAvg = -999.0;
                }
            }
            else
            {
                currentRmsRceAvg = limitRmsRce.Value;
            }

            // This verdict is gated by isRmsLimit, the per-burst state, while isLimitRmsRce only
            // chooses which limit applies. Pass needs the limit to be strictly above ResRmsRceAvg.
            if (isRmsLimit.Value)
            {
                if (currentRmsRceAvg > rmsRceAvg.Value)
                {
                    resultRmsRce.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultRmsRce.Value = LimitTestResult.Fail;

                    allPass = false;
                }
            }
            else
            {
                resultRmsRce.Value = LimitTestResult.NoTest;
            }

            // ============= Check if the Peak RCE pass the limits ================
            IEnumParameter resultPeakRceLimit = DataDictionary.SafeGet<IEnumParameter>("LimitTestPeakRce");
            IRelativeAmplitudeParameterArray limitPeakRceArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("SetupPeakRceLimit");
            IBooleanParameterArray limitPeakStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("SetupPeakRceLimitState");

            IRelativeAmplitudeParameter limitPeakRce = (IRelativeAmplitudeParameter)limitPeakRceArray.Value[bsms];
            IBooleanParameter isLimitPeakRce = (IBooleanParameter)limitPeakStateArray.Value[bsms];

            IDoubleParameter resultPeakRce = DataDictionary.SafeGet<IDoubleParameter>("ResPkRceMax");

            // Pass needs the configured peak limit to be strictly above ResPkRceMax. An equal
            // value fails and clears allPass.
            if (isLimitPeakRce.Value)
            {
                if (limitPeakRce.Value > resultPeakRce.Value)
                {
                    resultPeakRceLimit.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultPeakRceLimit.Value = LimitTestResult.Fail;

                    allPass = false;
                }
            }
            else
            {
                resultPeakRceLimit.Value = LimitTestResult.NoTest;
            }

            // ============= Check if the Pilot RCE average pass the limits ================
            IEnumParameter resultPilotRceLimit = DataDictionary.SafeGet<IEnumParameter>("LimitTestPilotRce");
            IRelativeAmplitudeParameterArray limitPilot = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("SetupPilotRceLimit");
            IBooleanParameterArray limitPilotRceStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("SetupPilotRceLimitState");
 
            IRelativeAmplitudeParameter limitPilotRce = (IRelativeAmplitudeParameter)limitPilot.Value[bsms];
            IBooleanParameter isLimitPilotRce = (IBooleanParameter)limitPilotRceStateArray.Value[bsms];

            IDoubleParameter resultPilotRce = DataDictionary.SafeGet<IDoubleParameter>("ResRmsPilotRceAvg");

            // Same strict comparison as the peak check, applied to ResRmsPilotRceAvg.
            if (isLimitPilotRce.Value)
            {
                if (limitPilotRce.Value > resultPilotRce.Value)
                {
                    resultPilotRceLimit.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultPilotRceLimit.Value = LimitTestResult.Fail;

                    allPass = false;
                }
            }
            else
            {
                resultPilotRceLimit.Value = LimitTestResult.NoTest;
            }
  
            // ============= Check if the Frequency Error pass the limits ================
            IEnumParameter resultFreqErrorLimit = (IEnumParameter)DataDictionary["LimitTestFreqErr"];
            IDoubleParameterArray limitFreqErrArray = (IDoubleParameterArray)DataDictionary["SetupFreqErrLimit"];
            IBooleanParameterArray limitFreqErrStateArray = (IBooleanParameterArray)DataDictionary["SetupFreqErrLimitState"];

            IDoubleParameter limitFreqErr = (IDoubleParameter)limitFreqErrArray.Value[bsms];
            IBooleanParameter isLimitFreqErr = (IBooleanParameter)limitFreqErrStateArray.Value[bsms];

            IFrequencyParameter resultFreqErr = (IFrequencyParameter)DataDictionary["ResFreqErrorMax"];
            // Scales the RF value of m_CenterFreq by the per-side limit divided by 1e6. For
            // example, 2.5e9 with a limit of 2 gives 5000. This scaled value is the allowed
            // frequency error.
            double resultFreqErrInHz = FreqAdjUtilities.GetRFValue(m_CenterFreq) * (double)limitFreqErr.Value / 1e6;

            if (isLimitFreqErr.Value)
            {
                // The measured error is compared by its absolute value, so +4000 and -4000 both
                // pass against 5000. An error equal to the limit fails.
                if (resultFreqErrInHz > Math.Abs(resultFreqErr.Value))
                {
                    resultFreqErrorLimit.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultFreqErrorLimit.Value = LimitTestResult.Fail;

                    allPass = false;
                }
            }
            else
            {
                resultFreqErrorLimit.Value = LimitTestResult.NoTest;
            }


            // ============= Check if the IQ Offset pass the limits ================
            IEnumParameter resultIqOffsetLimit = (IEnumParameter)DataDictionary["LimitTestIqOffset"];
            IRelativeAmplitudeParameterArray limitIqOffsetArray = (IRelativeAmplitudeParameterArray)DataDictionary["SetupIqOffsetLimit"];
            IBooleanParameterArray limitIqOffsetStateArray = (IBooleanParameterArray)DataDictionary["SetupIqOffsetLimitState"];
    

            IRelativeAmplitudeParameter limitIqOffset = (IRelativeAmplitudeParameter)limitIqOffsetArray.Value[bsms];
            IBooleanParameter isLimitIqOffset = (IBooleanParameter)limitIqOffsetStateArray.Value[bsms];

            IDoubleParameter resultIqOffset = (IDoubleParameter)DataDictionary["ResIqOffsetAvg"];

            if (isLimitIqOffset.Value)
            {
                // Pass needs the limit to be strictly above ResIqOffsetAvg. The measured value is
                // compared signed, with no absolute value taken.
                if (limitIqOffset.Value > resultIqOffset.Value)
                {
                    resultIqOffsetLimit.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultIqOffsetLimit.Value = LimitTestResult.Fail;

                    allPass = false;
                }
            }
            else
            {
                resultIqOffsetLimit.Value = LimitTestResult.NoTest;
            }

            // ============= Check if the Time Offset is in the desired range ============
            IEnumParameter resultTimeOffsetLimit = (IEnumParameter)DataDictionary["LimitTestTimeOffset"];
            ITimeParameter resultTimeOffset = (ITimeParameter)DataDictionary["ResTimeOffsetMax"];

            ITimeParameterArray limitTimeOffsetArray = (ITimeParameterArray)DataDictionary["SetupTimeOffsetLimit"];
            IBooleanParameterArray limitTimeOffsetStateArray = (IBooleanParameterArray)DataDictionary["SetupTimeOffsetLimitState"];

            ITimeParameter limitTimeOffset = (ITimeParameter)limitTimeOffsetArray.Value[bsms];
            IBooleanParameter isLimitTimeOffset = (IBooleanParameter)limitTimeOffsetStateArray.Value[bsms];

            // Tested only when the per-side state is on and the trigger-based flag set at the
            // start is true. Either one being false gives NoTest.
            if (isLimitTimeOffset.Value && preamblePresent.Value)
            {
                // Compares the absolute measured offset, so early and late offsets of the same
                // size get the same verdict.
                if ((double)limitTimeOffset.Value > Math.Abs(resultTimeOffset.Value))
                {
                    resultTimeOffsetLimit.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultTimeOffsetLimit.Value = LimitTestResult.Fail;

                    allPass = false;
                }
            }
            else
            {
                resultTimeOffsetLimit.Value = LimitTestResult.NoTest;
            }

            // ============= Check if the Flatness Limit pass the limits ================
            IDoubleParameter resultFlatAbsMax = (IDoubleParameter)DataDictionary["ResMaxAbsFlatness_dBLimit"];
            IDoubleParameter resultFlatAbsMin = (IDoubleParameter)DataDictionary["ResMinAbsFlatness_dBLimit"];
            IDoubleParameter resultFlatDiffMax = (IDoubleParameter)DataDictionary["ResMaxDiffFlatness_dBLimit"];
            IDoubleParameter resultFlatDiffMin = (IDoubleParameter)DataDictionary["ResMinDiffFlatness_dBLimit"];

            IEnumParameter resultFlatAbsMaxLimit = (IEnumParameter)DataDictionary["LimitTestSpecFlatAbsMax"];
            IEnumParameter resultFlatAbsMinLimit = (IEnumParameter)DataDictionary["LimitTestSpecFlatAbsMin"];
            IEnumParameter resultFlatDiffMaxLimit = (IEnumParameter)DataDictionary["LimitTestSpecFlatDiffMax"];
            IEnumParameter resultFlatDiffMinLimit = (IEnumParameter)DataDictionary["LimitTestSpecFlatDiffMin"];

            // An upper mask held as the single value 999 means no upper absolute mask, which gives
            // NoTest. Otherwise ResMaxAbsFlatness_dBLimit must be strictly negative to pass, and
            // zero fails.
            if (m_AbsSpecUpperMaskDoubleArray.Length == 1 && m_AbsSpecUpperMaskDoubleArray[0] == 999)
            {
                resultFlatAbsMaxLimit.Value = LimitTestResult.NoTest;
            }
            else if (resultFlatAbsMax.Value < 0)
            {
                resultFlatAbsMaxLimit.Value = LimitTestResult.Pass;
            }
            else
            {
                resultFlatAbsMaxLimit.Value = LimitTestResult.Fail;

                allPass = false;
            }

            // A lower mask held as the single value -999 means no lower absolute mask. Otherwise
            // the result must be strictly positive to pass.
            if (m_AbsSpecLowerMaskDoubleArray.Length == 1 && m_AbsSpecLowerMaskDoubleArray[0] == -999)
            {
                resultFlatAbsMinLimit.Value = LimitTestResult.NoTest;
            }
            else if (resultFlatAbsMin.Value > 0)
            {
                resultFlatAbsMinLimit.Value = LimitTestResult.Pass;
            }
            else
            {
                resultFlatAbsMinLimit.Value = LimitTestResult.Fail;

                allPass = false;
            }

            // Same rule as the upper absolute mask, applied to the differential upper mask and its
            // result.
            if (m_DiffSpecUpperMaskDoubleArray.Length == 1 && m_DiffSpecUpperMaskDoubleArray[0] == 999)
            {
                resultFlatDiffMaxLimit.Value = LimitTestResult.NoTest;
            }
            else if (resultFlatDiffMax.Value < 0)
            {
                resultFlatDiffMaxLimit.Value = LimitTestResult.Pass;
            }
            else
            {
                resultFlatDiffMaxLimit.Value = LimitTestResult.Fail;

                allPass = false;
            }

            // Same rule as the lower absolute mask, applied to the differential lower mask and its
            // result.
            if (m_DiffSpecLowerMaskDoubleArray.Length == 1 && m_DiffSpecLowerMaskDoubleArray[0] == -999)
            {
                resultFlatDiffMinLimit.Value = LimitTestResult.NoTest;
            }
            else if (resultFlatDiffMin.Value > 0)
            {
                resultFlatDiffMinLimit.Value = LimitTestResult.Pass;
            }
            else
            {
                resultFlatDiffMinLimit.Value = LimitTestResult.Fail;

                allPass = false;
            }

            // ============= Check if the Preamble error is 0 ================
            IEnumParameter resultPre = DataDictionary.SafeGet<IEnumParameter>("LimitTestPreambleErrors");
            IIntParameter preErr = DataDictionary.SafeGet<IIntParameter>("ResPmblNumOfErrorsMax");

            // Preamble errors are judged only when isBase is true. A maximum error count of zero
            // or less passes, and &= clears allPass on failure.
            if (isBase)
            {           
                bool preErrPass = (preErr.Value <= 0);

                if (preErrPass)
                {
                    resultPre.Value = LimitTestResult.Pass;
                }
                else
                {
                    resultPre.Value = LimitTestResult.Fail;
                }

                allPass &= preErrPass;
            }
            else
            {
                // When isBase is false this check is always NoTest and leaves allPass unchanged.
                resultPre.Value = LimitTestResult.NoTest;
            }

            return allPass;
        }

        /// <summary>
        /// Returns "Auto" when SetupBurstMapSelect is AutoDetectedMap and "Manual" for every other
        /// value. LimitTest prepends the result to the DemodOfdmaMap key names, so those keys must
        /// exist under both prefixes.
        /// </summary>
        private string GetMapParameterPrefix()
        {
            string prefix = string.Empty;

            IEnumParameter mapSelectionParameter = DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");

            if(mapSelectionParameter.Value.Equals(BurstMapSelection.AutoDetectedMap))
            {
                prefix = "Auto";
            }
            else
            {
                prefix = "Manual";
            }

            return prefix;
        }
    } // End of Partial public class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger, IDataContainer, IDataSerializerContainer
} // end of namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
