/*
 * Builds a relative spectrum emission limit for a spectrum holding two carriers, and finds how far
 * the measured trace rises above that limit. CreateRelativeLimitTraceForTwo80M first derives the
 * span and bin width from the two segment frequencies. It then takes a reference level from
 * FindSpectrumPeakRef and picks the ac or ax breakpoint tables. By carrier spacing and standard,
 * it calls the merge helpers for offsets where both carriers' lines are combined, and
 * CalcLimitWithoutMerge for the others. Every helper reads the shared fields deltaFreqMHz,
 * totalSpanMHz and the Two80 tables, so these must be set before any helper runs; each helper
 * writes a mirrored limit into the limit trace and four worst-case entries into the fail-point
 * array, which a final scan turns into the worst delta and the pass/fail flag.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Writes the relative start and stop levels for one offset index into the two ref
        /// arguments. Indices 0 and 4 are answered for any standard, and indices 1 to 3 only for
        /// the standards listed below. Any other index or standard returns with both arguments as
        /// the caller passed them, so a caller should preset them.
        /// </summary>
        protected void GetRelAmpOffset(int offsetIndex, ref double relAmpLimitStart, ref double relAmpLimitStop)
        {
            if (offsetIndex == 0)
            {
                relAmpLimitStart = 0.0;
                relAmpLimitStop = 0.0;
                return;
            }

            // Offset 4 is answered before the standard is read, so the switch below never sees
            // index 4.
            if (offsetIndex == 4)
            {
                relAmpLimitStart = -40.0;
                relAmpLimitStop = -40.0;
                return;
            }

            // The three case groups give identical pairs for indices 1 to 3. The grouping only
            // decides which standards get values; a standard in none of them leaves the switch
            // without writing.
            switch ((WLANRadioStandard)m_radioStd.Value)
            {
                // 802.11a 11a-10MHz 11p
                case WLANRadioStandard.Std802_11a:
                case WLANRadioStandard.Std802_11j:
                    if (offsetIndex == 1)
                    {
                        relAmpLimitStart = -20.0;
                        relAmpLimitStop = 0;
                        return;
                    }
                    if (offsetIndex == 2)
                    {
                        relAmpLimitStart = -28.0;
                        relAmpLimitStop = -20.0;
                        return;
                    }
                    if (offsetIndex == 3)
                    {
                        // Offset 3 reaches the -40 dB floor, as in the other groups.
                        relAmpLimitStart = -40.0;
                        relAmpLimitStop = -28.0;
                        return;
                    }
                    // An index of 5 or more, or a negative one, reaches here and leaves both
                    // outputs unchanged.
                    return;

                // 802.11n(20MHz & 40MHz) & 802.11ac
                case WLANRadioStandard.Std802_11n_20MHz:
                case WLANRadioStandard.Std802_11n_20MHz_40MHz:
                case WLANRadioStandard.Std802_11ac_20MHz_VHT20:
                case WLANRadioStandard.Std802_11ac_40MHz_VHT20:
                case WLANRadioStandard.Std802_11ac_40MHz_VHT40:
                case WLANRadioStandard.Std802_11ac_80MHz_VHT20:
                case WLANRadioStandard.Std802_11ac_80MHz_VHT40:
                case WLANRadioStandard.Std802_11ac_80MHz_VHT80:
                case WLANRadioStandard.Std802_11ac_80MHz_VHT80_80MHz:
                case WLANRadioStandard.Std802_112MHz:
                    if (offsetIndex == 1)
                    {
                        relAmpLimitStart = -20.0;
                        relAmpLimitStop = 0.0;
                        return;
                    }
                    if (offsetIndex == 2)
                    {
                        relAmpLimitStart = -28.0;
                        relAmpLimitStop = -20.0;
                        return;
                    }
                    if (offsetIndex == 3)
                    {
                        relAmpLimitStart = -40.0;
                        relAmpLimitStop = -28.0;
                        return;
                    }
                    return;

            // 802.11ah 1,2 MHz
                case WLANRadioStandard.Std802_11ah_1MHz:
                case WLANRadioStandard.Std802_11ah_2MHz_BCC:
                case WLANRadioStandard.Std802_11ah_2MHz_LDPC:
                case WLANRadioStandard.Std802_11ah_2MHz_NSS2:
                    if (offsetIndex == 1)
                    {
                        relAmpLimitStart = -20.0;
                        relAmpLimitStop = 0.0;
                        return;
                    }
                    if (offsetIndex == 2)
                    {
                        relAmpLimitStart = -28.0;
                        relAmpLimitStop = -20.0;
                        return;
                    }
                    if (offsetIndex == 3)
                    {
                        relAmpLimitStart = -40.0;
                        relAmpLimitStop = -28.0;
                        return;
                    }
                    return;
            }
        }

        /// <summary>
        /// Returns the highest sample in two windows, one per carrier, and writes that level flat
        /// across both windows of limTrace as the in-band part of the limit. The first window runs
        /// 101 to 179 MHz from the left edge of the span, and the second lies carrierSpacingMHz
        /// further right. That is 39 MHz either side of the points 140 and 140 + carrierSpacingMHz
        /// MHz in, which the span layout places carrierSpacingMHz/2 either side of the centre.
        /// deltaFreqMHz and carrierSpacingMHz must be set first.
        /// </summary>
        protected double FindSpectrumPeakRef(ArraySegmentEx<float> seg1Trace, ArraySegmentEx<float> seg2Trace, ArraySegmentEx<float> limTrace)
        {
            // -999 is the not-found sentinel. If both windows are empty or no sample exceeds it,
            // it comes back unchanged and the caller stops.
            double _refPower = -999;
            // Worked example with carrierSpacingMHz 160 and deltaFreqMHz 0.5: headIdx1 = 202,
            // tailIdx1 = 358, headIdx2 = 522, tailIdx2 = 678. Ceiling on each head and floor on
            // each tail keep both ends inside the window.
            int headIdx1 = (int)Math.Ceiling((80 + 21) / deltaFreqMHz);
            int tailIdx1 = (int)Math.Floor((159 + 20) / deltaFreqMHz);
            int headIdx2 = (int)Math.Ceiling((carrierSpacingMHz + 80 + 21) / deltaFreqMHz);
            int tailIdx2 = (int)Math.Floor((carrierSpacingMHz + 159 + 20) / deltaFreqMHz);
            // StdCCDF widens each window by 0.5 MHz at both ends, to 39.5 MHz either side of the
            // carrier point.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF)
            {
                headIdx1 = (int)Math.Ceiling((80 + 20.5) / deltaFreqMHz);
                tailIdx1 = (int)Math.Floor((159 + 20.5) / deltaFreqMHz);
                headIdx2 = (int)Math.Ceiling((carrierSpacingMHz + 80 + 20.5) / deltaFreqMHz);
                tailIdx2 = (int)Math.Floor((carrierSpacingMHz + 159 + 20.5) / deltaFreqMHz);
            }
            
            for (int idx = headIdx1; idx <= tailIdx1; idx++)
            {
                if (_refPower < seg1Trace[idx])
                {
                    _refPower = seg1Trace[idx];
                }
            }
            // seg2Trace is indexed from the same left edge as seg1Trace, so one full-span trace
            // can be passed for both.
            for (int idx = headIdx2; idx <= tailIdx2; idx++)
            {
                if (_refPower < seg2Trace[idx])
                {
                    _refPower = seg2Trace[idx];
                }
            }
            // The windows are filled only after both maxima are known, so both carry the same
            // level.
            for (int idx = headIdx1; idx <= tailIdx1; idx++)
            {
                limTrace[idx] = (float)_refPower;
            }
            for (int idx = headIdx2; idx <= tailIdx2; idx++)
            {
                limTrace[idx] = (float)_refPower;
            }
            return _refPower;
        }

        /// <summary>
        /// Builds and checks one offset's limit line when only the nearer carrier's line applies.
        /// Each bin from the offset's Two80StartFreqMHz to its Two80StopFreqMHz (both measured from
        /// the left span edge) gets refPower plus the start level plus the slant times the distance
        /// from the start. The same value goes to the mirror bin spectrumLength-1-idx, giving the
        /// upper edge the reflected limit. With calcLimit false, the existing limTrace values are
        /// checked instead of recomputed.
        /// </summary>
        protected void CalcLimitWithoutMerge(double refPower, int offsetIndex, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLimit = true)
        {
            int headIdx = (int)Math.Ceiling(Two80StartFreqMHz[offsetIndex] / deltaFreqMHz);
            int tailIdx = (int)Math.Floor(Two80StopFreqMHz[offsetIndex] / deltaFreqMHz);
            // Both worst deltas and their indices start at -999. If the index range is empty they
            // stay there, and a -999 delta can never beat the -999 starting value of the caller's
            // final scan.
            float worstDeltaLtOffset = -999.0f, worstDeltaUtOffset = -999.0f;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double limitPower = 0;
            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLimit)
                {
                    // Example: refPower -10, start level -20, slant -0.5 dB per MHz, bin 2 MHz
                    // past the start gives -10 - 20 - 1 = -31.
                    limitPower = refPower +
                        Two80StartLevel[offsetIndex] +
                        Two80Slant[offsetIndex] * (idx * deltaFreqMHz - Two80StartFreqMHz[offsetIndex]);
                    limTrace[idx] = (float)limitPower;
                    // Mirror bin: with spectrumLength 881, bin 202 maps to 678.
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPower;
                }
                else
                {
                    // The lower-side bin's limit also serves the upper-side comparison below,
                    // which relies on limTrace being mirrored.
                    limitPower = limTrace[idx];
                }
                // A positive delta means the measured trace is above the limit. The largest delta
                // on each side is kept together with its bin.
                double deltaPower = semTrace[idx] - limitPower;                
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPower;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }

            // Bins become Hz offsets from the span centre. With deltaFreqMHz 0.5 and totalSpanMHz
            // 440, bin 300 gives (150 - 220) × 1e6 = -7e7 Hz. Each offset owns four slots starting
            // at 4 × offsetIndex: lower frequency, lower delta, upper frequency, upper delta.
            double centerFreq = totalSpanMHz / 2;
            failPoints[(4 * offsetIndex)] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[(4 * offsetIndex + 1)] = worstDeltaLtOffset;
            failPoints[(4 * offsetIndex + 2)] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[(4 * offsetIndex + 3)] = worstDeltaUtOffset;        
        }

        /// <summary>
        /// Handles the ranges of offsets 0 and 1 when the offset-1 lines of the two carriers are
        /// summed near the centre. The single result is stored in offset 1's slots 4 to 7, and
        /// slots 0 to 3 are not written. The first loop runs from the reflection of
        /// Two80StartFreqMHz[0] up to the centre bin, power-summing the lower carrier's offset-1
        /// line with its reflection about the centre. The second loop covers offset 1's start up to
        /// that point with the lower line alone, and both loops update the same worst values.
        /// </summary>
        protected void CalcOffsetLimitMergeBBBA(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLimit = true)
        {
            // totalSpanMHz - Two80StartFreqMHz[0] is offset 0's start reflected about the span
            // centre.
            int headIdx = (int)Math.Ceiling((totalSpanMHz - Two80StartFreqMHz[0]) / deltaFreqMHz);
            // This is the centre bin; integer division rounds down when spectrumLength is even.
            int tailIdx = (spectrumLength - 1) / 2;
            double worstDeltaLtOffset = -999.0, worstDeltaUtOffset = -999.0;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double offsetPower0 = 0, offsetPower1 = 0, limitPowerMerge=0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLimit)
                {
                    // offsetPower1 equals offsetPower0 evaluated at the reflected frequency
                    // totalSpanMHz - f, so it is the upper carrier's line seen from the lower
                    // side.
                    offsetPower0 = Two80Slant[1] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[1] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    // The two lines are summed in linear power and converted back to dB. Two lines
                    // both at -20 give -20 + 10·log10(2) ≈ -16.99, so the merged limit is never
                    // below the higher of the two.
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }

            // The second range ends just below where the first began, so no bin is checked twice.
            // If offset 1's start lies past that point, the loop runs zero times.
            tailIdx = headIdx - 1;
            headIdx = (int)Math.Ceiling(Two80StartFreqMHz[1] / deltaFreqMHz);
            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLimit)
                {
                    limitPowerMerge = refPower + Two80Slant[1] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            // Results go to slots 4 to 7, the same offset-1 slots that CalcLimitWithoutMerge would
            // use.
            double centerFreq = totalSpanMHz / 2;
            failPoints[4] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[5] = (float)worstDeltaLtOffset;
            failPoints[6] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[7] = (float)worstDeltaUtOffset;          
        }

        /// <summary>
        /// Merged offset-1 limit over the whole range from offset 1's start to the centre bin. It
        /// sums the lower carrier's line with its reflection, as in CalcOffsetLimitMergeBBBA, but
        /// has no separate unmerged range. The result goes to offset 1's slots 4 to 7, and calcLim
        /// false re-checks the existing limits.
        /// </summary>
        protected void CalcOffsetLimitMergeBB(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLim = true)
        {

            int headIdx = (int)Math.Ceiling(Two80StartFreqMHz[1] / deltaFreqMHz);
            int tailIdx = (spectrumLength - 1) / 2;
            float worstDeltaLtOffset = -999.0f, worstDeltaUtOffset = -999.0f;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double offsetPower0 = 0, offsetPower1 = 0, limitPowerMerge=0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    offsetPower0 = Two80Slant[1] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[1] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            double centerFreq = totalSpanMHz / 2;
            failPoints[4] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[5] = (float)worstDeltaLtOffset;
            failPoints[6] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[7] = (float)worstDeltaUtOffset;
        }

        /// <summary>
        /// Merged limit for offset 2's slots 8 to 11. The lower line uses Two80Slant[2] anchored at
        /// offset 1's start frequency and level, and the reflected line uses Two80Slant[1]. The
        /// first loop runs from the reflected offset-0 start to offset 1's start. The second loop
        /// covers offset 2's start up to just below that, using the lower line alone. The caller
        /// runs this after CalcOffsetLimitMergeBB, so on any bin both methods write, this method's
        /// limit is the one kept.
        /// </summary>
        protected void CalcOffsetLimitMergeCBCA(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLim = true)
        {
            int headIdx = (int)Math.Ceiling((totalSpanMHz - Two80StartFreqMHz[0]) / deltaFreqMHz);
            // Floor keeps the range at or below offset 1's start. The range can be empty when the
            // reflected offset-0 start lies beyond it.
            int tailIdx = (int)Math.Floor(Two80StartFreqMHz[1] / deltaFreqMHz);
            double worstDeltaLtOffset = -999.0, worstDeltaUtOffset = -999.0;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double offsetPower0 = 0, offsetPower1 = 0, limitPowerMerge=0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    offsetPower0 = Two80Slant[2] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[1] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            // Same hand-off as in CalcOffsetLimitMergeBBBA, but the lower bound of the second
            // range is offset 2's start.
            tailIdx = headIdx - 1;
            headIdx = (int)Math.Ceiling(Two80StartFreqMHz[2] / deltaFreqMHz);
            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    // The single lower line here keeps the same anchor as offsetPower0 above, so
                    // the limit is continuous in form across the two loops.
                    limitPowerMerge = refPower + Two80Slant[2] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            double centerFreq = totalSpanMHz / 2;
            failPoints[8] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[9] = (float)worstDeltaLtOffset;
            failPoints[10] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[11] = (float)worstDeltaUtOffset;         
        }

        /// <summary>
        /// Merged offset-2 limit over offset 2's own range, from its start bin to its stop bin. It
        /// uses the same two lines as the first loop of CalcOffsetLimitMergeCBCA and takes that
        /// method's place for spacings of 160 to 161 MHz (11ax) or 160 to 160.5 MHz (StdCCDF).
        /// Results go to slots 8 to 11.
        /// </summary>
        protected void CalcOffsetLimitMergeCB(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLim = true)
        {
            int headIdx = (int)Math.Ceiling(Two80StartFreqMHz[2] / deltaFreqMHz);
            int tailIdx = (int)Math.Floor(Two80StopFreqMHz[2] / deltaFreqMHz);
            float worstDeltaLtOffset = -999.0f, worstDeltaUtOffset = -999.0f;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double offsetPower0 = 0, offsetPower1 = 0, limitPowerMerge=0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    offsetPower0 = Two80Slant[2] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[1] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            double centerFreq = totalSpanMHz / 2;
            failPoints[8] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[9] = (float)worstDeltaLtOffset;
            failPoints[10] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[11] = (float)worstDeltaUtOffset;         
        }

        /// <summary>
        /// Merged offset-2 limit built in two pieces. From the reflected offset-1 start to the
        /// centre bin, both lines use Two80Slant[2], so the limit is symmetric about the centre.
        /// From offset 2's start up to just below that, the reflected line falls back to
        /// Two80Slant[1]. Both loops feed one worst value per side into slots 8 to 11; the slots
        /// for offsets 0 and 1 are not written.
        /// </summary>
        protected void CalcOffsetLimitMergeCCCB(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLim = true)
        {
            int headIdx = (int)Math.Ceiling((totalSpanMHz - Two80StartFreqMHz[1]) / deltaFreqMHz);
            int tailIdx = (spectrumLength - 1) / 2;
            double worstDeltaLtOffset = -999.0, worstDeltaUtOffset = -999.0;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double offsetPower0 = 0, offsetPower1 = 0, limitPowerMerge=0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    offsetPower0 = Two80Slant[2] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[2] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            // Hand-off between the two pieces: bins below the first loop's start, down to offset
            // 2's start, are handled next.
            tailIdx = headIdx - 1;
            headIdx = (int)Math.Ceiling(Two80StartFreqMHz[2] / deltaFreqMHz);
            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    offsetPower0 = Two80Slant[2] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[1] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }
            double centerFreq = totalSpanMHz / 2;
            failPoints[8] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[9] = (float)worstDeltaLtOffset;
            failPoints[10] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[11] = (float)worstDeltaUtOffset;
        }

        /// <summary>
        /// Merged offset-2 limit from offset 2's start to the centre bin, with Two80Slant[2] on
        /// both lines. This is the first piece of CalcOffsetLimitMergeCCCB applied over the whole
        /// range, and results go to slots 8 to 11.
        /// </summary>
        protected void CalcOffsetLimitMergeCC(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLim = true)
        {
            int headIdx = (int)Math.Ceiling(Two80StartFreqMHz[2] / deltaFreqMHz);
            int tailIdx = (spectrumLength - 1) / 2;
            double worstDeltaLtOffset = -999.0, worstDeltaUtOffset = -999.0;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double offsetPower0 = 0, offsetPower1 = 0, limitPowerMerge=0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    offsetPower0 = Two80Slant[2] * (idx * deltaFreqMHz - Two80StartFreqMHz[1]) +
                        Two80StartLevel[1];
                    offsetPower1 = -Two80Slant[2] * (idx * deltaFreqMHz - (totalSpanMHz - Two80StartFreqMHz[1])) +
                        Two80StartLevel[1];
                    limitPowerMerge = refPower + 10 * Math.Log10(Math.Pow(10, offsetPower0 / 10) + Math.Pow(10, offsetPower1 / 10));
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }

            double centerFreq = totalSpanMHz / 2;
            failPoints[8] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[9] = (float)worstDeltaLtOffset;
            failPoints[10] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[11] = (float)worstDeltaUtOffset;         
        }

        /// <summary>
        /// Unlike the other helpers here, it adds no second line. From offset 3's start to the
        /// centre bin, the limit is the lower carrier's offset-3 line alone, built from
        /// Two80StartFreqMHz[3], Two80Slant[3] and Two80StartLevel[3]. Results go to offset 3's
        /// slots 12 to 15.
        /// </summary>
        protected void CalcOffsetLimitMergeDD(double refPower, int spectrumLength, ArraySegmentEx<float> semTrace, ArraySegmentEx<float> limTrace, ArraySegmentEx<float> failPoints, bool calcLim = true)
        {
            int headIdx = (int)Math.Ceiling(Two80StartFreqMHz[3] / deltaFreqMHz);
            int tailIdx = (spectrumLength - 1) / 2;
            float worstDeltaLtOffset = -999.0f, worstDeltaUtOffset = -999.0f;
            int worstDeltaLtOffsetFreqIdx = -999, worstDeltaUtOffsetFreqIdx = -999;
            double limitPowerMerge = 0;

            for (int idx = headIdx; idx <= tailIdx; idx++)
            {
                if (calcLim)
                {
                    limitPowerMerge = refPower + Two80Slant[3] * (idx * deltaFreqMHz - Two80StartFreqMHz[3]) +
                        Two80StartLevel[3];
                    limTrace[idx] = (float)limitPowerMerge;
                    limTrace[(spectrumLength - 1 - idx)] = (float)limitPowerMerge;
                }
                else
                {
                    limitPowerMerge = limTrace[idx];
                }
                double deltaPower = semTrace[idx] - limitPowerMerge;
                if (deltaPower > worstDeltaLtOffset)
                {
                    worstDeltaLtOffset = (float)deltaPower;
                    worstDeltaLtOffsetFreqIdx = idx;
                }
                deltaPower = semTrace[(spectrumLength - 1 - idx)] - limitPowerMerge;
                if (deltaPower > worstDeltaUtOffset)
                {
                    worstDeltaUtOffset = (float)deltaPower;
                    worstDeltaUtOffsetFreqIdx = (spectrumLength - 1 - idx);
                }
            }

            double centerFreq = totalSpanMHz / 2;
            failPoints[12] = (float)((worstDeltaLtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[13] = (float)worstDeltaLtOffset;
            failPoints[14] = (float)((worstDeltaUtOffsetFreqIdx * deltaFreqMHz - centerFreq) * 1000000);
            failPoints[15] = (float)worstDeltaUtOffset;
        }

        /// <summary>
        /// Fills m_semRelLimitVCopy and m_semFailedPoints from m_semSpectrumVCopy, then sets
        /// semWorstDeltaLimit, semWorstDeltaFreq and semFailed. spectrumLength must be at least 2
        /// for a finite bin width, and every trace must cover bins 0 to spectrumLength - 1, because
        /// the helpers index both ends.
        /// </summary>
        private void CreateRelativeLimitTraceForTwo80M(int spectrumLength)
        {
            // Segment frequencies are in Hz, and 1e-6 turns them into MHz. The span adds 140 MHz
            // beyond each carrier: a spacing of 160 gives a 440 MHz span, and 881 points give 0.5
            // MHz bins.
            carrierSpacingMHz = Math.Abs(m_segment1Frequency.Value - m_segment2Frequency.Value) * 1.0E-6;
            totalSpanMHz = carrierSpacingMHz + 280;
            deltaFreqMHz = totalSpanMHz / (spectrumLength - 1);

            double refPower = FindSpectrumPeakRef(m_semSpectrumVCopy, m_semSpectrumVCopy, m_semRelLimitVCopy);
            // An exact comparison works because -999 is returned untouched when no sample beats
            // it. Returning here leaves everything except the two peak windows, which now hold
            // -999, including the fail points and semFailed, as they were before the call.
            if (refPower == -999)
            {
                return;
            }

            // The ac tables are the default, and StdCCDF switches to the ax tables.
            Two80StartFreqMHz = acTwo80StartFreqMHz;
            Two80StopFreqMHz = acTwo80StopFreqMHz;
            Two80Slant = acTwo80Slant;
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF)
            {
                Two80StartFreqMHz = axTwo80StartFreqMHz;
                Two80StopFreqMHz = axTwo80StopFreqMHz;
                Two80Slant = axTwo80Slant;
            }

            // Offset 0 is made to end at the centre of the current span. The write goes into
            // whichever table was just selected.
            Two80StopFreqMHz[0] = totalSpanMHz / 2;

            // No merging at 240 MHz or more: offsets 0 to 8 are each computed on their own.
            if (carrierSpacingMHz >= 240)
            {
                for (int i = 0; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }
            else if (carrierSpacingMHz >= 200 && carrierSpacingMHz < 240)
            {
                // From 200 to 240 MHz, offsets 0 and 1 are handled in one call, leaving offsets 2
                // to 8 unmerged.
                CalcOffsetLimitMergeBBBA(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                for (int i = 2; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std802_11ax && carrierSpacingMHz >= 161.0 && carrierSpacingMHz < 200)
                    || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF && carrierSpacingMHz >= 160.5 && carrierSpacingMHz < 200))
            {
                // Covers 161 to 200 MHz for 11ax or 160.5 to 200 for StdCCDF: offset 1 comes from
                // BB and offset 2 from CBCA. StdCCDF's bounds here and below sit half a MHz lower,
                // in step with its wider peak windows.
                CalcOffsetLimitMergeBB(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                CalcOffsetLimitMergeCBCA(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std802_11ax && carrierSpacingMHz >= 160.0 && carrierSpacingMHz < 161)
                    || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF && carrierSpacingMHz >= 160.0 && carrierSpacingMHz < 160.5))
            {
                // A narrow band at 160 MHz (1 MHz wide for 11ax, 0.5 MHz for StdCCDF) uses CB in
                // place of CBCA.
                CalcOffsetLimitMergeBB(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                CalcOffsetLimitMergeCB(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std802_11ax && carrierSpacingMHz > 121 && carrierSpacingMHz < 160)
                    || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF && carrierSpacingMHz > 120.5 && carrierSpacingMHz < 160))
            {
                // Above 121 (11ax) or 120.5 (StdCCDF) and below 160, one call handles offset 2,
                // and slots for offsets 0 and 1 are not written in this branch.
                CalcOffsetLimitMergeCCCB(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std802_11ax && carrierSpacingMHz > 82 && carrierSpacingMHz <= 121)
                    || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF && carrierSpacingMHz > 81 && carrierSpacingMHz <= 120.5))
            {
                // Because of <=, a spacing of exactly 121 or 120.5 falls here. Example: 11ax at
                // 100 MHz spacing runs CC, then offsets 3 to 8.
                CalcOffsetLimitMergeCC(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                for (int i = 3; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }
            else if (((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Std802_11ax && carrierSpacingMHz >= 78 && carrierSpacingMHz <= 82)
                    || ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.StdCCDF && carrierSpacingMHz >= 79 && carrierSpacingMHz <= 81))
            {
                // 78 to 82 (11ax) or 79 to 81 (StdCCDF), inclusive: offset 3 comes from DD, then
                // offsets 4 to 8. Smaller spacings, and any standard other than 11ax or StdCCDF
                // below 200 MHz, match no branch and compute no offsets.
                CalcOffsetLimitMergeDD(refPower, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                for (int i = 4; i < 9; i++)
                {
                    CalcLimitWithoutMerge(refPower, i, spectrumLength, m_semSpectrumVCopy, m_semRelLimitVCopy, m_semFailedPoints);
                }
            }

            // Scans each (frequency, delta) pair for the largest delta, counting lower and upper
            // sides as separate pairs. Pairs whose frequency is exactly -999 are skipped. Strict <
            // keeps the first of equal deltas, so lower offsets and lower sides win ties.
            semWorstDeltaLimit = -999.0;
            semWorstDeltaFreq = -999.0;
            for (int i = 0; i < (SEM_OFFSET_NUMBER_TWO80M - 2); i++)
            {
                if (m_semFailedPoints[2 * i] != -999 && semWorstDeltaLimit < m_semFailedPoints[2 * i + 1])
                {
                    semWorstDeltaFreq = m_semFailedPoints[2 * i];
                    semWorstDeltaLimit = m_semFailedPoints[2 * i + 1];
                }
            }
            // Any delta above zero, meaning the trace is above its limit somewhere, sets the fail
            // flag. A delta of exactly 0 passes, and if no pair was taken, the -999 starting value
            // also passes.
            if (semWorstDeltaLimit > 0)
            {
                semFailed = 1.0;
            }
            else
            {
                semFailed = 0.0;
            }
        }
    }
}
