/*
 * Translates detector, filter and gate settings between enum sets, and builds lists of gate sweep
 * settings (centre frequency, span, points, bandwidths, filter, detector, sweep time) from a
 * parameter dictionary. The reference-carrier builders choose how many entries to append from the
 * "PowerReferenceType" setting. Carrier data comes from the static MsrEntireCarrierInfo or
 * LteAdvEntireCarrierInfo lists, so those must describe the current carriers before a call. The
 * offset builders add one or two entries for each enabled offset row. The Msr and Mc builders fall
 * back to the plain SEM builders in several cases. Every builder only appends to the caller's
 * list, so the call order sets the entry order.
 */
using System;

using Agilent.Physics;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.Msr;
using static BriroDor.MAC.Sem;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System.Collections.Generic;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.Sem {
    /// <summary>
    /// Stateless helpers; every builder appends ParametersForGate values to a caller-owned list and
    /// never clears or reorders it.
    /// </summary>
    public static class SemGateUtil {

        /// <summary>
        /// Maps each MAC.PhysicsEnums.DetectorMode member to the DetectorMode member with the same
        /// name, one to one; any other value, including an out-of-range cast integer, throws
        /// instead of falling back to a default.
        /// </summary>
        static public DetectorMode ConvertDetectorType(MAC.PhysicsEnums.DetectorMode detector) {
            switch (detector) {
                case MAC.PhysicsEnums.DetectorMode.Average:
                    return DetectorMode.Average;
                case MAC.PhysicsEnums.DetectorMode.RmsPowerAverage:
                    return DetectorMode.RmsPowerAverage;
                case MAC.PhysicsEnums.DetectorMode.VoltageAverage:
                    return DetectorMode.VoltageAverage;
                case MAC.PhysicsEnums.DetectorMode.PositivePeak:
                    return DetectorMode.PositivePeak;
                case MAC.PhysicsEnums.DetectorMode.MinMaxPeak:
                    return DetectorMode.MinMaxPeak;
                case MAC.PhysicsEnums.DetectorMode.LogPowerAverage:
                    return DetectorMode.LogPowerAverage;
                case MAC.PhysicsEnums.DetectorMode.Normal:
                    return DetectorMode.Normal;
                case MAC.PhysicsEnums.DetectorMode.Quasi:
                    return DetectorMode.Quasi;
                case MAC.PhysicsEnums.DetectorMode.Sample:
                    return DetectorMode.Sample;
                case MAC.PhysicsEnums.DetectorMode.NegativePeak:
                    return DetectorMode.NegativePeak;
                case MAC.PhysicsEnums.DetectorMode.RmsPower:
                    return DetectorMode.RmsPower;
                // Reached for values cast into the enum that match no listed member; the message
                // carries the enum's ToString, which for an undefined value is its number.
                default:
                    throw new ArgumentException("Unknown Detector Mode: " + detector.ToString());
            }
        }

        /// <summary>
        /// Maps a detector setting to the Types.Detector names, which differ from the source names:
        /// MinMaxPeak becomes MinMax, PositivePeak becomes Peak, LogPowerAverage becomes AvgLog,
        /// RmsPowerAverage becomes AvgPower, VoltageAverage becomes AvgLinear and RmsPower becomes
        /// SummedPower. Quasi has no case here, so it throws, although ConvertDetectorType accepts
        /// it.
        /// </summary>
        static public Types.Detector ConvertDetector(MAC.PhysicsEnums.DetectorMode detector) {
            switch (detector) {
                case MAC.PhysicsEnums.DetectorMode.Normal:
                    return Types.Detector.Normal;
                case MAC.PhysicsEnums.DetectorMode.MinMaxPeak:
                    return Types.Detector.MinMax;
                case MAC.PhysicsEnums.DetectorMode.PositivePeak:
                    return Types.Detector.Peak;
                case MAC.PhysicsEnums.DetectorMode.LogPowerAverage:
                    return Types.Detector.AvgLog;
                case MAC.PhysicsEnums.DetectorMode.RmsPowerAverage:
                    return Types.Detector.AvgPower;
                case MAC.PhysicsEnums.DetectorMode.VoltageAverage:
                    return Types.Detector.AvgLinear;
                case MAC.PhysicsEnums.DetectorMode.NegativePeak:
                    return Types.Detector.NegPeak;
                case MAC.PhysicsEnums.DetectorMode.RmsPower:
                    return Types.Detector.SummedPower;
                // Average maps to Auto, not to an averaging detector, so a gate set up with
                // Average leaves the detector choice to whatever Auto means downstream.
                case MAC.PhysicsEnums.DetectorMode.Average:
                    return Types.Detector.Auto;
                case MAC.PhysicsEnums.DetectorMode.Sample:
                    return Types.Detector.Sample;
                // Catches Quasi as well as any undefined value.
                default:
                    throw new ArgumentException("Unknown Detector: " + detector.ToString());
            }
        }

        /// <summary>
        /// Returns RBWType.Gaussian or RBWType.Flattop for the two known filter types; for any
        /// other value it raises a debug assertion and, if execution continues, returns Gaussian.
        /// </summary>
        static public RBWType ConvertFilterType(FilterType filterType) {
            // The Gaussian default is what the method returns when the switch hits its default
            // branch.
            RBWType type = RBWType.Gaussian;

            switch (filterType) {
                case FilterType.Gaussian:
                    type = RBWType.Gaussian;
                    break;
                case FilterType.Flattop:
                    type = RBWType.Flattop;
                    break;
                // An unknown filter type does not throw here, unlike the detector converters; the
                // assertion is the only signal, and the Gaussian default stands.
                default:
                    AssertUtil.DebugAssert("SemGateHoldoffDepInfo.ConvertRbwType", false, String.Format("Unknown filter type, {0}.", filterType));
                    break;
            }

            return type;
        }

        /// <summary>
        /// Same input as ConvertFilterType but targets RbwShape: Gaussian stays GAUSSIAN and
        /// Flattop becomes IF5, with GAUSSIAN as the fallback for unknown values.
        /// </summary>
        static public RbwShape ConvertFilterShape(FilterType filterType) {
            RbwShape type = RbwShape.GAUSSIAN;

            switch (filterType) {
                case FilterType.Gaussian:
                    type = RbwShape.GAUSSIAN;
                    break;
                case FilterType.Flattop:
                    // Flattop has no same-named RbwShape member, so it is mapped to IF5.
                    type = RbwShape.IF5;
                    break;
                // Falls back to GAUSSIAN after the debug assertion, matching ConvertFilterType.
                default:
                    AssertUtil.DebugAssert("SemGateHoldoffDepInfo.ConvertFilterShape", false, String.Format("Unknown filter type, {0}.", filterType));
                    break;
            }

            return type;
        }

        /// <summary>
        /// Maps GateControl OFF and ON to GateType Off and On; any other value both raises a debug
        /// assertion and throws, so no fallback value is ever returned.
        /// </summary>
        static public GateType ConvertGateType(GateControl gateControl) {
            switch (gateControl) {
                case GateControl.OFF:
                    return GateType.Off;
                case GateControl.ON:
                    return GateType.On;
                // The assertion comes first so debug builds stop here; the throw then covers
                // execution that continues past it.
                default:
                    AssertUtil.DebugAssert("SemGateUtil.ConvertGateType", false, "Unknown Gate Control: " + gateControl);
                    throw new ArgumentException("Unknown Gate Control: " + gateControl.ToString());
            }
        }

        /// <summary>
        /// One gate sweep setting. Because it is a struct, List.Add stores a copy, so the builders
        /// may reuse one variable, change CenterFrequency and add it again without changing entries
        /// already added.
        /// </summary>
        public struct ParametersForGate {
            /// <summary>
            /// Absolute frequency for the gate; the offset builders compute it from a reference
            /// frequency plus or minus the offset's midpoint.
            /// </summary>
            public double CenterFrequency;
            public double Span;
            /// <summary>
            /// Sweep point count, taken from a sweep-points array or from a SemUtilities point
            /// calculation.
            /// </summary>
            public int DataAmount;
            /// <summary>
            /// For split reference gates this is a share of the channel sweep time in proportion to
            /// bandwidth, not the full value.
            /// </summary>
            public double SweepTime;
            public double ResolutionBW;
            public double VideoBW1;
            /// <summary>
            /// Filled by casting a raw enum parameter value; ConvertFilterType or
            /// ConvertFilterShape turn it into a hardware type.
            /// </summary>
            public FilterType RBWType;
            /// <summary>
            /// Channel gates read "ChannelDetector" and offset gates read "OffsetDetector"; both
            /// are single values shared by BTS and Mobile.
            /// </summary>
            public MAC.PhysicsEnums.DetectorMode DetectorMode1;
        }

        #region SEM

        /// <summary>
        /// Appends exactly one reference gate, centred on the dictionary "Center Frequency".
        /// Per-device array settings are read at index 0 for BTS and index 1 for Mobile. The Msr
        /// and Mc builders reuse this method for RF bandwidth, and for max-power references with a
        /// single subblock.
        /// </summary>
        public static void CreateReferenceCarrierParams(IDataDictionary dic, List<ParametersForGate> list) {
            // Starts from default values; every field is assigned below before the single Add.
            ParametersForGate _parameters = new ParametersForGate();

            RadioDevice radioDevice = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

            // Channel arrays hold one element per device: 0 for BTS and 1 for Mobile. Any other
            // device value leaves the index at 0.
            int ind = 0;
            if (radioDevice == RadioDevice.Mobile)
                ind = 1;

            // The reference gate is centred on the measurement centre frequency itself, with no
            // offset applied.
            _parameters.CenterFrequency = dic.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            // "ChanSpan" gives the gate span; CreateOffsetParams reads the same element as the
            // channel spacing for its offset calculation.
            _parameters.Span = dic.SafeGet<IFrequencyParameterArray>("ChanSpan")[ind].Value;
            _parameters.ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[ind].Value;
            _parameters.VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[ind].Value;
            _parameters.RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[ind].Value;
            // The detector is a single enum parameter, not an array, so both device types share
            // it.
            _parameters.DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value;
            _parameters.SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[ind].Value;

            // The point count comes from a separate array per device, always element 0.
            // CreateOffsetParams reads elements from 1 up in the same array, so element 0 belongs
            // to the reference gate.
            if (radioDevice == RadioDevice.BTS) {
                _parameters.DataAmount = dic.SafeGet<IIntParameterArray>("SweepPointsBts")[0].Value;
            } else  //radioDevice == RadioDevice.Mobile
            {
                _parameters.DataAmount = dic.SafeGet<IIntParameterArray>("SweepPointsMs")[0].Value;
            }

            // Exactly one entry is added, whatever the settings.
            list.Add(_parameters);
        }
        /// <summary>
        /// Appends outer offset gates for each enabled row of the device's offset tables. A Lower
        /// row adds one gate below "Center Frequency", an Upper row adds one above, and a Duplex
        /// row adds both. Rows whose state is false add nothing. Entries are appended in row order,
        /// with the lower gate before the upper gate for Duplex rows.
        /// </summary>
        public static void CreateOffsetParams(IDataDictionary dic, List<ParametersForGate> list) {
            ParametersForGate _parameters;

            RadioDevice radioRole = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            int ind = 0;
            if (radioRole == RadioDevice.Mobile)
                ind = 1;
            // The offset frequency definition and the channel spacing are per-device elements,
            // indexed like the channel arrays in CreateReferenceCarrierParams.
            IEnumParameter offsetFreqDef = dic.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[ind];
            // Used as the channel spacing input to the start/stop calculation, not as a span.
            IFrequencyParameter channelSpacing = dic.SafeGet<IFrequencyParameterArray>("ChanSpan")[ind];

            IBooleanParameterArray arrState;
            IFrequencyParameterArray arrFreqStart;
            IFrequencyParameterArray arrFreqStop;
            IIntParameterArray arrIntegrationBW;
            IEnumParameterArray arrSide;
            IIntParameterArray pointsParams;
            IFrequencyParameterArray resolutionBWParams;
            IFrequencyParameterArray videoBWParams;
            IEnumParameterArray resolutionBWFilterTypeParams;
            ITimeParameterArray sweepTimeParams;


            // Picks the BTS or MS set of offset tables; any non-BTS device uses the MS tables,
            // although the index above is 1 only for Mobile.
            if (radioRole == RadioDevice.BTS) {
                arrState = dic.SafeGet<IBooleanParameterArray>("OffsetStateBTS");
                arrFreqStart = dic.SafeGet<IFrequencyParameterArray>("OffsetStartFrequencyBTS");
                arrFreqStop = dic.SafeGet<IFrequencyParameterArray>("OffsetStopFrequencyBTS");
                arrIntegrationBW = dic.SafeGet<IIntParameterArray>("OffsetMeasBWBTS");
                arrSide = dic.SafeGet<IEnumParameterArray>("OffsetSideBTS");
                pointsParams = dic.SafeGet<IIntParameterArray>("SweepPointsBts");
                resolutionBWParams = dic.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWBTS");
                videoBWParams = dic.SafeGet<IFrequencyParameterArray>("OffsetVideoBWBTS");
                resolutionBWFilterTypeParams = dic.SafeGet<IEnumParameterArray>("OffsetResolutionBWFilterTypeBTS");
                sweepTimeParams = dic.SafeGet<ITimeParameterArray>("OffsetSweepTimeBTS");
            } else  //  RadioDevice.Mobile
              {
                arrState = dic.SafeGet<IBooleanParameterArray>("OffsetStateMS");
                arrFreqStart = dic.SafeGet<IFrequencyParameterArray>("OffsetStartFrequencyMS");
                arrFreqStop = dic.SafeGet<IFrequencyParameterArray>("OffsetStopFrequencyMS");
                arrIntegrationBW = dic.SafeGet<IIntParameterArray>("OffsetMeasBWMS");
                arrSide = dic.SafeGet<IEnumParameterArray>("OffsetSideMS");
                resolutionBWParams = dic.SafeGet<IFrequencyParameterArray>("OffsetResolutionBWMS");
                pointsParams = dic.SafeGet<IIntParameterArray>("SweepPointsMs");
                videoBWParams = dic.SafeGet<IFrequencyParameterArray>("OffsetVideoBWMS");
                resolutionBWFilterTypeParams = dic.SafeGet<IEnumParameterArray>("OffsetResolutionBWFilterTypeMS");
                sweepTimeParams = dic.SafeGet<ITimeParameterArray>("OffsetSweepTimeMS");
            }

            // One detector setting applies to every offset row.
            MAC.PhysicsEnums.DetectorMode _detectormode = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("OffsetDetector").Value;

            // The state array's size sets the row count; the other tables are indexed by the same
            // i, and the points table by i + 1, so they must be at least as long.
            for (int i = 0; i < arrState.Size; i++) {
                if (arrState[i].Value) {
                    _parameters = new ParametersForGate();

                    double start;
                    double span;
                    double stop;

                    // The helper turns the row's start and stop, the channel spacing, the
                    // measurement bandwidth and the RBW into start and stop frequencies relative
                    // to the carrier, according to the offset definition type; the gate spans stop
                    // minus start.
                    SemUtilities.CalcRelativeStartAndStopFreqWithMeasBW(arrFreqStart[i].Value, arrFreqStop[i].Value, channelSpacing.Value, arrIntegrationBW[i].Value, resolutionBWParams[i].Value, (OffsetFreqDefineType)offsetFreqDef.Value, out start, out stop);
                    // For example, a relative start of 2.5 MHz and a relative stop of 7.5 MHz give
                    // a 5 MHz span.
                    span = stop - start;

                    _parameters.Span = span;

                    // Shifted by one because element 0 of the sweep-points array is the reference
                    // gate's count; row 0 reads element 1.
                    _parameters.DataAmount = pointsParams[i + 1].Value;

                    _parameters.ResolutionBW = resolutionBWParams[i].Value;

                    _parameters.VideoBW1 = videoBWParams[i].Value;

                    _parameters.RBWType = (FilterType)resolutionBWFilterTypeParams[i].Value;

                    _parameters.DetectorMode1 = _detectormode;

                    _parameters.SweepTime = sweepTimeParams[i].Value;

                    // Midpoint of the relative range; with start 2.5 MHz and stop 7.5 MHz it is 5
                    // MHz, which is placed on each side of the centre frequency below.
                    double _centerFreq = (start + stop) * 0.5;

                    // The lower gate is added for Duplex, or when the raw side value is 0; with
                    // centre frequency 2000 MHz and midpoint 5 MHz it sits at 1995 MHz.
                    if ((OffsetSide)arrSide[i].Value == OffsetSide.Duplex || (int)arrSide[i].Value == 0) {
                        _parameters.CenterFrequency = dic.SafeGet<IFrequencyParameter>("Center Frequency").Value - _centerFreq;
                        // Adds a copy, so setting CenterFrequency again for the upper side leaves
                        // this entry unchanged.
                        list.Add(_parameters);
                    }

                    // The upper gate is added for Duplex or Upper; with the same numbers it sits
                    // at 2005 MHz, so a Duplex row adds two entries with the same span and sweep
                    // time.
                    if ((OffsetSide)arrSide[i].Value == OffsetSide.Duplex || (OffsetSide)arrSide[i].Value == OffsetSide.Upper) {
                        _parameters.CenterFrequency = dic.SafeGet<IFrequencyParameter>("Center Frequency").Value + _centerFreq;
                        list.Add(_parameters);
                    }
                }
            }
        }

        #endregion

        #region Msr



        /// <summary>
        /// Builds reference gates for multi-standard radio carriers according to
        /// "PowerReferenceType". It can add nothing, one gate, or one gate for each of two carriers
        /// or subblocks. Split gates share the channel sweep time in proportion to their
        /// bandwidths. Manual, AggregatedChanBandwidth and any unlisted type add nothing, as the
        /// switch has no default.
        /// </summary>
        public static void CreateReferenceCarrierParamsMsr(IDataDictionary dic, List<ParametersForGate> list) {
            RadioDevice radioDevice = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            // Channel arrays are read at 0 for BTS and 1 for Mobile, as in
            // CreateReferenceCarrierParams.
            int index = 0;
            if (radioDevice == RadioDevice.Mobile)
                index = 1;

            // The raw enum value is cast without a range check; a value matching no case simply
            // adds no gate.
            PowerRefTypeStateFactory.PowerRefType powerRefType =
                (PowerRefTypeStateFactory.PowerRefType)dic.SafeGet<IEnumParameter>("PowerReferenceType").Value;

            switch (powerRefType) {
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex: {
                        // The "CarrierIndex" setting is one-based, so 1 selects list element 0;
                        // the list indexer is applied to the result unchecked.
                        int carrierIndex =
                            dic.SafeGet<IIntParameter>("CarrierIndex").Value - 1;
                        MsrSingleCarrierInfo info = MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex];
                        // A carrier that is not being measured gives no reference gate, and the
                        // list is left unchanged.
                        if (!info.MeasureOn)
                            break;
                        // Centred on the selected carrier, spanning its channel spacing, with the
                        // full channel sweep time and a point count that SemUtilities works out
                        // for that carrier.
                        ParametersForGate gateParams = new ParametersForGate {

                            CenterFrequency = info.CarrierFrequency,
                            Span = info.ChannelSpacing,
                            ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                            VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                            RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                            DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                            SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value,
                            DataAmount = SemUtilities.CalculateSweepPointsMsr(dic, info, index)
                        };
                        list.Add(gateParams);
                        break;
                    }
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth: {
                        // Uses the plain SEM reference gate at the dictionary centre frequency and
                        // "ChanSpan".
                        CreateReferenceCarrierParams(dic, list);
                        break;
                    }
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers: {
                        // Inner case: gates go on the highest active carrier of subblock 1 and the
                        // lowest active carrier of subblock 2, the two carriers facing each other.
                        if (SemUtilities.IsInnerMsr(dic)) {
                            // Total bandwidth of the carriers found, used below to divide the
                            // sweep time; a missing carrier adds nothing to it.
                            double bw = 0.0;
                            MsrSingleCarrierInfo lowerInfo = MsrEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                            if (lowerInfo != null) {
                                bw += lowerInfo.ChannelSpacing;
                            }

                            // Either lookup may return null; each gate below is added only when
                            // its carrier exists, and with both null nothing is added and no
                            // division happens.
                            MsrSingleCarrierInfo higherInfo = MsrEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                            if (higherInfo != null) {
                                bw += higherInfo.ChannelSpacing;
                            }

                            // Sweep time is divided by bandwidth share: with a 10 ms channel
                            // sweep, 5 MHz lower spacing and 20 MHz upper spacing, bw is 25 MHz,
                            // so the lower gate gets 2 ms and the upper gate gets 8 ms. If only
                            // one carrier exists, bw equals its spacing and it gets the full 10
                            // ms.
                            if (lowerInfo != null) {
                                int indexLower = lowerInfo.Index;
                                ParametersForGate gateParamsLower = new ParametersForGate {
                                    CenterFrequency = lowerInfo.CarrierFrequency,
                                    Span = lowerInfo.ChannelSpacing,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * lowerInfo.ChannelSpacing / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMsr(dic, lowerInfo, index)
                                };
                                // The lower carrier's gate always comes before the upper carrier's
                                // gate in the list.
                                list.Add(gateParamsLower);
                            }

                            // Built like the lower gate, from the subblock-2 carrier, with the
                            // remaining share of the sweep time.
                            if (higherInfo != null) {
                                int indexHigher = higherInfo.Index;
                                ParametersForGate gateParamsHigher = new ParametersForGate {
                                    CenterFrequency = higherInfo.CarrierFrequency,
                                    Span = higherInfo.ChannelSpacing,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * higherInfo.ChannelSpacing / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMsr(dic, higherInfo, index)
                                };
                                list.Add(gateParamsHigher);
                            }
                        } else {
                            // Outer case: gates go on the lowest and highest active carriers of
                            // the whole carrier list.
                            int indexLower = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
                            int indexHigher = MsrEntireCarrierInfo.UpperActiveCarrierIndex;
                            // Equal indices mean a single edge carrier; it gets one gate with the
                            // full sweep time, unless every carrier is disabled, in which case
                            // nothing is added.
                            if (indexLower == indexHigher) {
                                // Checked here so that an all-disabled setup adds no gate for the
                                // shared index.
                                if (MsrEntireCarrierInfo.CheckAllCarriersDisable())
                                    break;
                                MsrSingleCarrierInfo info = MsrEntireCarrierInfo.MsrCarrierInfoList[indexLower];
                                ParametersForGate gateParams = new ParametersForGate {
                                    CenterFrequency = info.CarrierFrequency,
                                    Span = info.ChannelSpacing,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value,
                                    DataAmount = SemUtilities.CalculateSweepPointsMsr(dic, info, index)
                                };
                                list.Add(gateParams);
                            } else {
                                // Two edge carriers: each gate spans its own carrier's spacing and
                                // gets its share of the sweep time, e.g. 10 MHz and 5 MHz spacings
                                // with a 9 ms sweep give 6 ms and 3 ms.
                                double indexLowerBw = MsrEntireCarrierInfo.MsrCarrierInfoList[indexLower].ChannelSpacing;
                                double indexHigherBw = MsrEntireCarrierInfo.MsrCarrierInfoList[indexHigher].ChannelSpacing;
                                // The sum of both edge spacings is the divisor, so the two sweep
                                // times add up to the configured channel sweep time.
                                double bw = indexLowerBw + indexHigherBw;
                                MsrSingleCarrierInfo infoLower = MsrEntireCarrierInfo.MsrCarrierInfoList[indexLower];
                                ParametersForGate gateParamsLower = new ParametersForGate {
                                    CenterFrequency = infoLower.CarrierFrequency,
                                    Span = indexLowerBw,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * indexLowerBw / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMsr(dic, infoLower, index)
                                };
                                list.Add(gateParamsLower);
                                MsrSingleCarrierInfo infoHigher = MsrEntireCarrierInfo.MsrCarrierInfoList[indexHigher];
                                ParametersForGate gateParamsHigher = new ParametersForGate {
                                    CenterFrequency = infoHigher.CarrierFrequency,
                                    Span = indexHigherBw,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * indexHigherBw / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMsr(dic, infoHigher, index)
                                };
                                list.Add(gateParamsHigher);
                            }
                        }
                        break;
                    }
                // Both max-power reference types build the same gates, from the number of
                // subblocks reported by SemUtilities; counts other than 1 or 2 add nothing.
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock: {
                        // Decides between one reference gate for the whole span and one gate for
                        // each subblock.
                        int numOfSubblock = SemUtilities.MaxNumOfSubblock(dic);
                        // With a single subblock the plain SEM reference gate is used, unless all
                        // carriers are disabled.
                        if (numOfSubblock == 1) {
                            if (MsrEntireCarrierInfo.CheckAllCarriersDisable())
                                break;
                            CreateReferenceCarrierParams(dic, list);
                        } else if (numOfSubblock == 2) {
                            // Each subblock is checked separately; a subblock whose carriers are
                            // all disabled gets no gate.
                            bool subblock1Disabled = MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(1);
                            bool subblock2Disabled = MsrEntireCarrierInfo.CheckSubblockAllCarriersDisable(2);
                            // With both subblocks disabled, nothing is added.
                            if (subblock1Disabled && subblock2Disabled)
                                break;
                            // Subblock bandwidths are gathered for both subblocks, disabled or
                            // not, so the total always includes both.
                            double[] subBlockBws = new double[numOfSubblock];
                            bool[] subBlockDisabled = { subblock1Disabled, subblock2Disabled };
                            double subBlockTotalBw = 0.0;
                            // Subblock numbers are one-based, so array element i holds subblock i
                            // + 1.
                            for (int i = 0; i < subBlockBws.Length; i++) {
                                subBlockBws[i] = MsrEntireCarrierInfo.SubBlockBw(i + 1);
                                subBlockTotalBw += subBlockBws[i];
                            }

                            // Adds one gate for each enabled subblock, centred on its centre
                            // frequency and spanning its bandwidth; points come from the
                            // bandwidth-based calculation rather than a single carrier.
                            for (int i = 0; i < numOfSubblock; i++) {
                                if (!subBlockDisabled[i]) {
                                    int subBlockIndex = i + 1;
                                    ParametersForGate gateParams = new ParametersForGate {
                                        CenterFrequency = MsrEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex),
                                        Span = subBlockBws[i],
                                        ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                        VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                        RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                        DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                        DataAmount = SemUtilities.CalculateSweepPoints(dic, subBlockBws[i], index)
                                    };
                                    // When exactly one subblock is enabled, its single gate gets
                                    // the full channel sweep time.
                                    if (subblock1Disabled != subblock2Disabled) {
                                        gateParams.SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value;
                                    } else {
                                        // Both enabled: each subblock gets its bandwidth share;
                                        // subblocks of 20 MHz and 40 MHz with a 30 ms sweep give
                                        // 10 ms and 20 ms.
                                        gateParams.SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * subBlockBws[i] / subBlockTotalBw;
                                    }
                                    list.Add(gateParams);
                                }
                            }
                        }
                        break;
                    }
                // These types add no reference gate here.
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                case PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth: {
                        break;
                    }
            }
        }

        /// <summary>
        /// Same selection logic as CreateReferenceCarrierParamsMsr, but reads carriers and
        /// subblocks from LteAdvEntireCarrierInfo and computes points with CalculateSweepPointsMc.
        /// Only the order of the cases differs, which does not change behaviour.
        /// </summary>
        public static void CreateReferenceCarrierParamsMc(IDataDictionary dic, List<ParametersForGate> list) {
            RadioDevice radioDevice = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            int index = 0;
            if (radioDevice == RadioDevice.Mobile)
                index = 1;

            PowerRefTypeStateFactory.PowerRefType powerRefType =
                (PowerRefTypeStateFactory.PowerRefType)dic.SafeGet<IEnumParameter>("PowerReferenceType").Value;

            // Unlisted power reference types add nothing, as the switch has no default.
            switch (powerRefType) {
                case PowerRefTypeStateFactory.PowerRefType.CarrierIndex: {
                        int carrierIndex =
                            dic.SafeGet<IIntParameter>("CarrierIndex").Value - 1;
                        // One-based "CarrierIndex" converted to a list index; a carrier not being
                        // measured adds no gate.
                        LteAdvSingleCarrierInfo info = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];
                        if (!info.MeasureOn)
                            break;
                        ParametersForGate gateParams = new ParametersForGate {

                            CenterFrequency = info.CarrierFrequency,
                            Span = info.ChannelSpacing,
                            ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                            VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                            RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                            DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                            SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value,
                            DataAmount = SemUtilities.CalculateSweepPointsMc(dic, info, index)
                        };
                        list.Add(gateParams);
                        break;
                    }
                // Falls back to the plain SEM reference gate at the dictionary centre frequency.
                case PowerRefTypeStateFactory.PowerRefType.RFBandwidth: {
                        CreateReferenceCarrierParams(dic, list);
                        break;
                    }
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
                case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock: {
                        // Subblock count from the Mc helper; only 1 or 2 produce gates.
                        int numOfSubblock = SemUtilities.MaxNumOfSubblockMc(dic);
                        if (numOfSubblock == 1) {
                            if (LteAdvEntireCarrierInfo.CheckAllCarriersDisable())
                                break;
                            CreateReferenceCarrierParams(dic, list);
                        } else if (numOfSubblock == 2) {
                            // Same rules as the Msr branch: both disabled adds nothing, one
                            // enabled gets the full sweep time, both enabled split it by subblock
                            // bandwidth.
                            bool subblock1Disabled = LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(1);
                            bool subblock2Disabled = LteAdvEntireCarrierInfo.CheckSubblockAllCarriersDisable(2);
                            if (subblock1Disabled && subblock2Disabled)
                                break;
                            double[] subBlockBws = new double[numOfSubblock];
                            bool[] subBlockDisabled = { subblock1Disabled, subblock2Disabled };
                            double subBlockTotalBw = 0.0;
                            for (int i = 0; i < subBlockBws.Length; i++) {
                                subBlockBws[i] = LteAdvEntireCarrierInfo.SubBlockBw(i + 1);
                                subBlockTotalBw += subBlockBws[i];
                            }

                            for (int i = 0; i < numOfSubblock; i++) {
                                if (!subBlockDisabled[i]) {
                                    int subBlockIndex = i + 1;
                                    ParametersForGate gateParams = new ParametersForGate {
                                        CenterFrequency = LteAdvEntireCarrierInfo.SubBlockCenterFreq(subBlockIndex),
                                        Span = subBlockBws[i],
                                        ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                        VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                        RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                        DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                        DataAmount = SemUtilities.CalculateSweepPoints(dic, subBlockBws[i], index)
                                    };
                                    // Exactly one subblock is enabled, so its gate gets the whole
                                    // channel sweep time.
                                    if (subblock1Disabled != subblock2Disabled) {
                                        gateParams.SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value;
                                    } else {
                                        gateParams.SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * subBlockBws[i] / subBlockTotalBw;
                                    }
                                    list.Add(gateParams);
                                }
                            }
                        }
                        break;
                    }
                case PowerRefTypeStateFactory.PowerRefType.LandRCarriers: {
                        // This tests the multi-carrier inner-offset condition, matching the
                        // carrier data taken from the LTE-Advanced list.
                        if (SemUtilities.IsInnerMc(dic)) {
                            // Carriers facing each other across the gap between subblocks; the
                            // sweep time is split by their spacings, as in the Msr version.
                            double bw = 0.0;
                            // Null when subblock 1 has no active carrier; the lower gate is then
                            // skipped and the upper gate gets the full sweep time.
                            LteAdvSingleCarrierInfo lowerInfo = LteAdvEntireCarrierInfo.GetSubblockHighestActiveCarrierInfo(1);
                            if (lowerInfo != null) {
                                bw += lowerInfo.ChannelSpacing;
                            }

                            // Null when subblock 2 has no active carrier.
                            LteAdvSingleCarrierInfo higherInfo = LteAdvEntireCarrierInfo.GetSubblockLowestActiveCarrierInfo(2);
                            if (higherInfo != null) {
                                bw += higherInfo.ChannelSpacing;
                            }

                            // Sweep time share is ChanSweepTime × this carrier's spacing / bw.
                            if (lowerInfo != null) {
                                int indexLower = lowerInfo.Index;
                                ParametersForGate gateParamsLower = new ParametersForGate {
                                    CenterFrequency = lowerInfo.CarrierFrequency,
                                    Span = lowerInfo.ChannelSpacing,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * lowerInfo.ChannelSpacing / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMc(dic, lowerInfo, index)
                                };
                                list.Add(gateParamsLower);
                            }

                            if (higherInfo != null) {
                                int indexHigher = higherInfo.Index;
                                ParametersForGate gateParamsHigher = new ParametersForGate {
                                    CenterFrequency = higherInfo.CarrierFrequency,
                                    Span = higherInfo.ChannelSpacing,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * higherInfo.ChannelSpacing / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMc(dic, higherInfo, index)
                                };
                                list.Add(gateParamsHigher);
                            }
                        } else {
                            // Outer case: the lowest and highest active carriers of the whole
                            // LTE-Advanced list.
                            int indexLower = LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;
                            int indexHigher = LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;
                            // One edge carrier gives one full-time gate; with all carriers
                            // disabled nothing is added.
                            if (indexLower == indexHigher) {
                                if (LteAdvEntireCarrierInfo.CheckAllCarriersDisable())
                                    break;
                                LteAdvSingleCarrierInfo info = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexLower];
                                ParametersForGate gateParams = new ParametersForGate {
                                    CenterFrequency = info.CarrierFrequency,
                                    Span = info.ChannelSpacing,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value,
                                    DataAmount = SemUtilities.CalculateSweepPointsMc(dic, info, index)
                                };
                                list.Add(gateParams);
                            } else {
                                // Two edge carriers split the sweep time by spacing; the lower
                                // gate is appended first.
                                double indexLowerBw = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexLower].ChannelSpacing;
                                double indexHigherBw = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexHigher].ChannelSpacing;
                                double bw = indexLowerBw + indexHigherBw;
                                LteAdvSingleCarrierInfo infoLower = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexLower];
                                ParametersForGate gateParamsLower = new ParametersForGate {
                                    CenterFrequency = infoLower.CarrierFrequency,
                                    Span = indexLowerBw,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * indexLowerBw / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMc(dic, infoLower, index)
                                };
                                list.Add(gateParamsLower);
                                LteAdvSingleCarrierInfo infoHigher = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexHigher];
                                ParametersForGate gateParamsHigher = new ParametersForGate {
                                    CenterFrequency = infoHigher.CarrierFrequency,
                                    Span = indexHigherBw,
                                    ResolutionBW = dic.SafeGet<IFrequencyParameterArray>("ChanResBW")[index].Value,
                                    VideoBW1 = dic.SafeGet<IFrequencyParameterArray>("ChanVideoBW")[index].Value,
                                    RBWType = (FilterType)dic.SafeGet<IEnumParameterArray>("ChanFilterType")[index].Value,
                                    DetectorMode1 = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("ChannelDetector").Value,
                                    SweepTime = dic.SafeGet<ITimeParameterArray>("ChanSweepTime")[index].Value * indexHigherBw / bw,
                                    DataAmount = SemUtilities.CalculateSweepPointsMc(dic, infoHigher, index)
                                };
                                list.Add(gateParamsHigher);
                            }
                        }
                        break;
                    }
                // No reference gate for these types.
                case PowerRefTypeStateFactory.PowerRefType.Manual:
                case PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth: {
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds offset gates for multi-standard radio. In the inner case with exactly two
        /// subblocks, gates are placed in the gap between subblock 1 and subblock 2, using the
        /// inner offset tables. In the inner case with any other subblock count, nothing is added.
        /// Otherwise the plain outer builder CreateOffsetParams does the work.
        /// </summary>
        public static void CreateOffsetParamsMsr(IDataDictionary dic, List<ParametersForGate> list) {
            // Only the inner case uses the subblock geometry read below.
            if (SemUtilities.IsInnerMsr(dic)) {
                // Inner offsets need both subblocks; any other count adds no gates.
                if (SemUtilities.MaxNumOfSubblock(dic) == 2) {
                    // Subblock centres anchor the two gate positions: lower-side gates are placed
                    // relative to subblock 1, and upper-side gates are mirrored from subblock 2.
                    double subBlock1CenterFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(1);
                    double subBlock2CenterFreq = MsrEntireCarrierInfo.SubBlockCenterFreq(2);
                    double subBlock1Bw = MsrEntireCarrierInfo.SubBlockBw(1);
                    double subBlock2Bw = MsrEntireCarrierInfo.SubBlockBw(2);
                    // The highest carrier of subblock 1 is passed to the helper with its bandwidth
                    // and centre; a null result from this lookup would throw on .Index.
                    int subBlock1HighestIndex = MsrEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;
                    int subBlock2LowestIndex = MsrEntireCarrierInfo.GetSubblockLowestCarrierInfo(2).Index;

                    IBooleanParameterArray arrState;
                    IFrequencyParameterArray arrFreqStart;
                    IFrequencyParameterArray arrFreqStop;
                    IIntParameterArray arrIntegrationBW;
                    IEnumParameterArray arrSide;
                    IIntParameterArray pointsParams;
                    IFrequencyParameterArray resolutionBWParams;
                    IFrequencyParameterArray videoBWParams;
                    IEnumParameterArray resolutionBWFilterTypeParams;
                    ITimeParameterArray sweepTimeParams;

                    // Selects the BTS or MS inner-offset tables; any non-BTS device uses the MS
                    // tables.
                    RadioDevice radioRole = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
                    if (radioRole == RadioDevice.BTS) {
                        arrState = dic.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS");
                        arrFreqStart = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS");
                        arrFreqStop = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS");
                        arrIntegrationBW = dic.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS");
                        arrSide = dic.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS");
                        pointsParams = dic.SafeGet<IIntParameterArray>("InnerSweepPointsBts");
                        resolutionBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS");
                        videoBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS");
                        resolutionBWFilterTypeParams = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS");
                        sweepTimeParams = dic.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeBTS");
                    } else  //  RadioDevice.Mobile
                      {
                        arrState = dic.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS");
                        arrFreqStart = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS");
                        arrFreqStop = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS");
                        arrIntegrationBW = dic.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS");
                        arrSide = dic.SafeGet<IEnumParameterArray>("InnerOffsetSideMS");
                        pointsParams = dic.SafeGet<IIntParameterArray>("InnerSweepPointsMs");
                        resolutionBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS");
                        videoBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS");
                        resolutionBWFilterTypeParams = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS");
                        sweepTimeParams = dic.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeMS");
                    }

                    // Element 0 of the offset definition array is used for both device types,
                    // unlike the outer builder, which picks the element by device.
                    IEnumParameter offsetFreqDef = dic.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[0];
                    // One detector setting for all inner rows.
                    MAC.PhysicsEnums.DetectorMode _detectormode = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("OffsetDetector").Value;

                    // One pass per inner offset row; disabled rows add nothing.
                    for (int i = 0; i < arrState.Size; i++) {
                        if (arrState[i].Value) {
                            double start;
                            double stop;
                            // Start and stop are worked out relative to subblock 1's centre from
                            // the row's bounds, measurement bandwidth, RBW and inner definition
                            // type.
                            SemUtilities.CalcRelativeInnerStartAndStopFreqWithMeasBwMsr(arrFreqStart[i].Value, arrFreqStop[i].Value, arrIntegrationBW[i].Value, resolutionBWParams[i].Value, (InnerOffsetFreqDefineType)offsetFreqDef.Value, out start, out stop, subBlock1CenterFreq, subBlock1Bw, subBlock1HighestIndex);

                            // Points come from pointsParams[i] without the one-element shift used
                            // in the outer builder, so row 0 reads element 0 of the inner
                            // sweep-points array.
                            ParametersForGate _parameters = new ParametersForGate {
                                Span = stop - start,
                                DataAmount = pointsParams[i].Value,
                                ResolutionBW = resolutionBWParams[i].Value,
                                VideoBW1 = videoBWParams[i].Value,
                                RBWType = (FilterType)resolutionBWFilterTypeParams[i].Value,
                                DetectorMode1 = _detectormode,
                                SweepTime = sweepTimeParams[i].Value
                            };

                            // Midpoint of the relative range. With subblock centres at 1000 MHz
                            // and 1100 MHz, start 5 MHz and stop 10 MHz give a midpoint of 7.5
                            // MHz.
                            double _centerFreq = (start + stop) * 0.5;

                            // The lower-side gate sits above subblock 1: 1000 + 7.5 = 1007.5 MHz
                            // in the example. It is added for Duplex or a raw side value of 0.
                            if ((OffsetSide)arrSide[i].Value == OffsetSide.Duplex || (int)arrSide[i].Value == 0) {
                                _parameters.CenterFrequency = subBlock1CenterFreq + _centerFreq;
                                list.Add(_parameters);
                            }

                            // The upper-side gate sits below subblock 2: 1100 − 7.5 = 1092.5 MHz.
                            // Duplex adds both, since the struct copy from the first Add is
                            // unaffected.
                            if ((OffsetSide)arrSide[i].Value == OffsetSide.Duplex || (OffsetSide)arrSide[i].Value == OffsetSide.Upper) {
                                _parameters.CenterFrequency = subBlock2CenterFreq - _centerFreq;
                                list.Add(_parameters);
                            }
                        }
                    }
                }
            } else {
                // Outside the inner case, outer offsets use the single centre frequency and the
                // standard offset tables.
                CreateOffsetParams(dic, list);
            }
        }

        /// <summary>
        /// Same as CreateOffsetParamsMsr, but reads subblock geometry from LteAdvEntireCarrierInfo
        /// and uses the Mc inner start/stop calculation; outside the inner case it also falls back
        /// to CreateOffsetParams.
        /// </summary>
        public static void CreateOffsetParamsMc(IDataDictionary dic, List<ParametersForGate> list) {
            if (SemUtilities.IsInnerMc(dic)) {
                // The inner case with a subblock count other than 2 adds no offset gates.
                if (SemUtilities.MaxNumOfSubblockMc(dic) == 2) {
                    double subBlock1CenterFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(1);
                    double subBlock2CenterFreq = LteAdvEntireCarrierInfo.SubBlockCenterFreq(2);
                    double subBlock1Bw = LteAdvEntireCarrierInfo.SubBlockBw(1);
                    double subBlock2Bw = LteAdvEntireCarrierInfo.SubBlockBw(2);
                    int subBlock1HighestIndex = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1).Index;
                    int subBlock2LowestIndex = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2).Index;

                    IBooleanParameterArray arrState;
                    IFrequencyParameterArray arrFreqStart;
                    IFrequencyParameterArray arrFreqStop;
                    IIntParameterArray arrIntegrationBW;
                    IEnumParameterArray arrSide;
                    IIntParameterArray pointsParams;
                    IFrequencyParameterArray resolutionBWParams;
                    IFrequencyParameterArray videoBWParams;
                    IEnumParameterArray resolutionBWFilterTypeParams;
                    ITimeParameterArray sweepTimeParams;

                    RadioDevice radioRole = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
                    if (radioRole == RadioDevice.BTS) {
                        arrState = dic.SafeGet<IBooleanParameterArray>("InnerOffsetStateBTS");
                        arrFreqStart = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS");
                        arrFreqStop = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyBTS");
                        arrIntegrationBW = dic.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS");
                        arrSide = dic.SafeGet<IEnumParameterArray>("InnerOffsetSideBTS");
                        pointsParams = dic.SafeGet<IIntParameterArray>("InnerSweepPointsBts");
                        resolutionBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS");
                        videoBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWBTS");
                        resolutionBWFilterTypeParams = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS");
                        sweepTimeParams = dic.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeBTS");
                    } else  //  RadioDevice.Mobile
                      {
                        arrState = dic.SafeGet<IBooleanParameterArray>("InnerOffsetStateMS");
                        arrFreqStart = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS");
                        arrFreqStop = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetStopFrequencyMS");
                        arrIntegrationBW = dic.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS");
                        arrSide = dic.SafeGet<IEnumParameterArray>("InnerOffsetSideMS");
                        pointsParams = dic.SafeGet<IIntParameterArray>("InnerSweepPointsMs");
                        resolutionBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS");
                        videoBWParams = dic.SafeGet<IFrequencyParameterArray>("InnerOffsetVideoBWMS");
                        resolutionBWFilterTypeParams = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS");
                        sweepTimeParams = dic.SafeGet<ITimeParameterArray>("InnerOffsetSweepTimeMS");
                    }

                    // Element 0 of the definition array applies to both device types.
                    IEnumParameter offsetFreqDef = dic.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray")[0];
                    MAC.PhysicsEnums.DetectorMode _detectormode = (MAC.PhysicsEnums.DetectorMode)dic.SafeGet<IEnumParameter>("OffsetDetector").Value;

                    for (int i = 0; i < arrState.Size; i++) {
                        if (arrState[i].Value) {
                            double start;
                            double stop;
                            // Relative start and stop are measured from subblock 1's centre; the
                            // Mc helper takes the same arguments as the Msr one.
                            SemUtilities.CalcRelativeInnerStartAndStopFreqWithMeasBwMc(arrFreqStart[i].Value, arrFreqStop[i].Value, arrIntegrationBW[i].Value, resolutionBWParams[i].Value, (InnerOffsetFreqDefineType)offsetFreqDef.Value, out start, out stop, subBlock1CenterFreq, subBlock1Bw, subBlock1HighestIndex);

                            // Per-row settings from the inner tables; the point count is at the
                            // row index with no shift.
                            ParametersForGate _parameters = new ParametersForGate {
                                Span = stop - start,
                                DataAmount = pointsParams[i].Value,
                                ResolutionBW = resolutionBWParams[i].Value,
                                VideoBW1 = videoBWParams[i].Value,
                                RBWType = (FilterType)resolutionBWFilterTypeParams[i].Value,
                                DetectorMode1 = _detectormode,
                                SweepTime = sweepTimeParams[i].Value
                            };

                            double _centerFreq = (start + stop) * 0.5;

                            // Lower-side or Duplex rows: the gate is placed at subblock 1's centre
                            // plus the midpoint, inside the gap.
                            if ((OffsetSide)arrSide[i].Value == OffsetSide.Duplex || (int)arrSide[i].Value == 0) {
                                _parameters.CenterFrequency = subBlock1CenterFreq + _centerFreq;
                                list.Add(_parameters);
                            }

                            // Upper-side or Duplex rows: the gate is placed at subblock 2's centre
                            // minus the midpoint, mirroring the lower gate across the gap.
                            if ((OffsetSide)arrSide[i].Value == OffsetSide.Duplex || (OffsetSide)arrSide[i].Value == OffsetSide.Upper) {
                                _parameters.CenterFrequency = subBlock2CenterFreq - _centerFreq;
                                list.Add(_parameters);
                            }
                        }
                    }
                }
            } else {
                // Not the inner case, so offsets are built around the single centre frequency by
                // the plain SEM builder.
                CreateOffsetParams(dic, list);
            }
        }
        #endregion
    }
}
