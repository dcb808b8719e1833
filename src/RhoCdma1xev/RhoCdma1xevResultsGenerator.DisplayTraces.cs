/*
 * Builds the display traces and result lists the GUI reads for code domain power, the active
 * channel table, EVM and error traces, and the IQ constellation. The SetDispTrace_* methods copy
 * one prepared result set (preamble, all1 or all2) into the shared buffers m_CdpVDisp,
 * m_CdpActiveDisp and m_ActChDisp. UpdataCodeDomainPowerTrace_disp and
 * UpdataTraceForActChList_disp then turn those buffers into bar traces and channel records.
 * UpdateTraceForIQPolar uses CalculateTrace to cut a window from m_IqTrace by chip offset and
 * count, optionally upsamples it through InterpolatedTrace, optionally rotates the points and
 * scales their peak to √2; a second path does the same for the whole trace. CdpResult keeps one
 * power with its level, index and phase for max or min tracking.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Utils;
using Agilent.TMFrameworkInternal;
using Keysight.SA.Data;


namespace BriroDor.Measurements.RhoCdma1xev
{
    /// <summary>
    ///	Generates the results that are read out by the GUI to display in the various displays.
    /// </summary>
    public partial class RhoCdma1xevResultsGenerator
    {
        /// <summary>
        /// Copies the preamble results into the shared display buffers and publishes the preamble
        /// EVM, magnitude error, phase error and IQ lists. Each buffer is resized to its source
        /// length before the copy, so a shorter new result leaves no stale tail from an earlier,
        /// longer one.
        /// </summary>
        private void SetDispTrace_preamble()
        {
            // TracesDisplay
            m_CdpVDisp.Resize(m_PreparedcdpVPreamble.Length);
            for (int i = 0; i < m_PreparedcdpVPreamble.Length; i++)
            {
                m_CdpVDisp[i] = m_PreparedcdpVPreamble[i];
            }

            m_CdpActiveDisp.Resize(m_PreparedcdpActivePreamble.Length);
            for (int i = 0; i < m_PreparedcdpActivePreamble.Length; i++)
            {
                m_CdpActiveDisp[i] = m_PreparedcdpActivePreamble[i];
            }

            m_ActChDisp.Resize(m_ActChPreamble.Length);
            for (int i = 0; i < m_ActChPreamble.Length; i++)
            {
                m_ActChDisp[i] = m_ActChPreamble[i];
            }

            m_vresEvm_disp.Value = ListValueUtil.GetSAListValue(m_EvmPreamble);
            m_vresMagErr_disp.Value = ListValueUtil.GetSAListValue(m_MagErrPreamble);
            m_vresPhaseErr_disp.Value = ListValueUtil.GetSAListValue(m_PhaseErrPreamble);

            // m_MeasDscrmblIqPreamble is published when m_ChipDescrambling is Off and
            // m_MeasIqPreamble otherwise; UpdateTraceForIQPolar also assigns m_vresIqDispTrace, so
            // whichever of them runs last decides the published list.
            if (m_ChipDescrambling.Value == OnOffValue.Off)
            {
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasDscrmblIqPreamble);
            }
            else
            {
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasIqPreamble);
            }
        }

        /// <summary>
        /// Does the same copy as SetDispTrace_preamble, but the CDP buffers come from the overall
        /// arrays. A null overall array leaves its display buffer empty, and an empty m_CdpVDisp
        /// makes UpdataCodeDomainPowerTrace_disp publish NaN bars.
        /// </summary>
        private void SetDispTrace_all1()
        {
            // TracesDisplay
            if (m_CdpVOverall != null)
            {
                m_CdpVDisp.Resize(m_CdpVOverall.Length);

                for (int i = 0; i < m_CdpVOverall.Length; i++)
                {
                    m_CdpVDisp[i] = m_CdpVOverall[i];
                }
            }
            else
            {
                m_CdpVDisp.Resize(0);
            }

            if (m_CdpActiveOverall != null)
            {
                m_CdpActiveDisp.Resize(m_CdpActiveOverall.Length);

                for (int i = 0; i < m_CdpActiveOverall.Length; i++)
                {
                    m_CdpActiveDisp[i] = m_CdpActiveOverall[i];
                }
            }
            else
            {
                m_CdpActiveDisp.Resize(0);
            }

            // The active channel table comes from m_ActChOverall in both all1 and all2; only the
            // EVM, error and IQ sources below differ between them.
            m_ActChDisp.Resize(m_ActChOverall.Length);
            for (int i = 0; i < m_ActChOverall.Length; i++)
            {
                m_ActChDisp[i] = m_ActChOverall[i];
            }

            m_vresEvm_disp.Value = ListValueUtil.GetSAListValue(m_EvmAll1);
            m_vresMagErr_disp.Value = ListValueUtil.GetSAListValue(m_MagErrAll1);
            m_vresPhaseErr_disp.Value = ListValueUtil.GetSAListValue(m_PhaseErrAll1);
            
            if (m_ChipDescrambling.Value == OnOffValue.Off)
            {
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasDscrmblIqAll1);
            }
            else
            {
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasIqAll1);
            }
        }

        /// <summary>
        /// Identical to SetDispTrace_all1 except that the EVM, magnitude error, phase error and IQ
        /// lists come from the All2 arrays.
        /// </summary>
        private void SetDispTrace_all2()
        {
            // TracesDisplay
            if (m_CdpVOverall != null)
            {
                m_CdpVDisp.Resize(m_CdpVOverall.Length);

                for (int i = 0; i < m_CdpVOverall.Length; i++)
                {
                    m_CdpVDisp[i] = m_CdpVOverall[i];
                }
            }
            else
            {
                m_CdpVDisp.Resize(0);
            }

            if (m_CdpActiveOverall != null)
            {
                m_CdpActiveDisp.Resize(m_CdpActiveOverall.Length);

                for (int i = 0; i < m_CdpActiveOverall.Length; i++)
                {
                    m_CdpActiveDisp[i] = m_CdpActiveOverall[i];
                }
            }
            else
            {
                m_CdpActiveDisp.Resize(0);
            }

            m_ActChDisp.Resize(m_ActChOverall.Length);
            for (int i = 0; i < m_ActChOverall.Length; i++)
            {
                m_ActChDisp[i] = m_ActChOverall[i];
            }

            m_vresEvm_disp.Value = ListValueUtil.GetSAListValue(m_EvmAll2);
            m_vresMagErr_disp.Value = ListValueUtil.GetSAListValue(m_MagErrAll2);
            m_vresPhaseErr_disp.Value = ListValueUtil.GetSAListValue(m_PhaseErrAll2);

            if (m_ChipDescrambling.Value == OnOffValue.Off)
            {
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasDscrmblIqAll2);
            }
            else
            {
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_MeasIqAll2);
            }
        }

        /// <summary>
        /// Use chip range to calculate mean code domain power.
        /// </summary>
        /// <param name="chipPowerTraceV">chip power trace. [#V]</param>
        /// <returns>mean code domain power.[dBm]</returns>
        private double CalculateMeanPower(ArraySegmentEx<double> chipPowerTraceV)
        {
            // A null, empty or NaN-led trace returns negative infinity, the dB value of zero
            // power, instead of an average.
            if (chipPowerTraceV == null || chipPowerTraceV.Length == 0 || double.IsNaN(chipPowerTraceV[0]))
            {
                return(double.NegativeInfinity);
            }
            
            // The averaged window is m_IqChips chips starting at m_ChipOffset, with both ends
            // inclusive; for example, offset 10 and 256 chips sum indices 10 through 265.
            int startIndex = m_ChipOffset.Value;
            int endIndex = startIndex + m_IqChips.Value - 1;
            
            // The window must end inside the trace, and this is checked only by a debug assertion.
            AssertUtil.DebugAssert("RhoCdma1xevResultsGenerator", endIndex < chipPowerTraceV.Length, "endIndex = " + endIndex.ToString() + "length = " + chipPowerTraceV.Length.ToString() + "CalculateMeanPower");
            double MeanPowerLinear = 0;
            int Count = 0;
            
            for (int i = startIndex; i <= endIndex; i++)
            {
                MeanPowerLinear += chipPowerTraceV[i];
                Count++;
            }
            // Count equals m_IqChips, so when m_IqChips is zero the loop is skipped and 0 / 0
            // gives NaN.
            double MeanPower = MeanPowerLinear / Count;
            // The mean is taken in linear squared volts and converted to dB only afterwards, so it
            // is a power mean and not a mean of dB values.
            MeanPower = Utilities.TranslateVoltSqrToDb(MeanPower, false, 0);

            return (MeanPower);            
        }
        
        /// <summary>
        /// Updata the Trace CodeDomainPower.
        /// </summary>
        /// <param name="codeLength">The length of the spread code.</param>
        private void UpdataCodeDomainPowerTrace_disp(int codeLength)
        {
            // With IQ combined bars Off every code holds two fields, so all traces are codeLength *
            // 2 long.
            int fieldLength;
            // With IQ combined bars ON each code has one bar; otherwise each code has two values,
            // so 64 codes give 128.
            if (m_IQCombinedBar.Value == OnOffValue.ON)
            {
                fieldLength = 1;
            }
            else
            {
                fieldLength = 2;
            }

            // The length assertion runs only when there is real data, because an empty or NaN-led
            // buffer is replaced with NaN bars below anyway.
            if (m_CdpVDisp.Length != 0 && !double.IsNaN(m_CdpVDisp[0]))
            {
                AssertUtil.DebugAssert("RhoCdma1xevResultsGenerator", m_CdpVDisp.Length == codeLength * fieldLength, "cdpV_disp.Length = " + m_CdpVDisp.Length.ToString() + "; codeLength = " + codeLength.ToString());
            }
            //these trace length should be equal to code length.            
            m_CdpowerV.Resize(codeLength * fieldLength);
            // All four output traces get codeLength × fieldLength entries whether or not there is
            // data, so the published lists have the expected length either way.
            m_CdpActiveV.Resize(codeLength * fieldLength);
            m_CdpBarWidthV.Resize(codeLength * fieldLength);
            m_CdpSymbolRateV.Resize(codeLength * fieldLength);
            
            // Missing or NaN-led data fills every bar with NaN instead of publishing a shorter
            // list.
            if (m_CdpVDisp.Length == 0 || double.IsNaN(m_CdpVDisp[0]))
            {
                for (int i = 0; i < codeLength * fieldLength; i++)
                {
                    m_CdpowerV[i] = double.NaN;
                    m_CdpActiveV[i] = double.NaN;
                    m_CdpBarWidthV[i] = double.NaN;
                    m_CdpSymbolRateV[i] = double.NaN;
                }
            }
            else
            {
                double codeRate = 0;

                // Every bar gets the same symbol rate, derived from the code length; for example,
                // codeLength 16 maps to level 4, and EVDOMacUitilities turns that level into the
                // rate.
                int codeLevel = this.SpreadCodeLengthToCodeLevel(codeLength);

                codeRate = EVDOMacUitilities.SpreadingCodeLevelToSymbolRate(codeLevel);

                for (int i = 0; i < codeLength * fieldLength; i++)
                {
                    // The copy reads codeLength × fieldLength values from both display buffers, so
                    // m_CdpActiveDisp must be at least as long as m_CdpVDisp; only m_CdpVDisp's
                    // length is asserted.
                    m_CdpowerV[i] = m_CdpVDisp[i];
                    m_CdpActiveV[i] = m_CdpActiveDisp[i];
                    // Each bar is one code wide.
                    m_CdpBarWidthV[i] = 1;
                    m_CdpSymbolRateV[i] = codeRate;
                }
            }
                        
            m_vresSlotCDP_disp.Value = ListValueUtil.GetSAListValue(m_CdpowerV);
            m_vresSlotCdpActive_disp.Value = ListValueUtil.GetSAListValue(m_CdpActiveV);
            m_vresSlotCdpBarWidth_disp.Value = ListValueUtil.GetSAListValue(m_CdpBarWidthV);
            m_vresSlotCdpCodeRate_disp.Value = ListValueUtil.GetSAListValue(m_CdpSymbolRateV);
        }
        /// <summary>
        /// Spread Code Length to code level.
        /// </summary>
        /// <param name="length">Spread Code Length</param>
        /// <returns>spread code level</returns>
        public int SpreadCodeLengthToCodeLevel(int length)
        {
            int level;

            // Powers of two from 1 to 512 map to their base-2 logarithm, for example 64 to level
            // 6. Any other length, including 0 or 1024, falls to level 1.
            switch (length)
            {
                case 1:
                    level = 0;
                    break;
                case 2:
                    level = 1;
                    break;
                case 4:
                    level = 2;
                    break;
                case 8:
                    level = 3;
                    break;
                case 16:
                    level = 4;
                    break;
                case 32:
                    level = 5;
                    break;
                case 64:
                    level = 6;
                    break;
                case 128:
                    level = 7;
                    break;
                case 256:
                    level = 8;
                    break;
                case 512:
                    level = 9;
                    break;
                default:
                    level = 1;
                    break;
            }

            return level;
        }

        /// <summary>
        ///	Bit Reverse for double tape array
        /// </summary>
        private ArraySegmentEx<double> BitReversedouble(ArraySegmentEx<double> data, int symbolWidth, bool iqCombinedFlag)
        {
            // Each row holds symbolWidth values per field, with two fields unless iqCombinedFlag
            // is set.
            int fieldLength = 2;
            if (!iqCombinedFlag)
            {
                fieldLength = 2;
            }
            else
            {
                fieldLength = 1;
            }

            // length counts rows; for example, 64 values with symbolWidth 4 and two fields give 8
            // rows, and any remainder values past the last full row are never moved.
            int length = data.Length / (symbolWidth * fieldLength);

            int mask;
            int p = length / 2;  // starting row 
            int q = p;
            int MaxIndex = length - 2;
            double temp = 0;
            // q walks the rows in bit-reversed order while i counts up, and a row block is swapped
            // only when q > i, so each pair is exchanged once. Rows 0 and length − 1 map to
            // themselves and are skipped; with 8 rows the swaps are 1↔4 and 3↔6, matching 001↔100
            // and 011↔110.
            for (int i=1; i<=MaxIndex; i++)
            {
              if (q>i) {
                  for (int j = 0; j < symbolWidth * fieldLength; j++)
                  {
                      temp = data[q * symbolWidth * fieldLength + j];
                      data[q * symbolWidth * fieldLength + j] = data[i * symbolWidth * fieldLength + j];
                      data[i * symbolWidth * fieldLength + j] = temp;
                  }
                  
              }
              // This step adds one to q in reversed bit order: set bits are cleared from the top
              // down until a clear bit is found, and that bit is set. For example, q = 6 (110)
              // with p = 4 becomes 1 (001).
              mask = p;
              while (q >= mask) {
                q = q - mask;
                // mask / 2 is integer division, so adding 0.5 and truncating still just halves
                // mask: 4 → 2 → 1.
                mask = (int)(mask / 2 + 0.5);
              }
              q = q + mask;
            }

            // The rows are swapped in place, and the same segment is returned.
            return data;
        }

        /// <summary>
        ///	Update the trace for the ActCh list according to the measured units.
        ///	</summary>
        /// <param name="actChV">The original channels (channel presence info) list Value</param>
        /// <param name="cdpRef">The CDPRef[#V]</param>
        /// <param name="cdeRef">The CDERef[#V]</param>
        private void UpdataTraceForActChList(ArraySegmentEx<double> actChV, double cdpRef, double cdeRef)
        {
            // Each channel record is seven values. Fields 3 and 4 (power in use and shaping power)
            // are converted, fields 5 and 6 are rewritten, and fields 0 to 2 are left as they are.
            // For example, 21 values give three records, and a partial trailing record is ignored.
            int channelInfoLength = actChV.Length / 7;
            double powInUse = 0;
            double shapingPower = 0;
            double rateEstPow = 0;
            double timingOffset = 0;

            double dbmAmplOffset = IoUtils.GetVoltsSqToDbmForInput();

            for (int i = 0; i < channelInfoLength; i++)
            {
                powInUse = actChV[i * 7 + 3];
                shapingPower = actChV[i * 7 + 4];
                
                // AbsoluteLinear scales squared volts by m_CoefficientVoltSqrToMilliW, and
                // AbsoluteLog converts with the input dBm offset. The relative types divide power
                // in use by cdpRef and shaping power by cdeRef, and any unlisted type is handled
                // as RelativeLog. A zero reference gives infinity or NaN from the division.
                switch ((Enum_RhoCdma1xev_Meas_MeasType)m_MeasType.Value)
                {
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLinear:
                        powInUse *= m_CoefficientVoltSqrToMilliW;
                        shapingPower *= m_CoefficientVoltSqrToMilliW;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.AbsoluteLog:
                        powInUse = Utilities.TranslateVoltSqrToDb(powInUse, false, 0, dbmAmplOffset);
                        shapingPower = Utilities.TranslateVoltSqrToDb(shapingPower, false, 0, dbmAmplOffset);
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLinear:
                        powInUse /= cdpRef;
                        shapingPower /= cdeRef;
                        break;
                    case Enum_RhoCdma1xev_Meas_MeasType.RelativeLog:
                    default:
                        powInUse = Utilities.TranslateVoltSqrToDb(powInUse / cdpRef, true, 0, dbmAmplOffset);
                        shapingPower = Utilities.TranslateVoltSqrToDb(shapingPower / cdeRef, true, 0, dbmAmplOffset);
                        break;
                }

                actChV[i * 7 + 3] = powInUse;
                actChV[i * 7 + 4] = shapingPower;

                // With the multi-channel estimator Off, fields 5 and 6 are written back unchanged;
                // with it on, both become NaN.
                if (m_multiChannelEstimator.Value == OnOffValue.Off)
                {
                    rateEstPow = actChV[i * 7 + 5];
                    timingOffset = actChV[i * 7 + 6];
                }
                else
                {
                    rateEstPow = double.NaN;
                    timingOffset = double.NaN;
                }
                actChV[i * 7 + 5] = rateEstPow;
                actChV[i * 7 + 6] = timingOffset;

            }
        }

        /// <summary>
        /// Converts a symble rate int level.
        /// </summary>
        /// <param name="symbolRate">symbolRate</param>
        /// <returns>level</returns>
        public int SymbolRateToCodeLevel(int symbolRate)
        {
            int BaseRate = 1228800;
            // Rates below 1 return Int32.MinValue, since doubling zero or a negative rate would
            // never reach BaseRate.
            if (symbolRate < 1)
            {
                return Int32.MinValue;
            }

            int level = 0;

            // Each doubling until the rate reaches BaseRate adds one level, so 76800 doubles four
            // times to 1228800 and gives level 4. A rate that passes BaseRate without hitting it
            // exactly counts the last doubling too (100000 also gives level 4), and any rate at or
            // above BaseRate gives level 0.
            while (symbolRate < BaseRate)
            {
                symbolRate *= 2;
                level++;
            }

            return level;
        }

        /// <summary>
        ///	Update the trace for the ActCh list according to the measured units
        ///	</summary>
        private void UpdataTraceForActChList_disp()
        {
            // Fewer than seven values, or a NaN first value, publish an empty list instead of a
            // table.
            if (m_ActChDisp.Length < 7 || double.IsNaN(m_ActChDisp[0]))
            {
                double[] arrayDisp = new double[0];
                m_vresActCh_disp.Value = new SAListValue<double>(arrayDisp);
            }
            else
            {
                // m_ActChDisp is edited in place, so running this again without a fresh
                // SetDispTrace_* call would convert values that were already converted.
                int channelInfoLength = m_ActChDisp.Length / 7;
                int level = 0;

                for (int i = 0; i < channelInfoLength; i++)
                {
                    // Field 0 changes from a symbol rate to 2 raised to its code level: 76800
                    // becomes level 4 and then 16. The float and int casts drop any fraction.
                    float symbolRate = (float)m_ActChDisp[i * 7];
                    level = SymbolRateToCodeLevel((int)symbolRate);
                    m_ActChDisp[i * 7] = Math.Pow(2, level);
                    
                    if (m_multiChannelEstimator.Value == OnOffValue.Off)
                    {
                        // Field 5 is scaled by 1e9 only when the estimator is Off; field 6 is
                        // published as stored.
                        m_ActChDisp[i * 7 + 5] *= 1e9;//rateEstPow
                    }
                    else
                    {
                        // With the estimator on, both estimator fields are published as negative
                        // infinity.
                        m_ActChDisp[i * 7 + 5] = double.NegativeInfinity;
                        m_ActChDisp[i * 7 + 6] = double.NegativeInfinity;
                    }
                }
                
                m_vresActCh_disp.Value = ListValueUtil.GetSAListValue(m_ActChDisp);
            }
        }

        /// <summary>
        /// Update the trace data for IQPlolar and the Full Vector Plots
        /// </summary>
        private void UpdateTraceForIQPolar()
        {
            // Without IQ data, every constellation trace is emptied and published as an empty
            // list, so no earlier points remain in the published values.
            if (m_IqTrace == null || m_IqTrace.Length == 0)
            {
                m_ITrace.Resize(0);
                m_QTrace.Resize(0);
                m_IFullTrace.Resize(0);
                m_QFullTrace.Resize(0);
            
                //Put NULL to available display arrays
                m_IqDispTrace.Resize(0);


                m_IPolarVector.Value = ListValueUtil.GetSAListValue(m_ITrace);
                m_QPolarVector.Value = ListValueUtil.GetSAListValue(m_QTrace);
                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_IqDispTrace);

                m_IFullPolarVector.Value = ListValueUtil.GetSAListValue(m_IFullTrace);
                m_QFullPolarVector.Value = ListValueUtil.GetSAListValue(m_QFullTrace);

                return;
            }

            // CalculateTrace fills and rotates m_ITrace and m_QTrace, and NormalizeIqTrace then
            // scales them, so this order is required.
            CalculateTrace();
            NormalizeIqTrace();

            m_IPolarVector.Value = ListValueUtil.GetSAListValue(m_ITrace);
            m_QPolarVector.Value = ListValueUtil.GetSAListValue(m_QTrace);

            m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_IqDispTrace);

            // With m_FullVector Off, the whole trace is built as well and m_vresIqDispTrace is
            // replaced by m_IqFullDispTrace. Otherwise the full vectors are emptied.
            if (m_FullVector.Value == OnOffValue.Off)
            {
                CalculateFullVecTrace();
                NormalizeFullIqTrace();

                m_vresIqDispTrace.Value = ListValueUtil.GetSAListValue(m_IqFullDispTrace);

            }
            else
            {
                //we do not overrwite m_IqDispTrace
                //put NULL to avaialble display arrays
                m_IFullTrace.Resize(0);
                m_QFullTrace.Resize(0);
            }

            m_IFullPolarVector.Value = ListValueUtil.GetSAListValue(m_IFullTrace);
            m_QFullPolarVector.Value = ListValueUtil.GetSAListValue(m_QFullTrace);
        }

        /// <summary>
        /// Calculate trace m_IqTrace,
        /// </summary>
        private void CalculateTrace()
        {
            int length, offSet;
            int traceLength = m_IqTrace.Length / 2;

            if (0 == traceLength)
            {
                return;
            }

            int numChips = m_IqChips.Value;

            // sanity check
            if (numChips > m_IqTrace.Length / 2)
            {
                numChips = m_IqTrace.Length / 2;
            }

            if (m_Interpolation.Value == OnOffValue.Off)
            {
                // With m_Interpolation Off, the window is taken from the interpolated output,
                // which has m_PointsPerChip points of two values per chip. For example, with 4
                // points per chip, offset 10 gives offSet 80, and with 100 pairs available the
                // length clamps from 800 to 720.
                length = numChips * m_PointsPerChip.Value * 2;
                offSet = m_ChipOffset.Value * m_PointsPerChip.Value * 2;

                offSet = Math.Min(offSet, traceLength * m_PointsPerChip.Value * 2 - 1);
                length = Math.Min(length, traceLength * m_PointsPerChip.Value * 2 - offSet);
            }
            else
            {
                // With m_Interpolation On, the window is cut directly from the raw pairs at two
                // values per chip; offset 10 and 50 chips copy values 20 to 119.
                length = numChips * 2;
                offSet = m_ChipOffset.Value * 2;

                offSet = Math.Min(offSet, traceLength * 2 - 1);
                length = Math.Min(length, traceLength * 2 - offSet);
            }
            m_IqDispTrace.Resize(length);
            if (m_Interpolation.Value == OnOffValue.Off)
            {   
                InterpolatedTrace(m_IqTrace, m_IqDispTrace, offSet, length);
            }
            else
            {
                for (int i = offSet; i < length + offSet && i < m_IqTrace.Length; i++)
                {
                    m_IqDispTrace[i - offSet] = m_IqTrace[i];
                }
            }

            m_ITrace.Resize(m_IqDispTrace.Length/2);
            m_QTrace.Resize(m_IqDispTrace.Length/2);
            
            bool isRotated = m_FortyfiveDegRot.Value == OnOffValue.Off;
            RotateConstellation(isRotated);
         }

        private void CalculateFullVecTrace()
        {
            int length;
            
            // Set Trace length for the constellation
            if (m_Interpolation.Value == OnOffValue.Off)
            {
                // The full trace covers all of m_IqTrace from offset 0. With m_Interpolation Off
                // it requests m_PointsPerChip values per input value: 200 values at 4 points per
                // chip ask for 800, but interpolation yields only ((100 − 1) × 4 + 1) × 2 = 794,
                // so the last 6 entries are not written by this call.
                length = m_IqTrace.Length * m_PointsPerChip.Value;
            }
            else
            {
                length = m_IqTrace.Length;
            }


            int offSet = 0;
            m_IqFullDispTrace.Resize(length);

            if (m_Interpolation.Value == OnOffValue.Off)
            {   
                InterpolatedTrace(m_IqTrace, m_IqFullDispTrace, offSet, length);
            }
            else
            {
                for (int i = offSet; i < length + offSet && i < m_IqTrace.Length; i++)
                {
                    m_IqFullDispTrace[i - offSet] = m_IqTrace[i];
                }
            }
 
            m_IFullTrace.Resize(m_IqFullDispTrace.Length/2);
            m_QFullTrace.Resize(m_IqFullDispTrace.Length/2);
            bool isRotated = m_FortyfiveDegRot.Value == OnOffValue.Off;
            RotateFullConstellation(isRotated);

        }
        /// <summary>
        /// base on nchip interpolation to calculate channel.
        /// </summary>
        /// <param name="iqTrace">input raw chip data</param>
        /// <param name="ret">return array.</param>
        /// <param name="offsetPoint">offset point based on above trace</param>
        /// <param name="traceLength">trace length of display</param>
        private void InterpolatedTrace(ArraySegmentEx<double> iqTrace, ArraySegmentEx<double> ret, 
            int offsetPoint, int traceLength)
        {
            // delay shifts the tap index so it never goes below zero. Taps j run from −5 to 6, so
            // m_ImpulseResponse is read from decimalNumber to decimalNumber + 11 × m_PointsPerChip
            // and needs at least 12 × m_PointsPerChip entries; with 4 points per chip that is
            // indices 0 to 47.
            int delay = m_PointsPerChip.Value * 6;
            // With fewer than two input values, m_RetArray is not rebuilt, and the copy below uses
            // whatever it held from the previous call.
            if (iqTrace.Length >= 2)
            {
                // Seperate I and Q traces 
                m_ITraceArray.Resize(iqTrace.Length / 2);
                m_QTraceArray.Resize(iqTrace.Length / 2);
                for (int i = 0; i < iqTrace.Length / 2; i++)
                {
                    m_ITraceArray[i] = iqTrace[2 * i];
                    m_QTraceArray[i] = iqTrace[2 * i + 1];
                }

                // Output points run from the first chip to the last with m_PointsPerChip − 1
                // points between neighbouring chips, so 100 chips at 4 points per chip give 397
                // points, or 794 values.
                int length = (m_ITraceArray.Length - 1) * m_PointsPerChip.Value + 1;
                m_RetArray.Resize(length * 2);
                for (int i = 0; i < length; i++)
                {
                    // chipSerialNumber is the chip at or before output point i, and decimalNumber
                    // is the offset 0 to m_PointsPerChip − 1 past that chip; for example, point
                    // 396 is chip 99 at offset 0.
                    int chipSerialNumber = i / m_PointsPerChip.Value;
                    int decimalNumber = i - (chipSerialNumber) * m_PointsPerChip.Value;

                    int LBound, HBound;
                    // The filter normally spans chips −5 to +6 around chipSerialNumber, twelve
                    // taps. Near the start LBound is cut so the window begins at chip 0, and near
                    // the end HBound is cut so it stops at the last chip: 100 chips and chip 95
                    // give chips 90 to 99.
                    if (chipSerialNumber < 5)
                    {
                        LBound = -chipSerialNumber;
                        HBound = 6;
                    }
                    else if (chipSerialNumber > m_ITraceArray.Count - 6 - 1)
                    {
                        LBound = -5;
                        HBound = m_ITraceArray.Count - chipSerialNumber - 1;
                    }
                    else
                    {
                        LBound = -5;
                        HBound = 6;
                    }
                    // m_RetArray is reused between calls, so each output pair is zeroed before its
                    // sum is accumulated.
                    m_RetArray[2 * i] = 0;
                    m_RetArray[2 * i + 1] = 0;
                    for (int j = LBound; j <= HBound; j++)
                    {
                        double x = m_ImpulseResponse[decimalNumber - j * m_PointsPerChip.Value + delay];
                        m_RetArray[2 * i] += m_ITraceArray[chipSerialNumber + j] * x;
                        m_RetArray[2 * i + 1] += m_QTraceArray[chipSerialNumber + j] * x;
                    }
                }
            }
            
            // The strict < sends an exact fit to the second branch, which copies the same count.
            // Otherwise the copy stops at the end of m_RetArray: 794 values, offset 80 and length
            // 720 copy 714.
            if (offsetPoint + traceLength < m_RetArray.Length)
            {
                m_RetArray.CopyTo(ret, offsetPoint, 0, traceLength);
            }
            else
            {
                m_RetArray.CopyTo(ret, offsetPoint, 0, m_RetArray.Length - offsetPoint);
            }
        }

        /// <summary>
        /// Rotate the vector pi/4.
        /// </summary>
        /// <param name="isRotated">If true, the vector rotate pi/4. Otherwise, remians</param>
        private void RotateConstellation(bool isRotated)
        {
            Complex sample = new Complex(0, 0);
            

            // consider even and odd
            if (m_IqDispTrace.Length >= 2)
            {
                for (int i = 0; i < m_IqDispTrace.Length; i += 2)
                {
                    sample.Real = (double)m_IqDispTrace[i];
                    sample.Imaginary = (double)m_IqDispTrace[i + 1];

                    if (isRotated)
                    {
                        sample *= Rot45Deg;
                    }

                    m_ITrace[i / 2] = sample.Real;
                    m_QTrace[i / 2] = sample.Imaginary;
                }
            }
        }
        /// <summary>
        /// Rotate the Full/Interpolated vector by pi/4.
        /// </summary>
        /// <param name="isRotated">If true, the vector rotate pi/4. Otherwise, remians.</param>
       private void RotateFullConstellation(bool isRotated)
       {
           // Works the same way as RotateConstellation but on the full display trace, writing
           // m_IFullTrace and m_QFullTrace as sized by CalculateFullVecTrace.
           Complex sample = new Complex(0, 0);

           // consider even and odd
           if (m_IqFullDispTrace.Length >= 2)
           {
               for (int i = 0; i < m_IqFullDispTrace.Length; i += 2)
               {
                   sample.Real = (double)m_IqFullDispTrace[i];
                   sample.Imaginary = (double)m_IqFullDispTrace[i + 1];

                   if (isRotated)
                   {
                       sample *= Rot45Deg;
                   }

                   m_IFullTrace[i / 2] = sample.Real;
                   m_QFullTrace[i / 2] = sample.Imaginary;
               }
           }            
        }

        /// <summary>
        /// Normalize I and Q traces.
        /// </summary>
        private void NormalizeIqTrace()
        {
            // Scales every point so the largest magnitude becomes √2; a peak of 0.5 gives a factor
            // of about 2.83, turning (0.5, 0) into (1.414, 0). If every point is at the origin,
            // Max stays 0, the factor is infinite, and 0 × ∞ makes each value NaN.
            double MagVector = 1;
            double Max = 0;

            if (m_ITrace.Length > 0)
            {
                // Calculate the maximum vector length
                for (int i = 0; i < m_ITrace.Length; i++)
                {
                    MagVector = Math.Sqrt(m_ITrace[i] * m_ITrace[i] + m_QTrace[i] * m_QTrace[i]);
                    if (Max < MagVector)
                    {
                        Max = MagVector;
                    }
                }
            }

            // Normalize
            for (int i = 0; i < m_ITrace.Length; i++)
            {
                m_ITrace[i] *= 1.414213562372095 / Max;
                m_QTrace[i] *= 1.414213562372095 / Max;
            }
        }

         /// <summary>
         /// Normalize Full/Interpolated I and Q traces.
        /// </summary>
        private void NormalizeFullIqTrace()
        {
            // Applies the same peak-to-√2 scaling as NormalizeIqTrace to m_IFullTrace and
            // m_QFullTrace.
            double MagVector = 1;
            double Max = 0;

            if (m_IFullTrace.Length > 0)
            {
                // Calculate the maximum vector length
                for (int i = 0; i < m_IFullTrace.Length; i++)
                {
                    MagVector = Math.Sqrt(m_IFullTrace[i] * m_IFullTrace[i] + m_QFullTrace[i] * m_QFullTrace[i]);
                    if (Max < MagVector)
                    {
                        Max = MagVector;
                    }
                }
            }

            // Normalize
            for (int i = 0; i < m_IFullTrace.Length; i++)
            {
                m_IFullTrace[i] *= 1.414213562372095 / Max;
                m_QFullTrace[i] *= 1.414213562372095 / Max;
            }
        }

        /// <summary>
        /// A code domain power result with its code level, index and phase.
        /// </summary>
        public struct CdpResult
        {
            public double power;
            public int level;
            public int index;
            public int phase;

            public CdpResult(double powerIn, int levelIn, int indexIn, int phaseIn)
            {
                power = powerIn;
                level = levelIn;
                index = indexIn;
                phase = phaseIn;
            }

            /// <summary>
            /// Reset the result to its empty state.
            /// </summary>
            public void ClearCdpResult()
            {
                // Negative infinity lets the first finite value win a max update, and
                // Int32.MinValue marks level, index and phase as unset. A min update can never go
                // below negative infinity, so it leaves a cleared result unchanged.
                power = double.NegativeInfinity;
                level = Int32.MinValue;
                index = Int32.MinValue;
                phase = Int32.MinValue;
            }

            /// <summary>
            /// Keep the new value if it is larger (evalMax) or smaller than the stored power.
            /// </summary>
            public void UpdateCdpResultMaxMin(bool evalMax, double newVal, int level, int index, int phase)
            {
                // Comparisons are strict, so ties keep the stored entry. NaN never replaces
                // anything, because every comparison with it is false.
                bool isUpdate = false;
                if (evalMax)
                {
                    if (power < newVal)
                    {
                        isUpdate = true;
                    }
                }
                else if (newVal < power)
                {
                    isUpdate = true;
                }

                if (isUpdate)
                {
                    power = newVal;
                    // The this. prefix is needed because the parameters share the field names.
                    this.index = index;
                    this.level = level;
                    this.phase = phase;
                }
            }
        }
    }
}
