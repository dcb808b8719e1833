/*
 * Finishes each zero-span carrier power acquisition and prepares the main output RF spectrum
 * measurement from it. The completion handler checks the signal shape, reads peak or mean power,
 * moves an RF burst trigger level, and averages over several acquisitions, either in linear power
 * or in dB. The result goes into the transient reference array or the carrier power array, and
 * ZeroSpanMultiCarrierPowerMeasCompleted then moves the 1-based carrier index forward. In swept
 * switching-transient mode, m_isRefPowerMeasuredForSweptSwitching splits the work into a reference
 * pass and then a carrier pass. After that, the MAC parameters, including the intermodulation
 * frequency lists, are rebuilt under DataObject.SyncRoot, and the handler either executes the
 * measurement directly or starts the next acquisition.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System.Collections;
using ModAverage = BriroDor.MAC.Orfs.ModAverage;
using MeasMethod = BriroDor.MAC.Orfs.MeasMethod;
using MeasType = BriroDor.MAC.Orfs.MeasType;
using NonContiguousRegion = BriroDor.MAC.Orfs.NonContiguousRegion;
using TransRefPowerType = BriroDor.MAC.Orfs.TransRefPowerType;

namespace BriroDor.Measurements.Orfs {
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    public partial class OrfsMeasurement
    {
        /// <summary>
        /// Runs once per finished zero-span acquisition. The accumulator, average counter, carrier
        /// index and completion flag all carry over from one call to the next.
        /// </summary>
        private void OnZeroSpanCarrierPowerMeasCompleted(
            object sender,
            EventArgs e)
        {
            bool isMultipleCarriers = GsmDefs.IsMultiCarrier((GsmBtsClass)(int)m_btsClass.Value, (int)m_numOfCarriers.Value);

            // The sub-thread flag is set only for ZeroSpan senders, and the finally block clears
            // it under the same test, so the two stay paired even on an early return.
            if (sender is BriroDor.MAC.ZeroSpan)
            {
                SetSubThreadRunningFlag();
            }
            
            try
            {
                // An abort ends the call here without storing a result or touching the averaging
                // state.
                if (m_aborted)
                {
                    return;
                }

                if (isMultipleCarriers)
                {
                    // The index is 1-based, hence the -1. The signal shape is re-evaluated only
                    // for carriers whose power is not marked as present.
                    if ((YesNoType)((IDataObject)m_carrierPwrPresentArray[m_zeroSpanMultiCarrierIndex - 1]).Value == YesNoType.No)
                    {
                        m_inputIsGmsk[m_zeroSpanMultiCarrierIndex - 1] = EvaluateSignal();
                    }
                }
                else
                {
                    m_inputIsGmsk[0] = EvaluateSignal();
                }

                // -999 is only a placeholder and is overwritten by one of the two branches below.
                double power = -999.0;
                // This offset is subtracted before converting to linear power and added back after
                // converting to dB, so RMS averaging works on input-referred values.
                float pwrRefOffsetDb = (float)BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInput();
                
                // During the swept switching reference pass with PowerVsTime reference, the peak
                // power is used; every other case uses the engine's mean power.
                if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching && (TransRefPowerType) m_transRefPowerType.Value == TransRefPowerType.PowerVsTime)
                {
                    m_zeroSpanEngine.CalcPeakPower();
                    power = m_zeroSpanEngine.PeakPower;
                }
                else
                {
                    m_zeroSpanEngine.CalcPower();
                    power = m_zeroSpanEngine.Power;
                }


                if (TriggerUtils.IsRfBurstRel(m_data))
                {
                    double riseEdgeLevelRel = ((IRelativeAmplitudeParameter)m_data.SafeGet("RFBurst Trigger Level Rel")).Value;
                    // The relative trigger level is measured from the carrier power just read. For
                    // example, power -10 dBm with a relative level of -20 dB gives an absolute
                    // level of -30 dBm.
                    double riseEdgeLevelAbs = power + riseEdgeLevelRel;
                    double riseEdgeLevelDiff = riseEdgeLevelAbs - m_previousTriggerLevel;
                    // A change under 0.5 dB leaves the trigger alone. From a previous level of
                    // -29.7 the difference is -0.3, so no update is made.
                    if (Math.Abs(riseEdgeLevelDiff) >= 0.5)
                    {
                        m_previousTriggerLevel = riseEdgeLevelAbs;
                        Hashtable platformDatabase = base.DataDictionary.SafeGet("PlatformDatabase") as Hashtable;
                        // If the platform supports a relative RF burst level, the relative value
                        // is sent; otherwise the computed absolute level is sent.
                        if (platformDatabase != null && (bool)platformDatabase["RFBurst Trigger Rel Available"])
                        {
                            m_macMeas.TriggerLevel = riseEdgeLevelRel;
                        }
                        else
                        {
                            m_macMeas.TriggerLevel = riseEdgeLevelAbs;
                        }
                    }
                }

                // A blank measurement is thrown away once: its result is not stored and the flag
                // is cleared instead.
                if (!m_zeroSpanCarrierPowerBlankMeas)
                {
                    if ((bool)m_orfsAverageState.Value)
                    {
                        if (m_zeroSpanCarrierPowerMeasAverageNumber > 1)
                        {
                            if ((ModAverage)m_modAverageMethod.Value == ModAverage.RMS)
                            {
                                if (m_zeroSpanCarrierPowerMeasAverageCounter == 1)
                                {
                                    // The first sample resets the accumulator in linear units. For
                                    // example, -10 dBm with a 3 dB offset gives 10^(-1.3), about
                                    // 0.050.
                                    m_zeroSpanAverageCarrierPower = (Math.Pow(10.0, (power - pwrRefOffsetDb) / 10.0));
                                }
                                else
                                {
                                    // In the peak reference pass, the accumulator keeps the
                                    // largest sample instead of a sum, so it is not divided later.
                                    if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching && (TransRefPowerType) m_transRefPowerType.Value == TransRefPowerType.PowerVsTime)
                                    {
                                        double peakPower = Math.Pow(10.0, (power - pwrRefOffsetDb) / 10.0);
                                        if (m_zeroSpanAverageCarrierPower < peakPower)
                                        {
                                            m_zeroSpanAverageCarrierPower = peakPower;
                                        }
                                    }
                                    else
                                    {
                                        m_zeroSpanAverageCarrierPower += (Math.Pow(10.0, (power - pwrRefOffsetDb) / 10.0));
                                    }
                                }
                            } 
                            else
                            {
                                // In non-RMS mode the samples are summed in dB, so the final
                                // result is an arithmetic mean of dB values.
                                if (m_zeroSpanCarrierPowerMeasAverageCounter == 1)
                                {
                                    m_zeroSpanAverageCarrierPower = power;
                                }
                                else
                                {
                                    if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching && (TransRefPowerType) m_transRefPowerType.Value == TransRefPowerType.PowerVsTime)
                                    {
                                        if (m_zeroSpanAverageCarrierPower < power)
                                        {
                                            m_zeroSpanAverageCarrierPower = power;
                                        }
                                    }
                                    else
                                    {
                                        m_zeroSpanAverageCarrierPower += power;
                                    }
                                }
                            }

                            // The final sample of the average is reached once the counter, which
                            // starts at 1, reaches the averaging number.
                            if (m_zeroSpanCarrierPowerMeasAverageCounter >= m_zeroSpanCarrierPowerMeasAverageNumber)
                            {
                                if ((GsmBtsClass)m_btsClass.Value ==
                                    GsmBtsClass.MultiCarrier)
                                {
                                    // Lock down access to critical part of code
                                    // since multiple threads would otherwise
                                    // access it at the same time
                                    lock (m_lockObj)
                                    {
                                        // The progress counter is shared across threads for
                                        // multi-carrier, so it is incremented and turned into a
                                        // percentage of TotalProgressCount inside the lock.
                                        m_progressCounterForZeroSpanCarrierPowerMeas++;

                                        m_orfsAveragePercentage.Value =
                                            100.0*m_progressCounterForZeroSpanCarrierPowerMeas/
                                            m_macMeas.TotalProgressCount;
                                        m_partialUpdate.Value = true;
                                    }
                                }

                                // This is the exact opposite of the peak reference condition: only
                                // summed values are divided, and a kept maximum stays as it is.
                                if (!IsSweptAndSwitching() || m_isRefPowerMeasuredForSweptSwitching || (TransRefPowerType) m_transRefPowerType.Value != TransRefPowerType.PowerVsTime)
                                {
                                    m_zeroSpanAverageCarrierPower /= (double)m_zeroSpanCarrierPowerMeasAverageNumber;
                                }

                                double carrPower = -999.0;
                                if ((ModAverage)m_modAverageMethod.Value == ModAverage.RMS)
                                {
                                    // This converts the mean back to dBm. For example, samples of
                                    // 0 and 10 dBm with no offset give linear values 1 and 10, a
                                    // mean of 5.5 and about 7.4 dBm; the dB-mean branch would give
                                    // 5 dBm.
                                    carrPower = 10.0f*(float)Math.Log10(m_zeroSpanAverageCarrierPower)
                                            + pwrRefOffsetDb;
                                }
                                else
                                {
                                    carrPower = m_zeroSpanAverageCarrierPower;
                                }
                                SetValueToPowerArray(carrPower);

                                    // The counter and accumulator are reset before the index moves
                                    // forward, so the next carrier or pass starts a fresh average.
                                    m_zeroSpanCarrierPowerMeasAverageCounter = 1;
                                    m_zeroSpanAverageCarrierPower = 0.0;
                                    m_zeroSpanCarrierPowerMeasCompleted = ZeroSpanMultiCarrierPowerMeasCompleted();
                            }
                            else
                            {
                                // Not finished averaging yet: the next acquisition adds to the
                                // same carrier, and the completion flag stays false.
                                m_zeroSpanCarrierPowerMeasAverageCounter++;
                                if ((GsmBtsClass)m_btsClass.Value ==
                                    GsmBtsClass.MultiCarrier)
                                {
                                    // Lock down access to critical part of code
                                    // since multiple threads would otherwise
                                    // access it at the same time
                                    lock (m_lockObj)
                                    {
                                        m_progressCounterForZeroSpanCarrierPowerMeas++;

                                        m_orfsAveragePercentage.Value =
                                            100.0*m_progressCounterForZeroSpanCarrierPowerMeas/
                                            m_macMeas.TotalProgressCount;

                                        // A partial update is raised only once progress has
                                        // reached at least 1 percent.
                                        if(m_orfsAveragePercentage.Value>=1.0)
                                        {
                                        m_partialUpdate.Value = true;
                                        }
                                    }
                                }

                                m_zeroSpanCarrierPowerMeasCompleted = false;
                            }
                        } 
                        else
                        {
                            // With an averaging number of 1 or less, each reading is stored
                            // directly and the index moves on at once.
                            SetValueToPowerArray(power);

                            m_zeroSpanCarrierPowerMeasCompleted = ZeroSpanMultiCarrierPowerMeasCompleted();
                        }
                    }
                    else
                    {
                        SetValueToPowerArray(power);

                        m_zeroSpanCarrierPowerMeasCompleted =
                            ZeroSpanMultiCarrierPowerMeasCompleted();
                    }

                    // All MAC parameters are reset and rebuilt under the data object's sync root,
                    // and SetCarrPowerParameters reads the completion flag set above. So this
                    // block has to follow the result handling.
                    lock (DataObject.SyncRoot)
                    {
                        ResetInterModFeqParameters();
                        SetTestLimitExceptionMode();
                        ResetOffsetParameters();
                        ResetMacParametersOnSetup();
                        SetCarrPowerParameters();

                        m_setupAssistantMac.Run();
                    }

                    // The setup assistant run can take time, so an abort is checked again before
                    // the MAC measurement is set up.
                    if (m_aborted)
                    {
                        return;
                    }

                    m_macMeas.Setup();
                }
                else
                {
                    m_zeroSpanCarrierPowerBlankMeas = false;
                }

                // With T0 detection on every cycle, a periodic trigger without a sync source, and
                // every carrier done, the MAC measurement runs straight away. In every other case
                // the next zero-span acquisition starts.
                if ((T0Detect) m_t0Detect.Value == T0Detect.EveryMeasCycle)
                {
                    if ((TriggerSource) m_triggerSource.Value == TriggerSource.Periodic)
                    {
                        if ((PeriodTrigSyncSource) m_periodicTimerSyncSource.Value == PeriodTrigSyncSource.None)
                        {
                            if (m_zeroSpanCarrierPowerMeasCompleted)
                            {
                                m_macMeas.Execute();
                                return;
                            }
                        }
                    }
                }

                OnAcquisition();
            }
            finally
            {
                if (sender is BriroDor.MAC.ZeroSpan)
                {
                    ResetSubThreadRunningFlag();
                }
            }
        }

        /// <summary>
        /// Stores one carrier result at the current 1-based index. In the swept switching reference
        /// pass it goes to the transient reference array; otherwise it goes to the carrier power
        /// array.
        /// </summary>
        private void SetValueToPowerArray(double power)
        {
            if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching)
            {
                m_transCarrRefPowerArray[m_zeroSpanMultiCarrierIndex - 1].Value = power;
            }
            else
            {
                m_carrPowerArray[m_zeroSpanMultiCarrierIndex - 1].Value = power;

                if (GsmDefs.IsSingleCarrier(
                    (GsmBtsClass)(int)m_btsClass.Value, (int)m_numOfCarriers.Value))
                {
                    // Single-carrier results also become the transmit power result.
                    m_transmitPowerResult.Value = power;

                    if ((RadioDevice)m_radioDevice.Value == RadioDevice.Ue)
                    {
                        // With autorange on, the power control level is derived from the measured
                        // power, and the update is made between DeferResolve and Resolve. With
                        // autorange off, the expected power is derived from the current level
                        // instead.
                        if (m_pwrCtrlLvlStateAutorange.Value)
                        {
                            m_txPowerForPcl.Value = power;
                            DependencyResolver.DeferResolve();
                            m_pwrCtrlLvl.Value = GsmCommonUtilities.GetPclFromPower(
                                m_data, m_txPowerForPcl.Value);
                            DependencyResolver.Resolve();
                        }
                        else
                        {
                            m_txPowerForPcl.Value =
                                GsmCommonUtilities.GetPowerFromPcl(m_data, m_pwrCtrlLvl.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The carrier power list is passed to the MAC measurement only after both the zero-span
        /// power and demodulation steps are complete. One value is copied per configured carrier,
        /// in index order.
        /// </summary>
        private void SetCarrPowerParameters()
        {
            if (m_zeroSpanCarrierPowerMeasCompleted && m_demodNotRequiredOrCompleted)
            {
                double[] carrPowerList = new double[(int)m_numOfCarriers.Value];
                for (int i = 0; i < m_numOfCarriers.Value; i++)
                {
                    carrPowerList[i] = m_carrPowerArray[i].Value;
                }
                m_macMeas.CarrPowerList = carrPowerList;
            }
        }

        /// <summary>
        /// Moves the carrier index forward and reports whether every carrier in every required pass
        /// has been measured. Trace with two multi-carrier carriers in swept switching mode: 1→2
        /// gives false; 2→3 passes the count, so the reference flag is set, the index resets to 1,
        /// and false is returned. Then 1→2 gives false, and 2→3 resets the index, progress and flag
        /// and returns true.
        /// </summary>
        private bool ZeroSpanMultiCarrierPowerMeasCompleted()
        {
            bool measCompleted = false;

            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.MultiCarrier)
            {
                m_zeroSpanMultiCarrierIndex++;
                if (m_zeroSpanMultiCarrierIndex > m_numOfCarriers.Value)                
                {
                    if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching)
                    {
                        m_isRefPowerMeasuredForSweptSwitching = true;

                        m_zeroSpanMultiCarrierIndex = 1;
                        measCompleted = false;
                    }
                    else
                    {
                        m_zeroSpanMultiCarrierIndex = 1;

                        m_progressCounterForZeroSpanCarrierPowerMeas = 0;

                        if (IsSweptAndSwitching() && m_isRefPowerMeasuredForSweptSwitching)
                        {
                            m_isRefPowerMeasuredForSweptSwitching = false;
                        }

                        measCompleted = true;
                    }
                    
                }
                else
                {
                    measCompleted = false;
                }
            }
            else
            {
                // Single-carrier and other non-multi-carrier classes never advance the index. In
                // swept switching mode they still need two calls: the first marks the reference
                // pass as done.
                if (IsSweptAndSwitching() && !m_isRefPowerMeasuredForSweptSwitching)
                {
                    m_isRefPowerMeasuredForSweptSwitching = true;

                    m_zeroSpanMultiCarrierIndex = 1;
                    measCompleted = false;
                }
                else
                {
                    m_progressCounterForZeroSpanCarrierPowerMeas = 0;

                    if (IsSweptAndSwitching() && m_isRefPowerMeasuredForSweptSwitching)
                    {
                        m_isRefPowerMeasuredForSweptSwitching = false;
                    }
                    
                    measCompleted = true;
                }
            }

            return measCompleted;
        }

        private static bool IsMultiTouchUi()
        {
            return EnumUtils.IsTouchUI;
        }

        /// <summary>
        /// Swept switching requires both the swept-switching method and the switching-transient
        /// type; either one alone returns false.
        /// </summary>
        private bool IsSweptAndSwitching()
        {
            return (MeasMethod)m_measMethod.Value == MeasMethod.SweptSwitching
                    && (MeasType)m_measType.Value == MeasType.SwitchingTransient;
        }

        /// <summary>
        /// Returns true when the power samples in a 100-sample window at the trace's center are
        /// nearly constant, meaning a population standard deviation below 0.5.
        /// </summary>
        private bool EvaluateSignal()
        {
            double mean = 0;
            double variance = 0;
            double std = 0;
            double stdThreshold = 0.5;
            int numSamples = 100;  // Number of power samples to check
            int start, end;
            bool isIsdbt = false;

            // The window is centered on the middle index. For a 1001-point trace the middle is
            // 500, so the samples run from 450 up to, but not including, 550.
            start = ((m_zeroSpanEngine.TraceData.Length - 1) / 2) - (numSamples / 2);
            end = ((m_zeroSpanEngine.TraceData.Length - 1) / 2) + (numSamples / 2);
            // numSamples is recounted in the loop, so the divisor always equals the number of
            // samples actually summed.
            numSamples = 0;
            for (int n = start; n < end; n++)
            {
                mean += m_zeroSpanEngine.TraceData[n];
                numSamples++;
            }
            mean = mean / numSamples;

            for (int n = start; n < end; n++)
            {
                variance += Math.Pow(m_zeroSpanEngine.TraceData[n] - mean, 2);
            }
            variance = variance / numSamples;
            // Abs keeps Sqrt away from a tiny negative variance caused by rounding.
            std = Math.Sqrt(Math.Abs(variance));

            if (std < stdThreshold)
            {
                isIsdbt = true;
            }

            return isIsdbt;
        }

        /// <summary>
        /// The three lists are cleared first, so single-carrier setups, and arrays that are null or
        /// empty, leave them null.
        /// </summary>
        private void ResetInterModFeqParameters()
        {
            m_interModFreqList = null;
            m_interModOffsetFreqList = null;
            m_interMod3rdOrderFreqList = null;

            if (GsmDefs.IsSingleCarrier(
                (GsmBtsClass)(int)m_btsClass.Value, (int)m_numOfCarriers.Value))
            {
                return;
            }

            if (m_interMod3rdOrderFreqArray != null)
            {
                if (m_interMod3rdOrderFreqArray.Size > 0)
                {
                    // Copies the third-order intermod array values unchanged.
                    double[] intermod3rdOrderFreqList =
                        new double[m_interMod3rdOrderFreqArray.Size];

                    for (int i = 0; i < m_interMod3rdOrderFreqArray.Size; i++)
                    {
                        intermod3rdOrderFreqList[i] = m_interMod3rdOrderFreqArray[i].Value;
                    }
                    m_interMod3rdOrderFreqList = intermod3rdOrderFreqList;
                }
            }

            if (m_interModFreqArray != null)
            {
                if (m_interModFreqArray.Size > 0)
                {
                    double[] interModFreqList = new double[m_interModFreqArray.Size];

                    for (int i = 0; i < m_interModFreqArray.Size; i++)
                    {
                        interModFreqList[i] = m_interModFreqArray[i].Value;
                    }
                    m_interModFreqList = interModFreqList;

                    List<double> interModOffsetFreqList = new List<double>();

                    double upperLimit;
                    double lowerLimit;

                    // The limits map carrier frequencies to analyzer frequencies relative to the
                    // reference carrier and the center frequency. For the dual-band high band they
                    // use the carriers on either side of the break point; otherwise they use the
                    // first and last carriers.
                    if ((GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.DualBand
                        && (NonContiguousRegion)m_nonContiguousRegion.Value == NonContiguousRegion.HighBand)
                    {
                        upperLimit = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value].Value -
                                     m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                                     m_centerFreq.Value;
                        lowerLimit = m_refCarrierFreqArray[m_carrFreqAllocBreakPoint.Value - 1].Value
                                     - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                                     m_centerFreq.Value;
                    }
                    else
                    {
                        // Example: carriers 900, 901 and 902 MHz, reference carrier 1, center 900
                        // gives upperLimit 900 and lowerLimit 902.
                        upperLimit = m_refCarrierFreqArray[0].Value -
                                     m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                                     m_centerFreq.Value;
                        lowerLimit = m_refCarrierFreqArray[m_numOfCarriers.Value - 1].Value
                                     - m_refCarrierFreqArray[m_refCarrier.Value - 1].Value +
                                     m_centerFreq.Value;
                    }

                    for (int i = 0; i < m_interModFreqArray.Size; i++)
                    {
                        double tempFreq;
                        // A frequency at or above lowerLimit gives a non-negative offset from it.
                        // With the limits above, 904 gives +2.
                        if (m_interModFreqArray[i].Value >= lowerLimit)
                        {
                            tempFreq = (m_interModFreqArray[i].Value - lowerLimit);
                            // Contains compares exact doubles, so only identical offsets are
                            // removed as duplicates.
                            if (!interModOffsetFreqList.Contains(tempFreq))
                            {
                                interModOffsetFreqList.Add(tempFreq);
                            }
                        }

                        // A frequency at or below upperLimit gives a non-positive offset. For
                        // example, 898 gives -2; a frequency inside both ranges adds both offsets.
                        if (m_interModFreqArray[i].Value <= upperLimit)
                        {
                            tempFreq = (m_interModFreqArray[i].Value - upperLimit);
                            if (!interModOffsetFreqList.Contains(tempFreq))
                            {
                                interModOffsetFreqList.Add(tempFreq);
                            }
                        }
                    }
                    // The offsets are sorted ascending, from the most negative to the most
                    // positive, before being stored as an array.
                    interModOffsetFreqList.Sort();
                    m_interModOffsetFreqList = interModOffsetFreqList.ToArray();
                }
            }
        }
    }
}
