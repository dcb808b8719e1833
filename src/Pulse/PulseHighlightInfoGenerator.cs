/*
 * Builds the time spans that mark selected pulses, or parts of them, on a trace.
 * GenerateHighlightInfos reads each pulse's start and stop from list parameters chosen by the
 * part. It refreshes the cached sample interval, emitter IDs and analysis region settings through
 * UpdateCache, then yields spans. For frequency and phase analysis, triangular FM pulses yield two
 * slope spans and phase-coded pulses one span per chip; other pulses yield one span each. Region
 * spans are computed by PulseMeasurement.AdjustStartTime and AdjustStopTime from the cached
 * settings, so the cache must be filled before any span is built.
 */
namespace BriroDor.Measurements.Pulse {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    /// <summary>
    /// One highlight span: its times, the part it belongs to, a pulse or bit number for display,
    /// and an emitter ID.
    /// </summary>
    public class PulseHighlightInfo {
        public double StartTime {
            get;
            set;
        }

        public double StopTime {
            get;
            set;
        }

        public SelectedPulsesPart Part {
            get;
            set;
        }

        public int Number {
            get;
            set;
        }

        public bool IsNumberVisible {
            get;
            set;
        }

        /// <summary>
        /// When PART property is FrequencyPhaseAnalysis and Barker code was detected at the pulse
        /// it Represents the BarkerState( 1 or -1).
        /// Otherwise it's always 0.
        /// </summary>
        public int BarkerState {
            get;
            set;
        }

        /// <summary>
        /// If EmitterIds not found, then set -1.
        /// </summary>
        public int EmitterId {
            get;
            set;
        }
    }

    public class PulseHighlightInfoGenerator {
        /// <summary>
        /// Cache filled by UpdateCache on each run. The region fields are loaded only for ripple
        /// and frequency/phase parts; for other parts they keep earlier values, which those parts
        /// do not use.
        /// </summary>
        private double _sampleInterval;
        private float[] _emitterIds;
        private AnalysisRegionReference _reference;
        private double _measWidthRatio;
        private double _edgeStart;
        private double _edgeStop;

        public IDataDictionary Data { get; private set; }

        public PulseHighlightInfoGenerator(IDataDictionary data) {
            Data = data;
        }

        /// <summary>
        /// This is an iterator, so nothing, including the cache update, runs until the result is
        /// enumerated. startPulseNumber is one-based. Nothing is yielded when either time list is
        /// null or empty, or when the modulation list is too short to cover the last selected
        /// pulse.
        /// </summary>
        public IEnumerable<PulseHighlightInfo> GenerateHighlightInfos(ResultData resultData, int startPulseNumber, int selectedPulseCount, SelectedPulsesPart part, bool isNumberVisible, bool treatBarkerPhaseAsTop = false) {
            string startTimeDataKey, stopTimeDataKey;
            PulseMeasurement.GetStartStopTimeDataKey(out startTimeDataKey, out stopTimeDataKey, part, true);
            var startTimeData = Data.SafeGet<SAListParameter<float>>(startTimeDataKey).Value;
            var stopTimeData = Data.SafeGet<SAListParameter<float>>(stopTimeDataKey).Value;
            if (startTimeData?.Length >= 1 && stopTimeData?.Length >= 1) {
                UpdateCache(part);

                var pulseCount = startTimeData.Length;
                // Both ends are clamped to the last pulse. Example: with 5 pulses, start 4 and
                // count 3 give indices 3 to 4, so only pulses 4 and 5.
                var startPulseIndex = Math.Min(startPulseNumber - 1, pulseCount - 1);
                var stopPulseIndex = Math.Min(startPulseIndex + selectedPulseCount - 1, pulseCount - 1);

                var modulationData = Data.SafeGet<SAListParameterArray<float>>(DataKey.PulseTableResultArray)[(int)ResultType.ModulationType].Value;
                if (modulationData.Length <= stopPulseIndex) {
                    yield break;
                }

                var timeOffset = PulseMeasurement.GetAcquisitionTimeOffset(Data, resultData);
                var pulseNumberOffset = Data.SafeGetValue<int>(DataKey.PulseNumberOffset);
                for (var pulseIndex = startPulseIndex; pulseIndex <= stopPulseIndex; pulseIndex++) {
                    var emitterId = GetEmitterId(pulseIndex);
                    var isTopRegion = false;
                    if (part == SelectedPulsesPart.FrequencyPhaseAnalysis) {
                        var modulationType = modulationData[pulseIndex];
                        // Triangular FM pulses yield their slope spans and skip the single span
                        // built below.
                        if (modulationType == (int)PulseModulationTypes.TriangularFM) {
                            foreach (var triangularFMSlot in GetTriangularFMSlots(pulseIndex, startTimeData[pulseIndex], stopTimeData[pulseIndex])) {
                                triangularFMSlot.EmitterId = emitterId;
                                yield return triangularFMSlot;
                            }
                            continue;
                        }

                        // Modulation types from FsK upward are handled as phase-coded. With
                        // treatBarkerPhaseAsTop set, they get one span over the whole pulse top
                        // instead of per-chip spans.
                        if (modulationType >= (int)PulseModulationTypes.FsK) {
                            if (treatBarkerPhaseAsTop) {
                                isTopRegion = true;
                            } else {
                                // Chip numbers are shown only for the FsK and Barker code types.
                                var isSignVisible = modulationType == (int)PulseModulationTypes.FsK || modulationType == (int)PulseModulationTypes.BarkerCode;
                                foreach (var barkerCodeSlot in GetBarkerCodeSlots(pulseIndex, startTimeData[pulseIndex], stopTimeData[pulseIndex], isSignVisible)) {
                                    barkerCodeSlot.EmitterId = emitterId;
                                    yield return barkerCodeSlot;
                                }
                                continue;
                            }
                        }
                    }

                    double start;
                    double stop;
                    GetRegionStartStopTime(out start, out stop, startTimeData[pulseIndex], stopTimeData[pulseIndex], part, isTopRegion);
                    // Ordinary spans are shifted by the acquisition time offset and numbered with
                    // the pulse number offset added.
                    yield return new PulseHighlightInfo { StartTime = start + timeOffset, StopTime = stop + timeOffset, Part = part, Number = pulseIndex + 1 + pulseNumberOffset, IsNumberVisible = isNumberVisible, EmitterId = emitterId };
                }
            }
        }

        /// <summary>
        /// NaN, or an index beyond the emitter list, gives -1; otherwise the float is truncated to
        /// int.
        /// </summary>
        private int GetEmitterId(int pulseIndex) {
            return pulseIndex < _emitterIds.Length ? !float.IsNaN(_emitterIds[pulseIndex]) ? (int)_emitterIds[pulseIndex] : -1 : -1;
        }

        /// <summary>
        /// Ripple spans, and frequency/phase spans not marked as top, use the analysis region.
        /// Other parts and top-region spans cover the raw pulse start to stop.
        /// </summary>
        private void GetRegionStartStopTime(out double start, out double stop, double pulseStartTime, double pulseStopTime, SelectedPulsesPart part, bool isTopRegion) {
            if (part == SelectedPulsesPart.RippleAnalysis || (part == SelectedPulsesPart.FrequencyPhaseAnalysis && !isTopRegion)) {
                GetRegionStartStopTime(out start, out stop, pulseStartTime, pulseStopTime);
            } else {
                start = pulseStartTime;
                stop = pulseStopTime;
            }
        }

        /// <summary>
        /// Widths are stored as percent, so 80 becomes a ratio of 0.8. Parts other than ripple and
        /// frequency/phase return after reading only the sample interval and emitter IDs.
        /// </summary>
        private void UpdateCache(SelectedPulsesPart part) {
            _sampleInterval = Data.SafeGetValue<double>(DataKey.ActualSampleInterval);
            _emitterIds = (float[])Data.SafeGet<IListParameter>(DataKey.DetectedEmitterIdTraces).Value.ToArray();
            string refKey, widthKey, startKey, stopKey;
            if (part == SelectedPulsesPart.RippleAnalysis) {
                refKey = "DemodPulseRippleMeasReference";
                widthKey = "DemodPulseRippleMeasWidth";
                startKey = "DemodPulseRippleMeasEdgeStart";
                stopKey = "DemodPulseRippleMeasEdgeStop";
            } else if (part == SelectedPulsesPart.FrequencyPhaseAnalysis) {
                refKey = "DemodPulseFreqPhaseMeasReference";
                widthKey = "DemodPulseFreqPhaseMeasWidth";
                startKey = "DemodPulseFreqPhaseMeasEdgeStart";
                stopKey = "DemodPulseFreqPhaseMeasEdgeStop";
            } else {
                return;
            }

            _measWidthRatio = Data.SafeGetValue<double>(widthKey) / 100;
            _edgeStart = Data.SafeGetValue<double>(startKey);
            _edgeStop = Data.SafeGetValue<double>(stopKey);
            _reference = Data.SafeGetValue<AnalysisRegionReference>(refKey);
        }

        /// <summary>
        /// Narrows a pulse to its analysis region using the cached width ratio, edges, reference
        /// and sample interval.
        /// </summary>
        private void GetRegionStartStopTime(out double start, out double stop, double pulseStartTime, double pulseStopTime) {
            start = PulseMeasurement.AdjustStartTime(pulseStartTime, pulseStopTime, _measWidthRatio, _sampleInterval, _edgeStart, _reference);
            stop = PulseMeasurement.AdjustStopTime(pulseStartTime, pulseStopTime, _measWidthRatio, _sampleInterval, _edgeStop, _reference);
        }

        /// <summary>
        /// Splits a triangular FM pulse at its peak into rising and falling halves; the peak is the
        /// pulse middle shifted by the pulse's modulation offset. Each half is scaled about its
        /// center by the region width percent. Example: top 0 to 10, offset 1 and width 80 give a
        /// peak at 6, then spans 0.6 to 5.4 and 6.4 to 9.6. Starts are floored at 0 and stops
        /// capped at topStop.
        /// </summary>
        private IEnumerable<PulseHighlightInfo> GetTriangularFMSlots(int pulseIndex, double topStart, double topStop) {
            var middle = (topStart + topStop) / 2;
            var modulationOffset = Data.SafeGet<SAListParameter<float>>(DataKey.ModulationOffset).Value[pulseIndex];
            var peakPosition = middle + modulationOffset;

            var effectiveRange = Data.SafeGetValue<double>("DemodPulseFreqPhaseRegionMeasWidth") / 100;

            var segments = new[] {
                Tuple.Create((topStart + peakPosition) / 2, (peakPosition - topStart) * effectiveRange),
                Tuple.Create((peakPosition + topStop) / 2, (topStop - peakPosition) * effectiveRange)
            };

            return segments.Select(centerAndWidth => {
                var start = Math.Max(centerAndWidth.Item1 - centerAndWidth.Item2 / 2, 0);
                var stop = Math.Min(centerAndWidth.Item1 + centerAndWidth.Item2 / 2, topStop);
                return new PulseHighlightInfo {
                    StartTime = start,
                    StopTime = stop,
                    Part = SelectedPulsesPart.FrequencyPhaseAnalysis,
                    Number = pulseIndex + 1,
                    IsNumberVisible = true
                };
            });
        }

        /// <summary>
        /// Lays out chipCount chips of chipWidth, centered on the pulse middle shifted by the
        /// carrier phase; a NaN phase counts as 0. Each chip is trimmed to its central chip-width
        /// percent and clamped inside the pulse top. Example: a width of 1e-6 and 50 percent give
        /// offsets of 0.25e-6 and 0.75e-6 from each chip start. Number and BarkerState come from
        /// the chip's detected bit.
        /// </summary>
        private IEnumerable<PulseHighlightInfo> GetBarkerCodeSlots(int pulseIndex, double topStart, double topStop, bool isSignVisible) {
            var pulseTable = Data.SafeGet<SAListParameterArray<float>>(DataKey.PulseTableResultArray);
            int chipCount = (int)Math.Round(pulseTable[(int)ResultType.BarkerChipCount].Value[pulseIndex]);
            float chipWidth = pulseTable[(int)ResultType.BarkerChipWidth].Value[pulseIndex];
            float carrierPhase = pulseTable[(int)ResultType.BarkerCarrierPhase].Value[pulseIndex];
            long bits = GetDetectedBits(pulseTable, pulseIndex, chipCount);

            if (float.IsNaN(carrierPhase)) {
                carrierPhase = 0;
            }

            double effectiveRange = chipWidth * Data.SafeGetValue<double>("DemodPulseFreqPhaseChipMeasWidth") / 100;
            double startOffset = (chipWidth - effectiveRange) / 2;
            double stopOffset = (chipWidth + effectiveRange) / 2;

            double middle = (topStart + topStop) / 2;
            double topCenter = middle + carrierPhase;
            double chipRange = chipWidth * chipCount;
            double chipsFirst = topCenter - chipRange / 2;

            return Enumerable.Range(0, chipCount).Select(chipIndex => {
                double chipStart = chipsFirst + chipWidth * chipIndex;
                return new PulseHighlightInfo {
                    StartTime = Math.Max(chipStart + startOffset, topStart),
                    StopTime = Math.Min(chipStart + stopOffset, topStop),
                    Part = SelectedPulsesPart.FrequencyPhaseAnalysis,
                    Number = ReadDetectedBit(bits, chipIndex, chipCount),
                    IsNumberVisible = isSignVisible,
                    BarkerState = ReadDetectedBit(bits, chipIndex, chipCount) == 1 ? 1 : -1
                };
            });
        }

        /// <summary>
        /// The bit pattern is stored as a double split across two float entries per pulse, at
        /// 2*index and 2*index+1, and their raw bytes are joined back into that double. NaN or
        /// out-of-range values give -1, which as a long has every bit set, so each chip then reads
        /// 1. Convert.ToInt64 rounds to the nearest integer.
        /// </summary>
        private long GetDetectedBits(SAListParameterArray<float> pulseTable, int pulseIndex, int chipCount) {
            byte[] raw = new byte[8];
            BitConverter.GetBytes(pulseTable[(int)ResultType.BarkerDetectedBits].Value[pulseIndex * 2]).CopyTo(raw, index: 0);
            BitConverter.GetBytes(pulseTable[(int)ResultType.BarkerDetectedBits].Value[pulseIndex * 2 + 1]).CopyTo(raw, index: 4);
            double bits = BitConverter.ToDouble(raw, 0);

            // Overflow check
            if (double.IsNaN(bits) || bits < Int64.MinValue || Int64.MaxValue < bits) {
                return -1;
            }

            return Convert.ToInt64(bits);
        }

        /// <summary>
        /// Chip 0 reads the highest of chipCount bits, so bits are read most significant first.
        /// With 13 chips, chip 0 reads bit 12 and chip 12 reads bit 0.
        /// </summary>
        private int ReadDetectedBit(long bits, int chipIndex, int chipCount) {
            int shift = chipCount - 1 - chipIndex;
            const byte MASK = 0b00000001;
            // The mask is widened to a long before shifting, so every one of the 64 bits can be
            // read.
            var maskedValue = bits & ((long)MASK << shift);
            return (maskedValue == 0 ? 0 : 1);
        }
    }
}
