/*
 * Keeps running max-hold and min-hold copies of successive float traces and publishes them as
 * trace values; the GSM variant also cuts out the selected slot's samples for the ModAcc and
 * ModAccMs modes, or publishes a single NaN there when no valid slice exists. Both update methods
 * share the hold buffers m_MaxHold_IQ_dBm and m_MinHold_IQ_dBm, each paired with a _Copy buffer
 * that goes along with it to ListValueUtil.CopyAndGetSAListValue. The selected-slot slice reads
 * m_GsmSelectedSlotStartPoint and m_GsmSelectedSlotStopPoint, so these must hold the current slot
 * before the GSM update runs. The file also chooses the GSM limit-mask reference power and region
 * parameter table, and defines a running average with a capped sample count.
 */
using System;

using Agilent.Common.MemoryManager;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Types;
using Agilent.SAPhysics;

using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT {
    public partial class ResultsGenerator {
        ///////////////////////////////////////////////////////////
        private void ConvertToSqrRoot(ArraySegmentEx<float> input, ArraySegmentEx<float> output) {
            // Element-wise square root into output, which is first resized to the input length;
            // for example 4.0 becomes 2.0, and a negative input gives NaN.
            int size = input.Length;
            output.Resize(size);
            for (int i = 0; i < size; i++) {
                output[i] = (float)Math.Sqrt(input[i]);
            }
        }

        /// <summary>
        /// Folds one new trace into the enabled hold buffers and republishes them; initialize=true
        /// restarts each enabled hold from this input instead of merging it.
        /// </summary>
        private void UpdateMaxMinHoldTrace(ArraySegmentEx<float> input, bool initialize) {
            if (m_MaxHoldState.Value) { // Max
                // A length mismatch, as on the first call or after the trace length changes, also
                // restarts the hold from this input, whatever initialize says.
                if (m_MaxHold_IQ_dBm.Length != input.Length) {
                    m_MaxHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_MaxHold_IQ_dBm, 0);
                } else {
                    if (initialize) {
                        input.CopyTo(m_MaxHold_IQ_dBm, 0);
                    }
                }
            }
            if (m_MinHoldState.Value) { // Min
                if (m_MinHold_IQ_dBm.Length != input.Length) {
                    m_MinHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_MinHold_IQ_dBm, 0);
                } else {
                    if (initialize) {
                        input.CopyTo(m_MinHold_IQ_dBm, 0);
                    }
                }
            }

            if (m_MaxHoldState.Value || m_MinHoldState.Value) {
                // Merging is skipped on initialize because the hold buffers already equal the
                // input, so the loop could change nothing.
                if (!initialize) {
                    for (int i = 0; i < input.Length; i++) {
                        // Per-point peak and trough tracking: with a held max of 3.0 and input 5.0
                        // the max becomes 5.0, while a held min of 3.0 stays. A NaN input compares
                        // false both ways and never replaces a held value.
                        if (m_MaxHoldState.Value && m_MaxHold_IQ_dBm[i] < input[i]) {
                            m_MaxHold_IQ_dBm[i] = input[i];
                        }
                        if (m_MinHoldState.Value && m_MinHold_IQ_dBm[i] > input[i]) {
                            m_MinHold_IQ_dBm[i] = input[i];
                        }
                    }
                }

                if (m_MaxHoldState.Value) {
                    // Publishing happens on every call while a hold is enabled, including
                    // initialize calls, so the trace always shows the current buffer.
                    m_MaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MaxHold_IQ_dBm, m_MaxHold_IQ_dBm_Copy);
                }

                if (m_MinHoldState.Value) {
                    m_MinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MinHold_IQ_dBm, m_MinHold_IQ_dBm_Copy);
                }

            }
        }

        /// <summary>
        /// Same seeding and merging as UpdateMaxMinHoldTrace, plus upkeep of the selected-slot hold
        /// traces in ModAcc and ModAccMs modes.
        /// </summary>
        private void UpdateMaxMinHoldTraceGsm(ArraySegmentEx<float> input, bool initialize) {
            if (m_MaxHoldState.Value) { // Max
                if (m_MaxHold_IQ_dBm.Length != input.Length) {
                    m_MaxHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_MaxHold_IQ_dBm, 0);
                } else {
                    if (initialize) {
                        input.CopyTo(m_MaxHold_IQ_dBm, 0);
                    }
                }
            }
            if (m_MinHoldState.Value) { // Min
                if (m_MinHold_IQ_dBm.Length != input.Length) {
                    m_MinHold_IQ_dBm.Resize(input.Length);
                    input.CopyTo(m_MinHold_IQ_dBm, 0);
                } else {
                    if (initialize) {
                        input.CopyTo(m_MinHold_IQ_dBm, 0);
                    }
                }
            }

            if (m_MaxHoldState.Value || m_MinHoldState.Value) {
                if (!initialize) {
                    for (int i = 0; i < input.Length; i++) {
                        if (m_MaxHoldState.Value && m_MaxHold_IQ_dBm[i] < input[i]) {
                            m_MaxHold_IQ_dBm[i] = input[i];
                        }
                        if (m_MinHoldState.Value && m_MinHold_IQ_dBm[i] > input[i]) {
                            m_MinHold_IQ_dBm[i] = input[i];
                        }
                    }
                }

                if (m_MaxHoldState.Value) {
                    m_MaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MaxHold_IQ_dBm, m_MaxHold_IQ_dBm_Copy);
                }

                if (m_MinHoldState.Value) {
                    m_MinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MinHold_IQ_dBm, m_MinHold_IQ_dBm_Copy);
                }

                // Only these two modes have selected-slot traces; in any other mode they are left
                // as they were.
                switch (m_MeasMode) {
                    case MeasMode.ModAcc:
                    case MeasMode.ModAccMs:
                        UpdateSelectedMaxMinHoldTraceGsm();
                        break;
                }
            } else {
                // This branch runs only when both holds are off, so both tests below pass and both
                // selected traces become a single NaN.
                switch (m_MeasMode) {
                    case MeasMode.ModAcc:
                    case MeasMode.ModAccMs:
                        if (!m_MaxHoldState.Value) {
                            SetInvalidSelectedMaxHoldTrace();
                        }
                        if (!m_MinHoldState.Value) {
                            SetInvalidSelectedMinHoldTrace();
                        }
                        break;
                }
            }
        }

        private void UpdateSelectedMaxMinHoldTraceGsm() {
            // The slot bounds are inclusive: start 10 and stop 19 give 10 samples. If stop is less
            // than start, the count is zero or negative.
            int numberOfSelectedSlotSampleIQ = m_GsmSelectedSlotStopPoint - m_GsmSelectedSlotStartPoint + 1;

            if (m_MaxHoldState.Value) {
                // Takes the slice only when it is non-empty and lies wholly inside the hold
                // buffer. Otherwise the selected trace is marked invalid, so it never shows stale
                // or out-of-range data.
                if (numberOfSelectedSlotSampleIQ > 0 && m_GsmSelectedSlotStartPoint >= 0 && m_GsmSelectedSlotStopPoint < m_MaxHold_IQ_dBm.Count) {
                    m_SelectedMaxHold_IQ_dBm.Resize(numberOfSelectedSlotSampleIQ);
                    for (int i = 0; i < numberOfSelectedSlotSampleIQ; i++) {
                        // Index i of the slice maps to hold index start+i, so with start 10,
                        // element 0 receives hold sample 10.
                        m_SelectedMaxHold_IQ_dBm[i] = m_MaxHold_IQ_dBm[m_GsmSelectedSlotStartPoint + i];
                    }
                    m_SelectedMaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedMaxHold_IQ_dBm, m_SelectedMaxHold_IQ_dBm_Copy);
                } else {
                    SetInvalidSelectedMaxHoldTrace();
                }
            } else {
                SetInvalidSelectedMaxHoldTrace();
            }

            if (m_MinHoldState.Value) {
                if (numberOfSelectedSlotSampleIQ > 0 && m_GsmSelectedSlotStartPoint >= 0 && m_GsmSelectedSlotStopPoint < m_MinHold_IQ_dBm.Count) {
                    m_SelectedMinHold_IQ_dBm.Resize(numberOfSelectedSlotSampleIQ);
                    for (int i = 0; i < numberOfSelectedSlotSampleIQ; i++) {
                        m_SelectedMinHold_IQ_dBm[i] = m_MinHold_IQ_dBm[m_GsmSelectedSlotStartPoint + i];
                    }
                    m_SelectedMinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedMinHold_IQ_dBm, m_SelectedMinHold_IQ_dBm_Copy);
                } else {
                    SetInvalidSelectedMinHoldTrace();
                }
            } else {
                SetInvalidSelectedMinHoldTrace();
            }
        }

        /// <summary>
        /// Republishes the current hold buffers without merging new data or touching the
        /// selected-slot traces.
        /// </summary>
        private void PublishMaxMinHoldTraceGsm() {
            if (m_MaxHoldState.Value || m_MinHoldState.Value) {
                if (m_MaxHoldState.Value) {
                    m_MaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MaxHold_IQ_dBm, m_MaxHold_IQ_dBm_Copy);
                }

                if (m_MinHoldState.Value) {
                    m_MinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_MinHold_IQ_dBm, m_MinHold_IQ_dBm_Copy);
                }
            }
        }

        /// <summary>
        /// A one-element array holding NaN is the invalid marker. Resizing happens only when the
        /// length is not already 1, and the marker is published straight away.
        /// </summary>
        private void SetInvalidSelectedMaxHoldTrace() {
            if (m_SelectedMaxHold_IQ_dBm.Length != 1) {
                m_SelectedMaxHold_IQ_dBm.Resize(1);
            }
            m_SelectedMaxHold_IQ_dBm[0] = float.NaN;
            m_SelectedMaxHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedMaxHold_IQ_dBm, m_SelectedMaxHold_IQ_dBm_Copy);
        }

        private void SetInvalidSelectedMinHoldTrace() {
            if (m_SelectedMinHold_IQ_dBm.Length != 1) {
                m_SelectedMinHold_IQ_dBm.Resize(1);
            }
            m_SelectedMinHold_IQ_dBm[0] = float.NaN;
            m_SelectedMinHoldTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedMinHold_IQ_dBm, m_SelectedMinHold_IQ_dBm_Copy);
        }

        /// <summary>
        /// Same single-NaN invalid marker, applied to the selected upper limit mask trace.
        /// </summary>
        private void SetInvalidSelectedUpperLimitMaskTrace() {
            if (m_SelectedUpperLimitMaskArray.Length != 1) {
                m_SelectedUpperLimitMaskArray.Resize(1);
            }
            m_SelectedUpperLimitMaskArray[0] = float.NaN;
            m_SelectedUpperLimitMaskTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedUpperLimitMaskArray, m_SelectedUpperLimitMaskArray_Copy);
        }

        /// <summary>
        /// Same single-NaN invalid marker, applied to the selected lower limit mask trace.
        /// </summary>
        private void SetInvalidSelectedLowerLimitMaskTrace() {
            if (m_SelectedLowerLimitMaskArray.Length != 1) {
                m_SelectedLowerLimitMaskArray.Resize(1);
            }
            m_SelectedLowerLimitMaskArray[0] = float.NaN;
            m_SelectedLowerLimitMaskTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_SelectedLowerLimitMaskArray, m_SelectedLowerLimitMaskArray_Copy);
        }

        /// <summary>
        /// In auto mode, the reference is the measured power of the burst at currentBurstIndex,
        /// taken from the array chosen by maskRefPowerType, plus maskRefOffset. For example, a
        /// midamble power of -10.0 with an offset of 2.0 gives -8.0. In manual mode, maskRefPower
        /// is returned as is and the offset is not applied.
        /// </summary>
        private float calcGsmAbsRefPower(int currentBurstIndex, GsmMaskRefPowerType maskRefPowerType, double maskRefPower, double maskRefOffset, bool maskRefPowerAuto) {
            double RefPower;
            if (maskRefPowerAuto) { // Set limit mask using auto reference tracking mode.
                int burstFoundIndex = (int)m_BurstFoundIndexMap[currentBurstIndex];
                if (maskRefPowerType == GsmMaskRefPowerType.MidambleMode) {
                    RefPower = m_AbsMidamblePwrInReferenceRegionArray[currentBurstIndex] + maskRefOffset;
                } else if (maskRefPowerType == GsmMaskRefPowerType.BurstMode) {
                    RefPower = m_EstiCarrierPwrInReferenceRegionArray[currentBurstIndex] + maskRefOffset;
                } else if (maskRefPowerType == GsmMaskRefPowerType.TailBitsMode) {
                    RefPower = m_AbsTailBitsPwrInReferenceRegionArray[currentBurstIndex] + maskRefOffset;
                } else {
                    // Any type other than midamble, burst or tail bits uses the plain absolute
                    // power in the reference region.
                    RefPower =  m_AbsPwrInReferenceRegionArray[currentBurstIndex] + maskRefOffset;
                }
            } else { // Set limit mask using manual reference power mode.
                RefPower = maskRefPower;
            }

            // Worked in double, then narrowed to float for the mask arithmetic.
            return (float)RefPower;
        }

        /// <summary>
        /// Slot-indexed counterpart of calcGsmAbsRefPower, reading the SlotBase arrays at slotIndex
        /// with the same type selection and the same manual-mode rule.
        /// </summary>
        private float calcGsmAbsRefPowerSlotBasis(int slotIndex, GsmMaskRefPowerType maskRefPowerType, double maskRefPower, double maskRefOffset, bool maskRefPowerAuto) {
            double RefPower;
            if (maskRefPowerAuto) { // Set limit mask using auto reference tracking mode.
                if (maskRefPowerType == GsmMaskRefPowerType.MidambleMode) {
                    RefPower = m_AbsMidamblePwrInReferenceRegionSlotBaseArray[slotIndex] + maskRefOffset;
                } else if (maskRefPowerType == GsmMaskRefPowerType.BurstMode) {
                    RefPower = m_EstiCarrierPwrInReferenceRegionSlotBaseArray[slotIndex] + maskRefOffset;
                } else if (maskRefPowerType == GsmMaskRefPowerType.TailBitsMode) {
                    RefPower = m_AbsTailBitsPwrInReferenceRegionSlotBaseArray[slotIndex] + maskRefOffset;
                } else {
                    RefPower = m_AbsPwrInReferenceRegionSlotBaseArray[slotIndex] + maskRefOffset;
                }
            } else { // Set limit mask using manual reference power mode.
                RefPower = maskRefPower;
            }

            return (float)RefPower;
        }

        /// <summary>
        /// Picks a region parameter table by burstModeInt only for a Standard mask with Normal
        /// sync. Every other mask or sync combination uses m_RegionParameterList, and an unmatched
        /// burstModeInt uses the Unknown table. regionIndex must be valid for whichever table is
        /// chosen.
        /// </summary>
        private RegionParameters getGsmRegionParams(int regionIndex, int burstModeInt, LimitMaskType limitMaskType, GsmBurstSyncType syncType) {
            RegionParameters regionParams;

            if (limitMaskType == LimitMaskType.Standard && syncType == GsmBurstSyncType.Normal) {
                switch (burstModeInt) {
                    case 33:
                        regionParams = (RegionParameters)m_RegionParameterListForEdge[regionIndex];
                        break;

                    case 65:
                        regionParams = (RegionParameters)m_RegionParameterListForQam16Normal[regionIndex];
                        break;

                    case 129:
                        regionParams = (RegionParameters)m_RegionParameterListForQam32Normal[regionIndex];
                        break;

                    case 1025:
                        regionParams = (RegionParameters)m_RegionParameterListForAQpskNormal[regionIndex];
                        break;

                    case 768:
                        regionParams = (RegionParameters)m_RegionParameterListForQpsk[regionIndex];
                        break;

                    case 17:
                        regionParams = (RegionParameters)m_RegionParameterListForGmsk[regionIndex];
                        break;

                    case 4:
                    case 2:
                        regionParams = (RegionParameters)m_RegionParameterList[regionIndex];
                        break;
                        
                    case 320:
                        regionParams = (RegionParameters)m_RegionParameterListForQam16Hsr[regionIndex];
                        break; 

                    case 384:
                        regionParams = (RegionParameters)m_RegionParameterListForQam32Hsr[regionIndex];
                        break; 

                    default:
                        regionParams = (RegionParameters)m_RegionParameterListForUnknown[regionIndex];
                        break; 
                }
            } else {
                regionParams = (RegionParameters)m_RegionParameterList[regionIndex];
            }

            return regionParams;
        }

        /// <summary>
        /// Running mean whose effective sample count is capped at MaxCount. Before the cap it is
        /// the plain mean: 10 then 20 give 15. After the cap, each new value carries a fixed weight
        /// of 1/MaxCount.
        /// </summary>
        private struct AvgValue {
            private int _count;
            private int _maxCount;
            private double _avgVal;

            public int Count {
                get { return _count; }
                private set {
                    // Clamping here keeps Count from ever exceeding MaxCount, including after the
                    // increment in setValue.
                    if (value > MaxCount) {
                        _count = MaxCount;
                    } else {
                        _count = value;
                    }
                }
            }
            public int MaxCount {
                get { return _maxCount; }
                set {
                    _maxCount = value;
                    // Lowering MaxCount below the current Count shrinks Count, so later values
                    // weigh more: Count 8 with a new MaxCount of 4 becomes 4.
                    if (Count > _maxCount) {
                        Count = _maxCount;
                    }
                }
            }

            public double Value {
                get { return _avgVal; }
            }

            /// <summary>
            /// Depends on MaxCount being at least 1, because Count is clamped to MaxCount and then
            /// used as the divisor.
            /// </summary>
            public void setValue(double value) {
                Count += 1;
                // Before the cap, Count-1 is the previous count, which makes this an exact mean.
                // At the cap Count stays N: with N=4, an average of 10 and a new value of 30 give
                // (10*3+30)/4 = 15.
                _avgVal = (_avgVal * (Count - 1) + value) / Count;
            }

            /// <summary>
            /// MaxCount is set before the update, so the new cap already applies to this sample.
            /// </summary>
            public void setValue(double value, int maxCount) {
                MaxCount = maxCount;
                setValue(value);
            }

            /// <summary>
            /// Resets the average and count but keeps MaxCount, so the next setValue starts a fresh
            /// mean under the same cap.
            /// </summary>
            public void initialize() {
                _avgVal = 0;
                _count = 0;
            }
        }

    };
};
