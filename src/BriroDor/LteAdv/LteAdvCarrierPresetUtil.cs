/*
 * Computes carrier layouts for the ETC1, ETC2 and ETC3 presets inside a maximum RF bandwidth and
 * writes them into the carrier parameters of the data dictionary. ExecCarrierConfigPreset picks
 * the calculator for the selected preset. Each calculator centres the RF bandwidth on a reference
 * frequency, places carriers inward from the band edges on a 100 kHz raster, and collects them as
 * offsets from the reference in a CarrierConfigInfo. Results with carriers and a Normal status are
 * sorted by offset and written to the count, offset, measure and bandwidth parameters. The
 * allocation type is then set to match the preset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.LteAdvCommon;
using Keysight.SA.Data;
using LteBwType = BriroDor.Types.LteBWType;

namespace BriroDor.LteAdv
{
    public class LteAdvCarrierPresetUtil
    {
        /// <summary>
        /// The parameters below are looked up on first use in ExecCarrierConfigPreset and then
        /// reused.
        /// </summary>
        private IDataDictionary _dic;
        private IIntParameter _numOfCarriers;
        private IEnumParameter _CarrierConfigPresetEnum;
        private IBooleanParameterArray _carrierPwrPresentArray;
        private IFrequencyParameterArray _carrierFreqOffsetArray;
        private IEnumParameterArray _carrierBandwidthArray;

        /// <summary>
        /// Every carrier frequency is snapped to this 100 kHz grid in Hz.
        /// </summary>
        private const double Raster = 0.1e6;
        public LteAdvCarrierPresetUtil(IDataDictionary dic)
        {
            _dic = dic;
        }

        /// <summary>
        /// Execution of ETC1, ETC2, ETC3 calculation and updating of Carrier frequency offset, 
        /// power measurement and selected bandwidth.
        /// </summary>
        public void ExecCarrierConfigPreset()
        {
            // NONE leaves ccc null, and the method returns without touching any parameter. A
            // preset value outside the four cases throws ArgumentOutOfRangeException. CalcETC1
            // also returns null when the RF bandwidth is below one channel spacing, which likewise
            // changes nothing and posts no error.
            CarrierConfigInfo ccc = null;
            if (_CarrierConfigPresetEnum == null)
            {
                _CarrierConfigPresetEnum = _dic.SafeGet<IEnumParameter>("ComponentCarrierConfigPreset");
            }

            var presetType = (ComponentCarrierConfigPreset) _CarrierConfigPresetEnum.Value;

            switch (presetType)
            {
                case ComponentCarrierConfigPreset.ETC1:
                    ccc = CalcETC1(_dic);
                    break;
                case ComponentCarrierConfigPreset.ETC2:
                    ccc = CalcETC2(_dic);
                    break;
                case ComponentCarrierConfigPreset.ETC3:
                    ccc = CalcETC3(_dic);
                    break;
                case ComponentCarrierConfigPreset.NONE:
                    ccc = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (ccc != null)
            {
                // A result with no carriers or a non-Normal status (an ETC3 layout that did not
                // fit) posts a SettingsConflict error and returns before anything is written. The
                // previous carrier setup therefore stays as it was.
                if (ccc.NumTotalCarriers == 0 || ccc.PresetResultStatus != CarrierConfigInfo.PresetResultStatusType.Normal)
                {
                    var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "not enough RF bandwidth");
                    return;
                }

                if (_numOfCarriers == null)
                {
                    _numOfCarriers = _dic.SafeGet<IIntParameter>("NumComponentCarriers");
                }

                if (_carrierPwrPresentArray == null)
                {
                    _carrierPwrPresentArray = _dic.SafeGet<IBooleanParameterArray>("MeasureCarrier");
                }

                if (_carrierFreqOffsetArray == null)
                {
                    _carrierFreqOffsetArray = _dic.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
                }

                if (_carrierBandwidthArray == null)
                {
                    _carrierBandwidthArray = _dic.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
                }

                _numOfCarriers.Value = ccc.NumTotalCarriers; // similar to 'K' in 36.130 specification 
                var carrierIndex = 0;
                // The calculators append carriers in placement order, which alternates between the
                // two edges in ETC1. Sorting by ascending offset makes index 0 the
                // lowest-frequency carrier. Each written carrier is marked for measurement, and
                // entries at or beyond the new count are not modified here.
                var sortedInfos = ccc.CarrierInfoList.OrderBy(p => p.FreqOffset);
                foreach (var carrierInfo in sortedInfos)
                {
                    _carrierFreqOffsetArray[carrierIndex].Value = carrierInfo.FreqOffset;
                    _carrierPwrPresentArray[carrierIndex].Value = true;
                    _carrierBandwidthArray[carrierIndex].Value = carrierInfo.LteBw;
                    carrierIndex++;
                }

                // The allocation is only updated after a layout has been written successfully.
                UpdateCarrierAllocationInfo(presetType);
            }
        }

        /// <summary>
        /// ETC3 is marked non-contiguous with the break point set to CC0. Any other preset, which
        /// from ExecCarrierConfigPreset means ETC1 or ETC2, is marked contiguous, and the break
        /// point keeps its value.
        /// </summary>
        public void UpdateCarrierAllocationInfo (ComponentCarrierConfigPreset presetEnum)
        {
            var allocParam = _dic.SafeGet<IEnumParameter>("CarrierAllocation");
            var bpParam = _dic.SafeGet<IEnumParameter>("AllocationBreakPoint");

            if (presetEnum == ComponentCarrierConfigPreset.ETC3)
            {
                allocParam.Value = LteAdvCarrierAllocType.NonContiguous;
                bpParam.Value = LteAdvComponentCarrier.CC0;
            }
            else
            {
                allocParam.Value = LteAdvCarrierAllocType.Contiguous;
            }
        }

        /// <summary>
        /// Spec definition
        /// Channel spacings for TS36.104, therefore new channel bw types MHz required
        /// TS 36.104 Table 5.4.1
        /// TS 36.101 Table 5.4.2
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="enumBW"></param>
        /// <returns>Channel spacing in Hz</returns>
        internal double GetChanSpacingForCarrierConfigPreset(IDataDictionary dic, IEnumParameter enumBW)
        {
            // The spacing is the base spacing for the bandwidth plus ChanSpacingDelta; a null
            // dictionary skips the delta. For example, a base of 20 MHz with a 0.3 MHz delta gives
            // 20.3 MHz.
            double channelSpacing = LteAdvUtils.GetChannelSpacing(enumBW);
            if (dic != null)
            {
                var deltaFreq = dic.SafeGet<IDoubleParameter>("ChanSpacingDelta").Value;
                channelSpacing += deltaFreq;
            }
            return channelSpacing;
        }

        /// <summary>
        /// Offset from reference frequency to the edges for respective cells with bandwidths
        /// TS 36.104 Table 5.4.1.1-3
        /// </summary>
        /// <param name="bandCategory"></param>
        /// <param name="enumBW"></param>
        /// <returns>Frequency offset in Hz</returns>
        internal double GetFreqOffsetRat(int bandCategory, IEnumParameter enumBW)
        {
            const double defaultValue = 5.0e6;
            double freqOffsetRat = defaultValue;

            // The offset from a band edge to the outermost carrier centre is half the base
            // spacing, and it does not include ChanSpacingDelta.
            freqOffsetRat = LteAdvUtils.GetChannelSpacing(enumBW) * 0.5;

            // The extra 200 kHz applies only to category 1 or 3 with Pt6Mhz or P1_4MHz. Every
            // caller in this class passes category 2, so here the result is exactly half the
            // spacing.
            if (bandCategory == 1 || bandCategory == 3 )//Band Category - 1 or 3
            {
                if ((LteBwType)enumBW.Value == LteBwType.Pt6Mhz || (LteBwType)enumBW.Value == LteBwType.P1_4MHz) 
                {
                    freqOffsetRat += 200e3;
                }
            }

            return freqOffsetRat;
        }

        /// <summary>
        /// Intraband Contiguous configuration using one composite channel to comprise continuous non-GB carrier
        /// </summary>
        /// <param name="dic"></param>
        public CarrierConfigInfo CalcETC1(IDataDictionary dic)
        {
            // A null dictionary throws ArgumentNullException here, as it does in CalcETC2 and
            // CalcETC3.
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var retInfo = new CarrierConfigInfo(dic);
            double rfBwMax, refFreq, upperEdgeFreq, lowerEdgeFreq;
            // The RF bandwidth is centred on the reference, so the edges start at refFreq ±
            // rfBwMax/2. The edge variables then move inward as carriers are placed.
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq;

            var enumBW = dic.SafeGet<IEnumParameter>("ETC1ChannelBw");
            var lteBW = (LteBwType)enumBW.Value;
            var etc1ChanBwNarrowParam = dic.SafeGet<IEnumParameter>("ETC1ChannelBwNarrow");
            var narrowLteBW = (LteBwType)etc1ChanBwNarrowParam.Value;

            // Wide carriers use ETC1ChannelBw, and a single narrow carrier uses
            // ETC1ChannelBwNarrow. Both spacings include the delta, while the edge offsets from
            // GetFreqOffsetRat do not.
            var chanSpacing = GetChanSpacingForCarrierConfigPreset(dic, enumBW);
            var half1ChanSpacing = chanSpacing * 0.5;

            var chanSpacingNarrowEnum = GetChanSpacingForCarrierConfigPreset(dic, etc1ChanBwNarrowParam);
            var half1ChanSpacingNarrowEnum = chanSpacingNarrowEnum * 0.5;

            var numOfCarriers = dic.SafeGet<IIntParameter>("ETC1MaxCarriers").Value;
            retInfo.NumCarriersMaxAllowed = numOfCarriers;

            var bandCategory = 2;
            var freqOffsetRat = GetFreqOffsetRat(bandCategory, enumBW);
            var freqOffsetRatNarrowBW = GetFreqOffsetRat(bandCategory, etc1ChanBwNarrowParam);

            // Below one wide spacing, null is returned, and ExecCarrierConfigPreset treats that as
            // no change.
            if (rfBwMax < chanSpacing) return null;

            // This is the span needed for the first pass: one wide carrier at the top edge and one
            // narrow carrier at the bottom edge, half of each spacing apart from the middle.
            var upperEdgeFreqOffset = freqOffsetRatNarrowBW + ((chanSpacing + chanSpacingNarrowEnum) * 0.5) + freqOffsetRat;

            if (rfBwMax < upperEdgeFreqOffset)//RF Bw not enough for ETC1
            {
                // When only one carrier fits, a single narrow carrier goes on the raster point
                // nearest the reference. A reference 30 kHz above a raster point gives an offset
                // of −30 kHz.
                carrierFreq = ClosestRasterFreq(refFreq) - refFreq;   // there is no point in ETC if rfBwMax is less than channel spacing (need at least one carrier)
                retInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, narrowLteBW);
                return retInfo;
            }
            bool half1ChanSpacingNarrowEnumFlag = true;
            bool flag = true;
            // Assume a 20 MHz wide and 10 MHz narrow spacing with zero delta, 60 MHz RF bandwidth,
            // the reference at 0 on the raster, and a max of 5. The edges start at ±30 MHz. Pass 1
            // puts the wide carrier at 20 (upper edge drops to 10) and the narrow carrier at −25
            // (lower edge rises to −20). Pass 2 puts a wide carrier at 0 (upper edge −10). Pass 3
            // sees a 10 MHz gap below 20 MHz and stops, leaving offsets −25, 0 and 20 MHz.
            while (!retInfo.IsCountToMax)
            {
                var halfSpacing = half1ChanSpacingNarrowEnumFlag? freqOffsetRat : half1ChanSpacing;
                var half3ChanSpacingNarrowEnum = half1ChanSpacingNarrowEnumFlag? freqOffsetRatNarrowBW : half1ChanSpacingNarrowEnum;
                
                if (((upperEdgeFreq- lowerEdgeFreq) < chanSpacing ))
	            {
                    flag = false;
                }
                else
                {
                    // Flooring keeps the carrier at or below the edge position. The new upper edge
                    // sits half a spacing below it, so the next wide carrier lands about one full
                    // spacing lower.
                    carrierFreq = upperEdgeFreq - halfSpacing;
                    carrierFreq = NextLeftRasterFreq(carrierFreq);
                    var freqOffset = carrierFreq - refFreq;
                    retInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, lteBW);
                    upperEdgeFreq = carrierFreq - half1ChanSpacing;
                }

                // The narrow carrier is placed only on the first pass, at the bottom. Ceiling
                // keeps it at or above the lower edge position.
                if (half1ChanSpacingNarrowEnumFlag)
                {
                    if ((upperEdgeFreq- lowerEdgeFreq) < chanSpacingNarrowEnum)
                    {
                        flag = false;
                    }
                    else if (!retInfo.IsCountToMax)
                    {
                        carrierFreq = lowerEdgeFreq + half3ChanSpacingNarrowEnum;
                        carrierFreq = NextRightRasterFreq(carrierFreq);
                        var freqOffset = carrierFreq - refFreq;
                        retInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, narrowLteBW);
                        lowerEdgeFreq = carrierFreq + half1ChanSpacingNarrowEnum;
                    }
                    
                }

                if (half1ChanSpacingNarrowEnumFlag)
                {
                    half1ChanSpacingNarrowEnumFlag = false;
                }

                // A failed fit in either step ends the loop, but only after the rest of the
                // current pass has run.
                if (!flag)
                {
                    break;
                }
            }

            return retInfo;
        }

        /// <summary>
        /// Intraband Contiguous configuration using two or more composite channels to comprise continuous non-GB carrier.
        /// Support non-contiguous allocation.
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public CarrierConfigInfo CalcETC2(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var retInfo = new CarrierConfigInfo(dic);
            double rfBwMax, refFreq, upperEdgeFreq, lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq;

            // Carrier i takes its bandwidth from element i of ETC2CarrierBwArray, so the carriers
            // can differ in bandwidth. ETC2MaxCarriers sets how many are tried.
            var carrierLteBwArray = dic.SafeGet<IEnumParameterArray>("ETC2CarrierBwArray");
            var numOfCarriers = dic.SafeGet<IIntParameter>("ETC2MaxCarriers").Value;
            var sideEnum = dic.SafeGet<IEnumParameter>("ETC2CarrierSide");
            var side = sideEnum.Value;
            retInfo.NumCarriersMaxAllowed = numOfCarriers;

            var bandCategory = 2;
            bool flag = true;
            for (int i = 0; i < numOfCarriers; i++)
            {
                var enumBW = carrierLteBwArray[i];
                var lteBW = (LteBwType)enumBW.Value;
                var chanSpacing = GetChanSpacingForCarrierConfigPreset(dic, enumBW);
                var half1ChanSpacing = chanSpacing * 0.5;
                var freqOffsetRat = GetFreqOffsetRat(bandCategory, enumBW);
                // The first carrier sits freqOffsetRat from the edge. Each later carrier sits half
                // its own spacing beyond the edge left by the previous one, so neighbours are
                // about (previous spacing + own spacing)/2 apart before raster snapping.
                var upperEdgeFreqOffset  = i == 0 ? freqOffsetRat : half1ChanSpacing;

                // The loop stops at the first carrier whose spacing exceeds the remaining span;
                // later, narrower carriers are not tried.
                if ((upperEdgeFreq - lowerEdgeFreq) < chanSpacing)//RF Bw not enough for ETC2
                {
                    flag = false;
                }
                else if (!retInfo.IsCountToMax)
                {
                    // Pos fills downward from the upper edge, and any other side fills upward from
                    // the lower edge. With a 20 MHz spacing, zero delta, 60 MHz RF bandwidth and
                    // the reference at 0, Pos gives carriers at 20, 0 and −20 MHz and leaves no
                    // span for a fourth.
                    if ((ComponentCarrierSide)side == ComponentCarrierSide.Pos) // carrier on positive side right to left
                    {
                        carrierFreq = upperEdgeFreq - upperEdgeFreqOffset;
                        carrierFreq = NextLeftRasterFreq(carrierFreq);
                        var freqOffset = carrierFreq - refFreq;
                        retInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, lteBW);
                        upperEdgeFreq = carrierFreq - half1ChanSpacing;
                    }
                    else
                    {
                        carrierFreq = lowerEdgeFreq + upperEdgeFreqOffset;
                        carrierFreq = NextRightRasterFreq(carrierFreq);
                        var freqOffset = carrierFreq - refFreq;
                        retInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, lteBW);
                        lowerEdgeFreq = carrierFreq + half1ChanSpacing;
                    }
                }

                if (!flag)
                {
                    break;
                }

            }

            return retInfo;
         }

        /// <summary>
        /// Interband Non-contiguous configuration comprising two non-GB carriers
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        public CarrierConfigInfo CalcETC3(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var retInfo = new CarrierConfigInfo(dic);
            double rfBwMax, refFreq, upperEdgeFreq, lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);
            double carrierFreq;

            var enumBW = dic.SafeGet<IEnumParameter>("ETC3ChannelBw");
            var lteBW = (LteBwType)enumBW.Value;
            var chanSpacing = GetChanSpacingForCarrierConfigPreset(dic, enumBW);
            var chanSpacingHalf = chanSpacing * 0.5;

            var bandFreqCategory = 2;
            var freqOffsetRat = GetFreqOffsetRat(bandFreqCategory, enumBW);

            // With less than two spacings available, a result with zero carriers and status
            // RfbwIsNotEnough is returned.
            if (rfBwMax < chanSpacing * 2)
            {
                retInfo.PresetResultStatus = CarrierConfigInfo.PresetResultStatusType.RfbwIsNotEnough; // ETC3: Total available RF BW is less than two times ChanSpacing[RF Bw class A]
                return retInfo;
            }

            // Carrier on negative side right to left
            var upperEdgeFreqOffset = freqOffsetRat;

            // Both carriers use ETC3ChannelBw. One sits the edge offset below the upper edge
            // (floored) and the other the edge offset above the lower edge (ceiled). Each edge
            // then moves half a spacing inward; with a 20 MHz spacing and 50 MHz bandwidth, the
            // carriers are at ±15 MHz and the edges meet at ±5 MHz.
            carrierFreq = upperEdgeFreq - upperEdgeFreqOffset;
            carrierFreq = NextLeftRasterFreq(carrierFreq);
            var freqOffset = carrierFreq - refFreq;
            retInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, lteBW);
            upperEdgeFreq = carrierFreq - chanSpacingHalf;

            // Carrier on positive side right to left
            var lowerEdgeFreqOffset = freqOffsetRat;

            carrierFreq = lowerEdgeFreq + lowerEdgeFreqOffset;
            carrierFreq = NextRightRasterFreq(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            retInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, lteBW);
            lowerEdgeFreq = carrierFreq + chanSpacingHalf;
            
            // When the inner edges cross, both carriers stay in the list, but the status makes
            // ExecCarrierConfigPreset discard them.
            if (lowerEdgeFreq > upperEdgeFreq)
            {
                retInfo.PresetResultStatus = CarrierConfigInfo.PresetResultStatusType.RfbwIsNotEnough; // ETC3: Separation is not enough 
                return retInfo;
            }
            return retInfo;
        }

        /// <summary>
        /// The maximum RF bandwidth is read from MaxBsRfBw, and the reference comes from the shared
        /// CarrierRefFrequency.
        /// </summary>
        private void GetFreqs(IDataDictionary dic, out double rfBwMax, out double refFreq, out double upperEdgeFreq, out double lowerEdgeFreq)
        {
            var maxBwParam = dic.SafeGet<IDoubleParameter>("MaxBsRfBw");
            rfBwMax = maxBwParam.Value;
            refFreq = LteAdvEntireCarrierInfo.CarrierRefFrequency;
            GetEdges(rfBwMax, refFreq, out upperEdgeFreq, out lowerEdgeFreq);
        }

        /// <summary>
        /// This works the same as GetFreqs but with an RF bandwidth 1.4 MHz smaller, so each edge
        /// sits 0.7 MHz further in.
        /// </summary>
        private void GetFreqs1400kHzReduced(IDataDictionary dic, out double rfBwMax, out double refFreq, out double upperEdgeFreq, out double lowerEdgeFreq)
        {
            var maxBwParam = dic.SafeGet<IDoubleParameter>("MaxBsRfBw");
            rfBwMax = maxBwParam.Value - 1.4e6;
            refFreq = LteAdvEntireCarrierInfo.CarrierRefFrequency;
            GetEdges(rfBwMax, refFreq, out upperEdgeFreq, out lowerEdgeFreq);
        }

        /// <summary>
        /// The edges are symmetric; for example, 60 MHz gives refFreq ± 30 MHz.
        /// </summary>
        private void GetEdges(double rfBwMax, double refFreq, out double upperEdgeFreq, out double lowerEdgeFreq)
        {
            double halfRfBw = rfBwMax * 0.5;
            upperEdgeFreq = refFreq + halfRfBw;
            lowerEdgeFreq = refFreq - halfRfBw;
        }

        /// <summary>
        /// Round to nearest value of supported raster freq
        /// </summary>
        /// <param name="inFreq"></param>
        /// <returns>Method returns the raster freq</returns>
        private double ClosestRasterFreq(double inFreq)
        {
            // Math.Round uses banker's rounding, so exact midpoints go to the even multiple: 1.25
            // MHz becomes 1.2 MHz and 1.35 MHz becomes 1.4 MHz.
            return Math.Round(inFreq / Raster) * Raster;
        }

        /// <summary>
        /// Getting left raster value
        /// </summary>
        /// <param name="inFreq"></param>
        /// <returns></returns>
        private double NextLeftRasterFreq(double inFreq)
        {
            // 1,234,567 Hz becomes 1.2 MHz. This is used for carriers placed from the upper edge,
            // so snapping moves them inward.
            return Math.Floor(inFreq/Raster) * Raster;
        }

        /// <summary>
        /// Getting right raster value
        /// </summary>
        /// <param name="inFreq"></param>
        /// <returns></returns>
        private double NextRightRasterFreq(double inFreq)
        {
            // 1,234,567 Hz becomes 1.3 MHz. This is used for carriers placed from the lower edge,
            // so snapping moves them inward.
            return Math.Ceiling(inFreq/Raster) * Raster;
        }

        #region Inner Class

        public struct CarrierPresetCarrierInfo
        {
            /// <summary>
            /// This is an offset from the reference frequency in Hz, not an absolute frequency.
            /// </summary>
            public double FreqOffset;
            public LteBwType LteBw;
        }

        public class CarrierConfigInfo
        {
            public int NumTotalCarriers { get; private set; }
            /// <summary>
            /// This is 0 until set, and in that case IsCountToMax is true from the start.
            /// </summary>
            public int NumCarriersMaxAllowed { private get; set; }
            public PresetResultStatusType PresetResultStatus { get; set; }
            public readonly IList<CarrierPresetCarrierInfo> CarrierInfoList = new List<CarrierPresetCarrierInfo>();

            private readonly IDataDictionary _dic;

            public CarrierConfigInfo(IDataDictionary dic)
            {
                _dic = dic;
                PresetResultStatus = PresetResultStatusType.Normal;
            }

            public enum PresetResultStatusType
            {
                Normal,
                RfbwIsNotEnough
            }

            /// <summary>
            /// Converts an absolute carrier frequency to an offset from refFreq before storing it.
            /// </summary>
            public void AddIfNumberOfCarriersIsNotMax(double carrierFreq, double refFreq, LteBwType lteBwType = LteBwType.Mhz20)
            {
                AddIfNumberOfCarriersIsNotMax(carrierFreq - refFreq, lteBwType);
            }

            /// <summary>
            /// Appends regardless of the maximum and raises NumTotalCarriers by one; callers check
            /// IsCountToMax themselves.
            /// </summary>
            public void AddIfNumberOfCarriersIsNotMax(double freqOffset, LteBwType lteBwType = LteBwType.Mhz20)
            {
                NumTotalCarriers++;
                var carrier = new CarrierPresetCarrierInfo()
                {
                    FreqOffset = freqOffset,
                    LteBw = lteBwType
                };
                CarrierInfoList.Add(carrier);
            }
            public bool IsCountToMax
            {
                get
                {
                    // Becomes true once the number of added carriers reaches the allowed maximum.
                    return NumTotalCarriers >= NumCarriersMaxAllowed;
                }
            }
        }

        #endregion
    }
}
