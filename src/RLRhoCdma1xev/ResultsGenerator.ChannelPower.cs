/*
 * Derives per-slot channel powers for the reverse-link rho results from the shared despread symbol
 * power array m_channelAnalysisDespreadSymbolPowerV, and converts each half slot's total power
 * from BebopTraces into V^2. The slot index counts units of HALF_SLOT_SYMBOL_W16 symbols. In an
 * even unit, the symbols before PILOT_OFFSET_SYMBOL feed the RRI helpers and the rest feed the
 * pilot helpers; in an odd unit, every symbol goes to pilot and none to RRI. The remaining helpers
 * map the physical layer subtype to code-level bounds and a flat level offset, label the active
 * data code channels, and wrap time offsets into one period. They also decide which peak/average
 * results apply for the current subtype and averaging-slot setting.
 */
using System;

using BriroDor.Utils;
using BriroDor.Application.CDMA1XEVDO;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Summary description for RhoRevbResultsGenerator.
    /// </summary>
    public partial class ResultsGenerator
    {
        #region Channel Summary Power methods
        /// <summary>
        /// read the SLOT Channel Summary pilot channel power in V^2 /* for ST01 test */
        /// get the linear power from despread in symbol averaging
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns></returns>
        private double getSlotPilotChannelPowerST01InVSqr(int slotIndex)
        {
            // Returns negative infinity when there is no despread data. A one-entry array is also
            // rejected here, while the other three power helpers reject only an empty array.
            if (null == m_channelAnalysisDespreadSymbolPowerV || m_channelAnalysisDespreadSymbolPowerV.Length <= 1)
            {
                return double.NegativeInfinity;
            }
            // The array is expected to hold CapInterval*2+10 units of HALF_SLOT_SYMBOL_W16
            // symbols, with two entries per symbol. The length is checked only through
            // AssertUtil.DebugAssert, and slotIndex is not range-checked, so an index past the
            // data throws from the array indexer.
            int numExpectedDespreadSymbolV = m_CapInterval.Value * 2 + 10;
            int numDespreadSymbolV = m_channelAnalysisDespreadSymbolPowerV.Length;
            AssertUtil.DebugAssert("ResultsGenerator", numDespreadSymbolV == numExpectedDespreadSymbolV * HALF_SLOT_SYMBOL_W16 * 2,
                "getSlotPilotChannelPowerST01InVSqr", "");
            int startIndex, endIndex;
            // Even units skip their first PILOT_OFFSET_SYMBOL symbols, which
            // getSlotRRIChannelPowerST01InVSqr reads instead; odd units use every symbol. With H =
            // HALF_SLOT_SYMBOL_W16, slotIndex 4 covers symbols 4H+PILOT_OFFSET_SYMBOL up to 5H,
            // and slotIndex 3 covers 3H up to 4H.
            if (0 == slotIndex % 2)
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + PILOT_OFFSET_SYMBOL;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + HALF_SLOT_SYMBOL_W16;
            }
            else
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + HALF_SLOT_SYMBOL_W16;
            }
            float powerV = 0;
            int powerCnt = 0;
            // Symbol positions are doubled into array positions and the loop steps by 2, so only
            // the first entry of each pair is summed; symbols 3H to 4H read entries 6H, 6H+2, ...
            // 8H-2. The sum is accumulated in float, so it has single precision before it is
            // widened to double.
            for (int i = 2 * startIndex; i < 2 * endIndex; i += 2)
            {
                powerV += m_channelAnalysisDespreadSymbolPowerV[i];
                powerCnt++;
            }

            // Mean over the summed symbols: powerCnt is HALF_SLOT_SYMBOL_W16 for an odd unit and
            // HALF_SLOT_SYMBOL_W16 minus PILOT_OFFSET_SYMBOL for an even one.
            double slotPilotChannelPowerST01InVSqr = powerV / powerCnt;
            return slotPilotChannelPowerST01InVSqr;
        }

        /// <summary>
        /// read the SLOT Channel Summary pilot channel power in V^2 /* for ST01 test */
        /// get the linear power from despread in symbol sum (unnormalized for DRM)
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns></returns>
        private double getSlotUnnormalizedPilotChannelPowerST01InVSqr(int slotIndex)
        {
            // Selects the same symbols as getSlotPilotChannelPowerST01InVSqr, with the parity test
            // written the other way round, but it returns the raw sum instead of the mean.
            if (null == m_channelAnalysisDespreadSymbolPowerV || m_channelAnalysisDespreadSymbolPowerV.Length == 0)
            {
                return double.NegativeInfinity;
            }
            int numExpectedDespreadSymbolV = m_CapInterval.Value * 2 + 10;
            int numDespreadSymbolV = m_channelAnalysisDespreadSymbolPowerV.Length;
            AssertUtil.DebugAssert("ResultsGenerator", numDespreadSymbolV == numExpectedDespreadSymbolV * HALF_SLOT_SYMBOL_W16 * 2,
                "getSlotUnnormalizedPilotChannelPowerST01InVSqr", "");
            int startIndex, endIndex;
            if (0 != slotIndex % 2)
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + HALF_SLOT_SYMBOL_W16;
            }
            else
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + PILOT_OFFSET_SYMBOL;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + HALF_SLOT_SYMBOL_W16;
            }
            float powerV = 0;
            int powerCnt = 0;
            for (int i = 2 * startIndex; i < 2 * endIndex; i += 2)
            {
                powerV += m_channelAnalysisDespreadSymbolPowerV[i];
                powerCnt++;
            }

            // The plain sum is larger than the averaged pilot power by the symbol count. For
            // example, an odd unit gives HALF_SLOT_SYMBOL_W16 times the value of the averaging
            // helper.
            double slotPilotChannelPowerST01InVSqr = powerV;
            return slotPilotChannelPowerST01InVSqr;
        }

        /// <summary>
        /// read the SLOT Channel Summary RRI channel power in V^2 /* for ST01 test */
        /// get the linear mean power from despread in symbol sum (normalized for RD*)
        /// RRI is PN(63~78) on I, 5 symbols per slot split into 3 and 2 symbols
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns>mean power if power count is not zero, NegativeInfinity if power count is zero</returns>
        private double getSlotRRIChannelPowerST01InVSqr(int slotIndex)
        {
            if (null == m_channelAnalysisDespreadSymbolPowerV || m_channelAnalysisDespreadSymbolPowerV.Length == 0)
            {
                return double.NegativeInfinity;
            }
            int numExpectedDespreadSymbolV = m_CapInterval.Value * 2 + 10;
            int numDespreadSymbolV = m_channelAnalysisDespreadSymbolPowerV.Length;
            AssertUtil.DebugAssert("ResultsGenerator", numDespreadSymbolV == numExpectedDespreadSymbolV * HALF_SLOT_SYMBOL_W16 * 2,
                "getSlotUnnormalizedPilotChannelPowerST01InVSqr", "");
            int startIndex, endIndex;
            // RRI occupies only the first PILOT_OFFSET_SYMBOL symbols of an even unit. For an odd
            // unit startIndex equals endIndex, so the loop never runs and powerCnt stays 0.
            if (0 == slotIndex % 2)
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + PILOT_OFFSET_SYMBOL;
            }
            else
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
            }
            float powerV = 0;
            int powerCnt = 0;
            for (int i = 2 * startIndex; i < 2 * endIndex; i += 2)
            {
                powerV += m_channelAnalysisDespreadSymbolPowerV[i];
                powerCnt++;
            }

            double slotRRIChannelPowerST01InVSqr;
            // This zero-count guard turns every odd unit into negative infinity instead of
            // dividing 0 by 0. An even unit averages PILOT_OFFSET_SYMBOL symbols.
            if (powerCnt > 0)
            {
                slotRRIChannelPowerST01InVSqr = powerV / powerCnt;
            }
            else /* no power data */
            {
                slotRRIChannelPowerST01InVSqr = double.NegativeInfinity;
            }
            return slotRRIChannelPowerST01InVSqr;
        }

        /// <summary>
        /// read the SLOT Channel Summary RRI channel power in V^2 /* for ST01 test */
        /// get the linear mean power from despread in symbol sum (unnormalized for DRM)
        /// RRI is PN(63~78) on I, 5 symbols per slot split into 3 and 2 symbols
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <returns>mean power if power count is not zero, NegativeInfinity if power count is zero</returns>
        private double getSlotUnnormalizedRRIChannelPowerST01InVSqr(int slotIndex)
        {
            if (null == m_channelAnalysisDespreadSymbolPowerV || m_channelAnalysisDespreadSymbolPowerV.Length == 0)
            {
                return double.NegativeInfinity;
            }
            int numExpectedDespreadSymbolV = m_CapInterval.Value * 2 + 10;
            int numDespreadSymbolV = m_channelAnalysisDespreadSymbolPowerV.Length;
            AssertUtil.DebugAssert("ResultsGenerator", numDespreadSymbolV == numExpectedDespreadSymbolV * HALF_SLOT_SYMBOL_W16 * 2,
                "getSlotUnnormalizedPilotChannelPowerST01InVSqr", "");
            int startIndex, endIndex;
            // Uses the same ranges as getSlotRRIChannelPowerST01InVSqr: the leading
            // PILOT_OFFSET_SYMBOL symbols of an even unit, and an empty range for an odd one.
            if (0 == slotIndex % 2)
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16 + PILOT_OFFSET_SYMBOL;
            }
            else
            {
                startIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
                endIndex = slotIndex * HALF_SLOT_SYMBOL_W16;
            }
            float powerV = 0;
            int powerCnt = 0;
            for (int i = 2 * startIndex; i < 2 * endIndex; i += 2)
            {
                powerV += m_channelAnalysisDespreadSymbolPowerV[i];
                powerCnt++;
            }

            double slotRRIChannelPowerST01InVSqr;
            // An even unit returns the sum of its PILOT_OFFSET_SYMBOL RRI symbols without dividing
            // by the count. An odd unit still returns negative infinity because nothing was
            // summed.
            if (powerCnt > 0)
            {
                slotRRIChannelPowerST01InVSqr = powerV;
            }
            else /* no power data */
            {
                slotRRIChannelPowerST01InVSqr = double.NegativeInfinity;
            }
            return slotRRIChannelPowerST01InVSqr;
        }

        /// <summary>
        /// read the total power of one half slot (an index into BebopTraces) in V^2
        /// </summary>
        private double getSlotTotalPwrInVSqr(int slotIndex)
        {
            // The engine gives the half slot's total power in dBm; 1 V^2 reads as
            // TranslateVoltSqrToDb(1.0) dBm, so this is the exact inverse of that conversion.
            double totalPowerInDBm = m_MacMeas.BebopTraces[slotIndex].TotalPowerInThisSlotInDBm;
            // Example: a slot that reads exactly TranslateVoltSqrToDb(1.0) dBm gives 10^0 = 1 V^2,
            // and a slot 10 dB above that gives 10 V^2. slotIndex indexes BebopTraces directly.
            return Math.Pow(10.0, (totalPowerInDBm - BriroDor.MAC.Utilities.TranslateVoltSqrToDb(1.0)) / 10.0);
        }
        /// <summary>
        /// Calculates the level offset for the number of channels of the given level
        /// </summary>
        /// <param name="depth">the code level</param>
        /// <returns>the offset</returns>
        private int getLevelOffset(int depth)
        {
            // Both asserts bound depth by the subtype limits from getMinCodeLevel and
            // getMaxCodeLevel. If depth is below the minimum, the loop below does not run and the
            // method returns 0.
            AssertUtil.DebugAssert("ResultsGenerator", getMinCodeLevel() <= depth, "getLevelOffset 1");
            AssertUtil.DebugAssert("ResultsGenerator", depth <= getMaxCodeLevel(), "getLevelOffset 2");

            int minDepth = getMinCodeLevel();

            int temp;
            int levelOffset = 0; // we will accumulate the offset, initialize it to zero
            // Adds 2^d for each level shallower than depth, which gives the position where that
            // level starts in a flat per-level layout. For SubType01 (minimum 2), depth 2 gives 0
            // and depth 4 gives 4+8 = 12. For other subtypes (minimum 1), depth 3 gives 2+4 = 6.
            for (int d = minDepth; d < depth; d++)
            {
                temp = (int)Math.Pow(2, d);
                levelOffset += temp;
            }

            return levelOffset;
        }

        /// <summary>
        /// Scans the first m_numActiveChannels entries of the parallel active-code arrays for two
        /// codes: level 2 index 2 on I, Q or both (IQ code 2), and level 1 index 1 on IQ. It then
        /// names the combination it found. Every out parameter is assigned on every path.
        /// </summary>
        private void getDataST2ActiveStatus(out bool W4_2_I_active, out bool W4_2_Q_active, out bool W2_1_IQ_active, out string pDataInfoStr)
        {
            W4_2_I_active = false;
            W4_2_Q_active = false;
            W2_1_IQ_active = false;
            int activeCcode4Mod = 0; /* 0 off, 22 QPSK, 20 16QAM */
            int activeCcode2Mod = 0; /* 0 off, 22 QPSK, 20 16QAM */
            // Entries that match neither code are ignored. The I, Q and IQ matches share
            // activeCcode4Mod, so when several of them match, the modulation format of the last
            // matching entry is the one kept.
            for (int i = 0; i < m_numActiveChannels; i++)
            {
                int level = (int)m_activeCodeLevel[i];
                int index = (int)m_activeCodeIndex[i];
                int iq = (int)m_activeCodeIQ[i];
                int modFormat = (int)m_activeCodeModFormat[i];
                if ((2 == level) && (2 == index) && (0 == iq))// W4_2_I
                {
                    W4_2_I_active = true;
                    activeCcode4Mod = modFormat;
                }
                else if ((2 == level) && (2 == index) && (1 == iq))// W4_2_Q
                {
                    W4_2_Q_active = true;
                    activeCcode4Mod = modFormat;
                }
                else if ((2 == level) && (2 == index) && (2 == iq))// W4_2_IQ
                {
                    W4_2_I_active = true;
                    W4_2_Q_active = true;
                    activeCcode4Mod = modFormat;
                }
                else if ((1 == level) && (1 == index) && (2 == iq))// W2_1_IQ
                {
                    W2_1_IQ_active = true;
                    activeCcode2Mod = modFormat;
                }
            }// for itr_channel
            /* special case 1 */
            if (W2_1_IQ_active && 22 == activeCcode2Mod /* QPSK */ && W4_2_I_active && W4_2_Q_active && 22 == activeCcode4Mod)
            {
                pDataInfoStr = "E4E2";
            }
            /* special case 2 */
            else if (W2_1_IQ_active && 20 == activeCcode2Mod /* 16QAM */ && W4_2_I_active && W4_2_Q_active && 20 == activeCcode4Mod)
            {
                pDataInfoStr = "Q4Q2";
            }
            /* special case 3 */
            else if (W2_1_IQ_active && 20 == activeCcode2Mod /* 16QAM */ && !W4_2_I_active && !W4_2_Q_active)
            {
                pDataInfoStr = "Q2";
            }
            /* special case 4 */
            else if (!W2_1_IQ_active && W4_2_I_active && W4_2_Q_active && 20 == activeCcode4Mod /* 16QAM */)
            {
                pDataInfoStr = "Q4"; /* W2_1_I or W2_1_Q is also possible */
            }
            /* special case 5 */
            else if (!W2_1_IQ_active && !W4_2_I_active && W4_2_Q_active && 12 == activeCcode4Mod /* BPSK */)
            {
                pDataInfoStr = "B4"; /* W2_1_I or W2_1_Q is also possible */
            }
            else
            {
                pDataInfoStr = "---";
            }
        }

        /// <summary>
        /// First wraps the raw offset into one period, then subtracts the trigger interpolator time
        /// plus 50E-6, both scaled by SEC_TO_USEC_RATE. Because the subtraction comes after the
        /// wrap, the result can land outside the wrapped range.
        /// </summary>
        private double CalcAdjustedTimeOffset(double resultTimeOffset)
        {
            double adjustedTimeOffset;
            double chipRate = (double)m_ChipRate.Value;
            double triggerInterpolatorTime = m_MacMeas.TriggerInterpolatorTimeSr;
            adjustedTimeOffset = AdjustTimeOffset(resultTimeOffset, chipRate);
            adjustedTimeOffset -= (triggerInterpolatorTime + 50E-6) * SEC_TO_USEC_RATE;  //correct for offset added by calculation of time interval between the vector and generic data capture.
            return adjustedTimeOffset;
        }

        /// <summary>
        /// AdjustTimeOffset
        /// </summary>
        /// <param name="timeOffsetInUsec"></param>
        /// <param name="chipRate"></param>
        /// <returns></returns>
        private double AdjustTimeOffset(double timeOffsetInUsec, double chipRate)
        {
            double adjustedTimeOffset;
            adjustedTimeOffset = timeOffsetInUsec;
            // The period is 32768 divided by the chip rate, scaled by SEC_TO_USEC_RATE. For
            // example, with a chip rate of 1.2288e6 and a factor of 1e6, the period is about
            // 26666.7.
            double to_usec_factor = (32768 / chipRate) * SEC_TO_USEC_RATE;
            // Math.IEEERemainder subtracts the nearest whole multiple of the period, which leaves
            // at most half a period in magnitude. With the period above, 30000 becomes about
            // 3333.3 and 20000 becomes about -6666.7. The checks below keep the result within plus
            // or minus half a period.
            adjustedTimeOffset = Math.IEEERemainder(adjustedTimeOffset, to_usec_factor);

            if (adjustedTimeOffset < -to_usec_factor / 2)
            {
                adjustedTimeOffset += to_usec_factor;
            }
            else if (adjustedTimeOffset > to_usec_factor / 2)
            {
                adjustedTimeOffset -= to_usec_factor;
            }
            return adjustedTimeOffset;
        }
        private bool needPeakAvgRRIPilot()
        {
            // Peak/average results for the RRI pilot apply only to SubType01.
            if (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01 == (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool needPeakAvgRRI()
        {
            bool result = false;
            // Outside SubType01, all three averaging-slot settings enable RRI; inside SubType01,
            // SecondHalfSlot disables it. Any other setting leaves the result false.
            if (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01 != (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots curEnum = (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlots.Value;
                {
                    switch (curEnum)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            result = true;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            result = true;
                            break;
                    }
                }
            }
            else
            {
                RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots curEnum = (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlots.Value;
                {
                    switch (curEnum)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                            result = true;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            result = false;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            result = true;
                            break;
                    }
                }
            }
            return result;
        }

        private bool needPeakAvgACK()
        {
            bool result = false;
            // Both subtype branches use the same mapping: FirstHalfSlot and Fullslot enable ACK,
            // while SecondHalfSlot and any other setting do not.
            if (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01 != (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots curEnum = (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlots.Value;
                {
                    switch (curEnum)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                            result = true;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            result = false;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            result = true;
                            break;
                    }
                }
            }
            else
            {
                RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots curEnum = (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlots.Value;
                {
                    switch (curEnum)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                            result = true;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            result = false;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            result = true;
                            break;
                    }
                }
            }
            return result;
        }

        private bool needPeakAvgDSC()
        {
            bool result = false;
            // DSC is enabled only outside SubType01, and then only for SecondHalfSlot and
            // Fullslot, which is the opposite half-slot choice from ACK.
            if (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01 != (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots curEnum = (RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots)m_AvgSlots.Value;
                {
                    switch (curEnum)
                    {
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot:
                            result = false;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot:
                            result = true;
                            break;
                        case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot:
                            result = true;
                            break;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        private bool needPeakAvgAuxPilot()
        {
            // Aux-pilot results apply to every subtype except SubType01, which makes this the
            // complement of needPeakAvgRRIPilot.
            if (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01 != (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        private bool needPeakAvgData()
        {
            // Depends only on m_DataChannelPowerCalcValid, not on the subtype or the
            // averaging-slot setting.
            return m_DataChannelPowerCalcValid;
        }



        private int getMinCodeLevel()
        {
            int minCodeLevel;
            // SubType01 starts at code level 2; SubType2, SubType3 and any other value start at
            // level 1. getLevelOffset sums from this level, so changing it shifts every offset.
            switch ((BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                case BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    minCodeLevel = 2;
                    break;
                case BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    minCodeLevel = 1;
                    break;
                default:
                    minCodeLevel = 1;
                    break;
            }
            return minCodeLevel;
        }

        private int getMaxCodeLevel()
        {
            int maxCodeLevel;
            // SubType01 ends at code level 4 and every other subtype ends at 5. Together with
            // getMinCodeLevel, this bounds the depth that getLevelOffset accepts.
            switch ((BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
            {
                case BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    maxCodeLevel = 4;
                    break;
                case BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case BriroDor.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    maxCodeLevel = 5;
                    break;
                default:
                    maxCodeLevel = 5;
                    break;
            }
            return maxCodeLevel;
        }




        #endregion
    }


}
