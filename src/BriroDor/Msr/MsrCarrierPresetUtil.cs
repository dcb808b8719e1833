/*
 * Lays out preset carrier configurations of the WCDMA, LteFdd, GSM, Cdma2k and Evdo formats inside
 * a maximum RF bandwidth centred on a reference frequency, and writes the result into the
 * instrument's carrier parameters. ExecCarrierConfPreset reads the selected CarrierConfigPreset
 * and dispatches to one static preset method. Each preset method reads bandwidth, spacings, edge
 * offsets and per-format limits from the data dictionary, then snaps carrier frequencies onto
 * per-format raster grids. Placements accumulate in a CarrierConfInfo, which counts carriers per
 * format and in total, so its guarded add stops at the configured limits. A usable result is
 * written in ascending offset order to the carrier arrays, its recorded parameter set files go to
 * the caller's callback, and the allocation type and break point follow from the preset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Msr;
using Keysight.SA.Data;

namespace BriroDor.Msr
{
    /// <summary>
    /// Instances hold the data dictionary and lazily fetched parameter handles used to write a
    /// result. The Calc methods are static and only read the dictionary they are given, so they can
    /// compute a layout without touching instrument parameters.
    /// </summary>
    public class MsrCarrierPresetUtil
    {
        /// <summary>
        /// One placed carrier as produced by the preset methods; ExecCarrierConfPreset copies
        /// FreqOffset and RadioFormatAndPSet into parameter arrays and does not write LteBw
        /// anywhere.
        /// </summary>
        public struct CarrierPresetCarrierInfo
        {
            /// <summary>
            /// Carrier frequency minus the reference frequency in Hz, so carriers below the
            /// reference have negative values and end up first after the ascending sort in
            /// ExecCarrierConfPreset.
            /// </summary>
            public double FreqOffset;
            public MsrRadioFormatAndPSet RadioFormatAndPSet;
            /// <summary>
            /// Non-LTE carriers and LTE carriers added without a bandwidth argument carry the
            /// default Bw20MHz here.
            /// </summary>
            public BriroDor.Types.LteBWType LteBw;
        }

        /// <summary>
        /// Accumulates one preset result: the carrier list, per-format and total counts checked
        /// against limits, the parameter set files to load, and a status that ExecCarrierConfPreset
        /// checks before writing anything.
        /// </summary>
        public class CarrierConfInfo
        {
            /// <summary>
            /// Only Normal lets ExecCarrierConfPreset write the carriers; the two-carrier and NTC
            /// preset methods set RfbwIsNotEnough when their fixed pattern does not fit, which
            /// makes it post a settings-conflict error instead.
            /// </summary>
            public enum PresetResultStatusType
            {
                Normal,
                RfbwIsNotEnough,
            }

            /// <summary>
            /// Per-format tally, keyed by format in FormatCarrierCounters; NumCarriersMax is read
            /// once from the dictionary when the counters are created.
            /// </summary>
            public class FormatCarrierCounter
            {
                public MsrRadioFormat RadioFormat { get; set; }
                public int NumCarriers { get; set; }
                public int NumCarriersMax { get; set; }

                /// <summary>
                /// Uses &gt;= so a maximum of 0 reports full before any carrier is added, and a
                /// count pushed past the maximum through the unguarded Add still reports full.
                /// </summary>
                public bool IsCountMax()
                {
                    return NumCarriers >= NumCarriersMax;
                }
            }

            /// <summary>
            /// Read only when the counters are first created, to fetch each format's maximum from
            /// its parameter named in MaxCarrierKeyDictinoary.
            /// </summary>
            private readonly IDataDictionary _dic;
            /// <summary>
            /// Stays null until the first access to FormatCarrierCounters builds it.
            /// </summary>
            private Dictionary<MsrRadioFormat, FormatCarrierCounter> _formatCarrierCounters;

            /// <summary>
            /// Incremented only in Add, together with the append to CarrierInfoList, so it always
            /// equals that list's count; ExecCarrierConfPreset writes it to NumOfCarriers.
            /// </summary>
            public int NumTotalCarriers { get; private set; }
            /// <summary>
            /// Fixed at 100 by the constructor; CarriersFull compares against it, and every
            /// placement loop stops once it is reached.
            /// </summary>
            private int NumTotalCarriersMax { get; set; }
            /// <summary>
            /// Each of these reads FormatCarrierCounters, so the first call of any of them builds
            /// all counters and reads all five maxima from the dictionary.
            /// </summary>
            public bool CarriersFullLteFdd { get { return FormatCarrierCounters[MsrRadioFormat.LteFdd].IsCountMax(); } }
            public bool CarriersFullWcdma { get { return FormatCarrierCounters[MsrRadioFormat.WCDMA].IsCountMax(); } }
            public bool CarriersFullGsm { get { return FormatCarrierCounters[MsrRadioFormat.GSM].IsCountMax(); } }
            public bool CarriersFullCdma2k { get { return FormatCarrierCounters[MsrRadioFormat.Cdma2k].IsCountMax(); } }
            public bool CarriersFullEvdo { get { return FormatCarrierCounters[MsrRadioFormat.Evdo].IsCountMax(); } }
            /// <summary>
            /// True only when both the total cap and this format's own maximum still leave room;
            /// for example, with a GSM maximum of 2 and two GSM carriers already placed, OkToAddGsm
            /// is false even though the total is far below 100.
            /// </summary>
            public bool OkToAddLteFdd { get { return OkToAddThisFormat(MsrRadioFormat.LteFdd); } }
            public bool OkToAddWcdma { get { return OkToAddThisFormat(MsrRadioFormat.WCDMA); } }
            public bool OkToAddGsm { get { return OkToAddThisFormat(MsrRadioFormat.GSM); } }
            public bool OkToAddCdma2k { get { return OkToAddThisFormat(MsrRadioFormat.Cdma2k); } }
            public bool OkToAddEvdo { get { return OkToAddThisFormat(MsrRadioFormat.Evdo); } }
            /// <summary>
            /// Pairs each format-and-set value with a file name in the order recorded;
            /// ExecCarrierConfPreset replays them in that order through its loadParamSet callback,
            /// and duplicates are kept.
            /// </summary>
            public IList<Tuple<MsrRadioFormatAndPSet, string>> ParamSetInfoList { get; private set; }

            /// <summary>
            /// Maps each counted format to the dictionary parameter that holds its maximum carrier
            /// count; it must be filled before FormatCarrierCounters is first read, which the
            /// constructor guarantees.
            /// </summary>
            private Dictionary<MsrRadioFormat, string> MaxCarrierKeyDictinoary { get; set; }

            /// <summary>
            /// Starts as Normal; the preset methods set it only to signal that the requested
            /// pattern does not fit the bandwidth.
            /// </summary>
            public PresetResultStatusType PresetResultStatus { get; set; }

            /// <summary>
            /// Built lazily on first read so the constructor itself reads nothing from the
            /// dictionary; the dictionary is then reused for the lifetime of this result.
            /// </summary>
            public Dictionary<MsrRadioFormat, FormatCarrierCounter> FormatCarrierCounters
            {
                get { return _formatCarrierCounters ?? (_formatCarrierCounters = CreateFormatCarrierCounters()); }
                private set { _formatCarrierCounters = value; }
            }

            /// <summary>
            /// Creates one counter per counted format with its maximum taken from the dictionary at
            /// that moment; later changes to those parameters are not seen by this result.
            /// </summary>
            private Dictionary<MsrRadioFormat, FormatCarrierCounter> CreateFormatCarrierCounters()
            {
                // Drops None, TDSCDMA and LteTdd, which have no maximum parameter; every other
                // value of the enumeration must have a key in MaxCarrierKeyDictinoary, because the
                // lookup below uses the indexer, which throws KeyNotFoundException for an absent
                // key.
                var enumerableRadioFormat = Enum.GetValues(typeof (MsrRadioFormat))
                    .Cast<MsrRadioFormat>()
                    .Where(f => MsrRadioFormat.TDSCDMA != f)
                    .Where(f => f != MsrRadioFormat.None)
                    .Where(f => f != MsrRadioFormat.LteTdd);

                // Formats left out here have no counter, so passing one of them to Add or
                // OkToAddThisFormat would throw KeyNotFoundException from the dictionary indexer.
                var dic = enumerableRadioFormat.ToDictionary(f => f,
                    f => new FormatCarrierCounter
                    {
                        RadioFormat = f,
                        NumCarriersMax = _dic.SafeGet<IIntParameter>(MaxCarrierKeyDictinoary[f]).Value
                    });
                return dic;
            }

            /// <summary>
            /// Kept in insertion order, which is placement order, not frequency order;
            /// ExecCarrierConfPreset sorts by FreqOffset before writing.
            /// </summary>
            public readonly IList<CarrierPresetCarrierInfo> CarrierInfoList = new List<CarrierPresetCarrierInfo>();

            /// <summary>
            /// Only stores the dictionary and sets up lookup tables and defaults; per-format maxima
            /// are read later, on first counter access.
            /// </summary>
            public CarrierConfInfo(IDataDictionary dic)
            {
                _dic = dic;
                // Total cap applied on top of the per-format maxima; it also bounds how many array
                // elements ExecCarrierConfPreset writes.
                NumTotalCarriersMax = 100;

                // The five keys here are exactly the formats that CreateFormatCarrierCounters
                // keeps, so every counter can find its maximum.
                MaxCarrierKeyDictinoary = new Dictionary<MsrRadioFormat, string>
                {
                    {MsrRadioFormat.LteFdd, "CarrConfPresetMaxCarriersLteFdd"},
                    {MsrRadioFormat.WCDMA, "CarrConfPresetMaxCarriersWcdma"},
                    {MsrRadioFormat.GSM, "CarrConfPresetMaxCarriersGsm"},
                    {MsrRadioFormat.Cdma2k, "CarrConfPresetMaxCarriersCdma2k"},
                    {MsrRadioFormat.Evdo, "CarrConfPresetMaxCarriersEvdo"}
                };

                // Starts empty; preset methods that return early before their AddParamSetInfo
                // calls leave it empty, and then no parameter set is loaded.
                ParamSetInfoList = new List<Tuple<MsrRadioFormatAndPSet, string>>();

                PresetResultStatus = PresetResultStatusType.Normal;
            }

            /// <summary>
            /// Overload for callers holding an absolute carrier frequency: for example, carrierFreq
            /// 2,142,600,000 and refFreq 2,140,000,000 give an offset of 2,600,000 before the
            /// guarded add.
            /// </summary>
            public void AddIfNumberOfCarriersIsNotMax(double carrierFreq, double refFreq, MsrRadioFormatAndPSet formatAndPSet,
                BriroDor.Types.LteBWType lteBwType = Types.LteBWType.Bw20MHz)
            {
                AddIfNumberOfCarriersIsNotMax(carrierFreq - refFreq, formatAndPSet, lteBwType);
            }

            /// <summary>
            /// Silently skips the carrier when the total cap or the format's maximum is reached, so
            /// callers that keep moving their boundaries after this call do so whether or not the
            /// carrier was actually added.
            /// </summary>
            public void AddIfNumberOfCarriersIsNotMax(double freqOffset, MsrRadioFormatAndPSet formatAndPSet,
                BriroDor.Types.LteBWType lteBwType = Types.LteBWType.Bw20MHz)
            {
                // The format is derived from the combined format-and-set value, so for example
                // WCDMA1 is counted against the WCDMA limit.
                var fmt = MsrUtils.GetRadioFormat(formatAndPSet);
                if (OkToAddThisFormat(fmt))
                {
                    Add(freqOffset, formatAndPSet, lteBwType);
                }
            }

            /// <summary>
            /// Unguarded add: it never checks limits, so the NTC4 preset methods, which call it
            /// directly, always get their full fixed pattern even if that exceeds the per-format
            /// maximum or the total cap.
            /// </summary>
            public void Add(double freqOffset, MsrRadioFormatAndPSet formatAndPSet,
                BriroDor.Types.LteBWType lteBwType = Types.LteBWType.Bw20MHz)
            {
                NumTotalCarriers++;

                var carrierInfo = new CarrierPresetCarrierInfo
                {
                    FreqOffset = freqOffset,
                    LteBw = lteBwType,
                    RadioFormatAndPSet = formatAndPSet
                };
                CarrierInfoList.Add(carrierInfo);

                // The counter is found from the same derived format that the guarded path checks,
                // keeping counts consistent whichever add path was used.
                var radioFormat = MsrUtils.GetRadioFormat(formatAndPSet);

                var counter = FormatCarrierCounters[radioFormat];
                counter.NumCarriers++;
            }

            /// <summary>
            /// Records which parameter set file belongs to a format-and-set value; nothing is
            /// loaded here, only queued for ExecCarrierConfPreset's callback.
            /// </summary>
            public void AddParamSetInfo(MsrRadioFormatAndPSet formatAndPSet, string paramSetFileName)
            {
                ParamSetInfoList.Add(new Tuple<MsrRadioFormatAndPSet, string>(formatAndPSet, paramSetFileName));
            }

            /// <summary>
            /// True once the total count reaches the cap of 100; the placement loops test it in
            /// their while conditions.
            /// </summary>
            public bool CarriersFull
            {
                get
                {
                    return NumTotalCarriersMax <= NumTotalCarriers;
                }
            }

            /// <summary>
            /// Combines the total cap with the format's own maximum; a format without a counter
            /// throws KeyNotFoundException here.
            /// </summary>
            private bool OkToAddThisFormat(MsrRadioFormat radioFormat)
            {
                return !CarriersFull &&
                    !FormatCarrierCounters[radioFormat].IsCountMax();
            }
        }

        /// <summary>
        /// Source of every parameter read and written by the instance methods.
        /// </summary>
        private IDataDictionary _dic;
        /// <summary>
        /// Parameter handles fetched on first use and reused by later calls; each stays null until
        /// ExecCarrierConfPreset or UpdateCarrierAllocationInfo first needs it.
        /// </summary>
        private IIntParameter _numOfCarriers;
        private IEnumParameter _carrierConfPresetEnum;
        private IBooleanParameterArray _carrierPwrPresentArray;
        private IFrequencyParameterArray _carrierFreqOffsetArray;
        private IEnumParameterArray _carrierFormatAndPSetArray;
        private IEnumParameter _carrierAllocation;
        private IIntParameter _allocationBreakPoint;
        private IIntParameter _ntc4Carriers;

        /// <summary>
        /// Grid steps in Hz for the raster helpers; WCDMA and GSM share 200,000, LTE uses 100,000,
        /// and Cdma2k and Evdo use 1,000.
        /// </summary>
        private const double RasterWcdma = 200000d;
        private const double RasterLte = 100000d;
        private const double RasterGsm = 200000d;
        private const double RasterCdma2k = 1000d;
        private const double RasterEvdo = 1000d;

        /// <summary>
        /// Parameters are not fetched here; each handle is looked up by name on its first use.
        /// </summary>
        public MsrCarrierPresetUtil(IDataDictionary dic)
        {
            _dic = dic;
        }

        /// <summary>
        /// Computes the layout for the selected preset and, when there is a usable result, writes
        /// carrier count, offsets, measure flags and format-and-set values, calls loadParamSet for
        /// each recorded file, and updates the allocation settings. loadParamSet may be null, in
        /// which case no parameter set is loaded.
        /// </summary>
        public void ExecCarrierConfPreset(Action<MsrRadioFormatAndPSet, string> loadParamSet)
        {
            CarrierConfInfo result = null;
            // The preset selector is cached after the first lookup, but its Value is read anew on
            // every call.
            if (_carrierConfPresetEnum == null)
            {
                _carrierConfPresetEnum = _dic.SafeGet<IEnumParameter>("CarrierConfigPreset");
            }

            var presetEnum = (CarrierConfigPreset) _carrierConfPresetEnum.Value;

            // Each branch picks one static preset method; all receive the same dictionary the
            // instance was built with.
            switch (presetEnum)
            {
                case CarrierConfigPreset.TC1AFdd:
                    result = CalcTC1aFdd(_dic);
                    break;
                case CarrierConfigPreset.TC2Fdd:
                    result = CalcTC2Fdd(_dic);
                    break;
                case CarrierConfigPreset.TC3AFdd:
                    result = CalcTC3aFdd(_dic);
                    break;
                case CarrierConfigPreset.TC4AFdd:
                    result = CalcTC4aFdd(_dic);
                    break;
                case CarrierConfigPreset.TC4BFdd:
                    result = CalcTC4bFdd(_dic);
                    break;
                case CarrierConfigPreset.TC4CFdd:
                    result = CalcTC4cFdd(_dic);
                    break;
                case CarrierConfigPreset.TC4DFdd:
                    result = CalcTC4dFdd(_dic);
                    break;
                case CarrierConfigPreset.TC4EFdd:
                    result = CalcTC4eFdd(_dic);
                    break;
                case CarrierConfigPreset.LTEFdd:
                    result = CalcSingleRatConfigLteFdd(_dic);
                    break;
                case CarrierConfigPreset.TC4AFddTwoCarriers:
                    result = CalcTC4aFddTwoCarriers(_dic);
                    break;
                case CarrierConfigPreset.TC4BFddTwoCarriers:
                // Both two-carrier TC4B and TC4C presets share the GSM plus LteFdd layout of
                // CalcTC4bFddTwoCarriers.
                case CarrierConfigPreset.TC4CFddTwoCarriers:
                    result = CalcTC4bFddTwoCarriers(_dic);
                    break;
                case CarrierConfigPreset.NTC1AFdd:
                    result = CalcNTC1aFdd(_dic);
                    break;
                case CarrierConfigPreset.NTC2Fdd:
                    result = CalcNTC2Fdd(_dic);
                    break;
                case CarrierConfigPreset.NTC3AFdd:
                    result = CalcNTC3aFdd(_dic);
                    break;
                case CarrierConfigPreset.NTC4AFdd:
                    result = CalcNTC4aFdd(_dic);
                    break;
                case CarrierConfigPreset.NTC4BFdd:
                    result = CalcNTC4bFdd(_dic);
                    break;
                case CarrierConfigPreset.NTC4CFdd:
                    result = CalcNTC4cFdd(_dic);
                    break;

                case CarrierConfigPreset.WCDMa:
                    result = CalcSingleRatConfigWcdma(_dic);
                    break;
                case CarrierConfigPreset.GSM:
                    result = CalcSingleRatConfigGsm(_dic);
                    break;
                case CarrierConfigPreset.Cdma2k:
                    result = CalcSingleRatConfigCdma2k(_dic);
                    break;
                case CarrierConfigPreset.Evdo:
                    result = CalcSingleRatConfigEvdo(_dic);
                    break;

                // NONE yields no result, so nothing is written and the allocation settings are
                // left untouched.
                case CarrierConfigPreset.NONE:
                    result = null;
                    break;
                // Any preset value without a branch above throws ArgumentOutOfRangeException
                // instead of being ignored.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The preset methods also return null when the relevant maximum carrier counts are
            // zero or the bandwidth is too narrow for the first carrier; in those cases nothing
            // changes and no error is posted, unlike the RfbwIsNotEnough path below.
            if (result != null)
            {
                // A non-Normal status rejects the whole result: carriers already placed in it are
                // discarded, and the instrument keeps its previous carrier setup.
                if (result.PresetResultStatus != CarrierConfInfo.PresetResultStatusType.Normal)
                {
                    var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    // Posts a settings-conflict status with empty message text, then returns
                    // before any parameter or allocation setting is changed.
                    messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.settingsConflict, "");

                    return;
                }

                // update parameters
                if (_numOfCarriers == null) _numOfCarriers =
                    _dic.SafeGet<IIntParameter>("NumOfCarriers");
                // These handles, like NumOfCarriers above, are looked up only once a result is
                // known to be usable.
                if (_carrierPwrPresentArray == null) _carrierPwrPresentArray =
                    _dic.SafeGet<IBooleanParameterArray>("MeasureCarrier");
                if (_carrierFreqOffsetArray == null) _carrierFreqOffsetArray =
                    _dic.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
                if (_carrierFormatAndPSetArray == null) _carrierFormatAndPSetArray =
                    _dic.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");

                // The count is written before the arrays; each array needs at least this many
                // elements, which the total cap bounds at 100.
                _numOfCarriers.Value = result.NumTotalCarriers;
                var countNum = 0;
                // Enumerable.OrderBy is a stable sort, so carriers with equal offsets keep their
                // placement order; after sorting, index 0 holds the lowest frequency, which the
                // allocation break point depends on.
                var sortedInfoList = from p in result.CarrierInfoList
                    orderby p.FreqOffset
                    select p;
                // Only elements 0 to NumTotalCarriers - 1 are written; elements at higher indices
                // keep whatever values they held before.
                foreach (var carrierInfo in sortedInfoList)
                {
                    _carrierFreqOffsetArray[countNum].Value = carrierInfo.FreqOffset;
                    // Every placed carrier is switched on for measurement.
                    _carrierPwrPresentArray[countNum].Value = true;
                    _carrierFormatAndPSetArray[countNum].Value = carrierInfo.RadioFormatAndPSet;

                    countNum++;
                }

                // Files are loaded after the carrier arrays are written and in the order the
                // preset method recorded them.
                if (loadParamSet != null && result.ParamSetInfoList != null)
                {
                    foreach (var item in result.ParamSetInfoList)
                    {
                        loadParamSet(item.Item1, item.Item2);
                    }
                }

                // Runs only for a usable result, so a rejected or empty preset leaves the
                // allocation type and break point unchanged.
                UpdateCarrierAllocationInfo(presetEnum);
            }
        }

        /// <summary>
        /// Sets the allocation type and break point from the preset. The NTC presets get a
        /// non-contiguous allocation whose break point matches how many of their carriers lie below
        /// the gap after sorting, and every other preset except NONE becomes contiguous. The method
        /// is public and can be called without running a preset.
        /// </summary>
        public void UpdateCarrierAllocationInfo(CarrierConfigPreset presetEnum)
        {
            if (_carrierAllocation == null) _carrierAllocation =
                _dic.SafeGet<IEnumParameter>("CarrierAllocation");
            if (_allocationBreakPoint == null) _allocationBreakPoint =
                _dic.SafeGet<IIntParameter>("AllocationBreakPoint");
            if (_ntc4Carriers == null) _ntc4Carriers =
                _dic.SafeGet<IIntParameter>("NTC4Carriers");
            // Read for every preset, although only the three NTC4 branches use it.
            var ntc4Value = _ntc4Carriers.Value;

            // The NTC1A, NTC2 and NTC3A methods place one carrier at each edge, so after the
            // ascending sort exactly one carrier lies below the gap, and the break point is 1.
            if (presetEnum == CarrierConfigPreset.NTC1AFdd)
            {
                _carrierAllocation.Value = CarrierAllocationType.NonContiguous;
                _allocationBreakPoint.Value = 1;
            }
            else if (presetEnum == CarrierConfigPreset.NTC2Fdd)
            {
                _carrierAllocation.Value = CarrierAllocationType.NonContiguous;
                _allocationBreakPoint.Value = 1;
            }
            else if (presetEnum == CarrierConfigPreset.NTC3AFdd)
            {
                _carrierAllocation.Value = CarrierAllocationType.NonContiguous;
                _allocationBreakPoint.Value = 1;
            }
            else if (presetEnum == CarrierConfigPreset.NTC4AFdd)
            {
                // The NTC4 methods put two carriers in the lower block when NTC4Carriers is 3 or 4
                // and three when it is 5 or 6; values outside 3 to 6 also get 3 here, although the
                // preset methods return null for them.
                _carrierAllocation.Value = CarrierAllocationType.NonContiguous;
                if (ntc4Value == 3 || ntc4Value == 4)
                {
                    _allocationBreakPoint.Value = 2;
                }
                else
                {
                    _allocationBreakPoint.Value = 3;
                }
            }
            else if (presetEnum == CarrierConfigPreset.NTC4BFdd)
            {
                _carrierAllocation.Value = CarrierAllocationType.NonContiguous;
                if (ntc4Value == 3 || ntc4Value == 4)
                {
                    _allocationBreakPoint.Value = 2;
                }
                else
                {
                    _allocationBreakPoint.Value = 3;
                }
            }
            else if (presetEnum == CarrierConfigPreset.NTC4CFdd)
            {
                _carrierAllocation.Value = CarrierAllocationType.NonContiguous;
                if (ntc4Value == 3 || ntc4Value == 4)
                {
                    _allocationBreakPoint.Value = 2;
                }
                else
                {
                    _allocationBreakPoint.Value = 3;
                }
            }
            else if (presetEnum != CarrierConfigPreset.NONE) 
            {
                _carrierAllocation.Value = CarrierAllocationType.Contiguous;
            }
        }

        /// <summary>
        /// Fills the bandwidth with WCDMA carriers working inward from both edges, alternating
        /// upper then lower, each pair of neighbours one spacing apart on the 200 kHz grid. It
        /// returns null when WCDMA is limited to zero carriers or not even one spacing fits.
        /// </summary>
        public static CarrierConfInfo CalcTC1aFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            // Edges are refFreq ± rfBwMax/2; for example, 20,000,000 around 2,140,000,000 gives
            // 2,130,000,000 and 2,150,000,000.
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;

            // Read here only to detect zero; the per-format limit during placement comes from the
            // counter built from the same parameter.
            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersWcdma").Value;

            if (maxCarriers == 0)
            {
                return null;
            }


            // Narrower than one spacing leaves no room for any carrier.
            if (rfBwMax < spacingWcdma)
            {
                return null;
            }

            double carrierFreq;
            double freqOffset;
            // Between one and two spacings, one carrier goes on the grid point closest to the
            // reference, and the method returns before recording a parameter set file, so none is
            // loaded for this case.
            if (rfBwMax < spacingWcdma * 2)
            {
                carrierFreq = ClosestRasterFreqWcdma(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                return carrierConfInfo;
            }

            // The band category selects the edge offset for the outermost carriers; the value is
            // used as-is from MsrUtils.
            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRat = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);
            // Only the first pass uses offsetRat from the true edges; later passes step half a
            // spacing from boundaries that already sit half a spacing beyond the last carrier,
            // which makes neighbours one spacing apart.
            bool isFirstTime = true;

            // Stays true while both sides still had room; it is set false as soon as either side's
            // gap is too narrow.
            bool breakFlagEdge = true;

            // Also stops when the WCDMA limit is reached (checked at the bottom) or when neither
            // side has room.
            while (!carrierConfInfo.CarriersFull)
            {
                var offset = isFirstTime ? offsetRat : spacingWcdmaHalf;

                // The remaining gap between the two moving boundaries must hold a whole spacing
                // before another carrier is placed on either side.
                if ((upperEdgeFreq - lowerEdgeFreq) < spacingWcdma)
                {
                    breakFlagEdge = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddWcdma)
                    {
                        // Snapping down keeps the carrier at or below the computed position. For
                        // example, with upperEdgeFreq 2,150,000,000 and offsetRat 2,500,000,
                        // 2,147,500,000 snaps to 2,147,400,000; with a spacing of 5,000,000 the
                        // boundary moves to 2,144,900,000, and the next pass places 2,142,400,000,
                        // exactly one spacing lower.
                        carrierFreq = upperEdgeFreq - offset;
                        carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                        // The upper boundary now marks the lower half-spacing edge of this
                        // carrier, so the next upper carrier lands one spacing below it.
                        upperEdgeFreq = carrierFreq - spacingWcdmaHalf;
                    }
                }

                // Rechecked because the upper carrier just narrowed the gap.
                if ((upperEdgeFreq - lowerEdgeFreq) < spacingWcdma)
                {
                    breakFlagEdge = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddWcdma)
                    {
                        // Snapping up keeps the carrier at or above the computed position. For
                        // example, with lowerEdgeFreq 2,130,000,000 and offsetRat 2,500,000,
                        // 2,132,500,000 snaps to 2,132,600,000, and the boundary moves to
                        // 2,135,100,000.
                        carrierFreq = lowerEdgeFreq + offset;
                        carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                        lowerEdgeFreq = carrierFreq + spacingWcdmaHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                // Stops after the pass in which either side ran out of room, or once the WCDMA
                // limit is reached.
                if (!breakFlagEdge || carrierConfInfo.CarriersFullWcdma)
                {
                    break;
                }
            }

            // Records one WCDMA parameter set file for WCDMA1, the only format-and-set value this
            // layout uses.
            var fileName = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileName);

            return carrierConfInfo;
        }

        /// <summary>
        /// Places LteFdd carriers of two bandwidths: the upper edge and every later carrier use
        /// LteFdd2 with the wider bandwidth, and on the first pass only one LteFdd1 carrier starts
        /// at the lower edge. It returns null when LteFdd is limited to zero carriers or one wide
        /// spacing does not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC2Fdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq;
            double freqOffset;

            // Two bandwidth selections are read: lteFddBw for the wider carriers and
            // lteFddBwNarrow for the lower-edge carrier's spacing, edge offset and parameter set
            // file.
            var lteFddBwEnum = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteFddBw = (BriroDor.Types.LteBWType) lteFddBwEnum.Value;
            var lteFddBwNarrowEnum = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBwNarrow");
            var lteFddBwNarrow = (BriroDor.Types.LteBWType) lteFddBwNarrowEnum.Value;

            // Each bandwidth has its own spacing and half spacing; later passes step by the wide
            // half spacing only.
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteFddBw);
            var spacingLteFddHalf = spacingLteFdd * 0.5;
            var spacingLteFddNarrow = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteFddBwNarrow);
            var spacingLteFddNarrowHalf = spacingLteFddNarrow * 0.5;

            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersLteFdd").Value;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            // Separate edge offsets are used for the wide carrier at the upper edge and for the
            // narrow carrier at the lower edge.
            var offsetRat = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteFddBw);
            var offsetRatNarrow = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteFddBwNarrow);

            if (maxCarriers == 0)
            {
                return null;
            }


            if (rfBwMax < spacingLteFdd)
            {
                return null;
            }

            // Below this threshold the two-bandwidth pattern is not built; for example,
            // offsetRatNarrow 1,500,000, spacingLteFdd 10,000,000, spacingLteFddNarrowHalf
            // 2,500,000 and offsetRat 5,000,000 give 1,500,000 + 6,250,000 + 5,000,000 =
            // 12,750,000.
            var minFddRfBw = offsetRatNarrow + (spacingLteFdd + spacingLteFddNarrowHalf) * 0.5 + offsetRat;
            if (rfBwMax < minFddRfBw)
            {
                // Fallback of one narrow-bandwidth carrier on the LTE grid point nearest the
                // reference; the early return records no parameter set file.
                carrierFreq = ClosestRasterFreqLte(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBwNarrow);
                return carrierConfInfo;
            }

            bool isFirstTime = true;

            bool breakFlagEdge = true;

            while (!carrierConfInfo.CarriersFull)
            {
                // The offsetNarrow value chosen for later passes is never reached, because the
                // lower side is only filled on the first pass.
                var offsetWide = isFirstTime ? offsetRat : spacingLteFddHalf;
                var offsetNarrow = isFirstTime ? offsetRatNarrow : spacingLteFddHalf;

                if ((upperEdgeFreq - lowerEdgeFreq) < spacingLteFdd)
                {
                    breakFlagEdge = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddLteFdd)
                    {
                        // The upper carrier is snapped down onto the 100 kHz grid, tagged LteFdd2
                        // with the wide bandwidth, and the boundary moves half a wide spacing
                        // below it.
                        carrierFreq = upperEdgeFreq - offsetWide;
                        carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd2, lteFddBw);
                        upperEdgeFreq = carrierFreq - spacingLteFddHalf;
                    }
                }

                // The lower side is filled only once; later passes add carriers below the upper
                // one, moving down toward this lower carrier.
                if (isFirstTime)
                {
                    if ((upperEdgeFreq - lowerEdgeFreq) < spacingLteFddNarrow)
                    {
                        breakFlagEdge = false;
                    }
                    else
                    {
                        if (carrierConfInfo.OkToAddLteFdd)
                        {
                            // Placed offsetRatNarrow above the lower edge and snapped up. The
                            // carrier is tagged LteFdd1 and recorded with lteFddBw, and the lower
                            // boundary moves up by half the narrow spacing.
                            carrierFreq = lowerEdgeFreq + offsetNarrow;
                            carrierFreq = NextRightRasterFreqLte(carrierFreq);
                            freqOffset = carrierFreq - refFreq;
                            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                            lowerEdgeFreq = carrierFreq + spacingLteFddNarrowHalf;
                        }
                    }
                }


                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                // After the first pass, breakFlagEdge can only change through the upper-side
                // check, so the loop runs until the gap above the lower carrier can no longer hold
                // a wide spacing or the LteFdd limit is reached.
                if (!breakFlagEdge || carrierConfInfo.CarriersFullLteFdd)
                {
                    break;
                }
            }

            // LteFdd1 is mapped to the narrow-bandwidth TM1_1 file and LteFdd2 to the wide one,
            // and both are queued for loading.
            var fileTM1_1_LBw = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteFddBwNarrow);
            var fileTM1_1_MBw = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteFddBw);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileTM1_1_LBw);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd2, fileTM1_1_MBw);

            return carrierConfInfo;
        }

        /// <summary>
        /// Fills the bandwidth with WCDMA carriers growing up from the lower edge and LteFdd
        /// carriers growing down from the upper edge, alternating one of each per pass. It returns
        /// null only when both limits are zero or one spacing of each format does not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC3aFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double freqOffset;

            var lteFddBwEnum = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteFddBw = (BriroDor.Types.LteBWType) lteFddBwEnum.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteFddBw);
            var spacingLteFddHalf = spacingLteFdd * 0.5;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;

            var maxCarriersLteFdd = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersLteFdd").Value;
            var maxCarriersWcdma = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersWcdma").Value;

            // If just one limit is zero, that format's counter is full from the start (0 >= 0), so
            // its side never places carriers and its exit flag is true from the first pass.
            if (maxCarriersLteFdd == 0 && maxCarriersWcdma == 0)
            {
                return null;
            }

            // Requires room for at least one carrier of each format side by side.
            if (rfBwMax < (spacingLteFdd + spacingWcdma))
            {
                return null;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteFddBw);
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);
            bool isFirstTime = true;

            // Each flag turns false when its side's gap can no longer hold that format's spacing
            // and never turns true again.
            bool breakFlagNoramlWcdma = true;
            bool breakFlagNoramlLte = true;

            while (!carrierConfInfo.CarriersFull)
            {
                var offsetLte = isFirstTime ? offsetRatLteFdd : spacingLteFddHalf;
                var offsetWcdma = isFirstTime ? offsetRatWcdma : spacingWcdmaHalf;
                // Holds the carrier frequency being placed on the current side.
                double tempFreq = 0;

                // The WCDMA side is checked first in each pass, so it gets the gap first when only
                // one more carrier fits.
                if ((upperEdgeFreq - lowerEdgeFreq) < spacingWcdma)
                {
                    breakFlagNoramlWcdma = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddWcdma)
                    {
                        // The first WCDMA sits offsetRatWcdma above the lower edge, snapped up
                        // onto the 200 kHz grid; later ones go half a spacing above the moving
                        // boundary, which makes them one spacing apart.
                        tempFreq = lowerEdgeFreq + offsetWcdma;
                        tempFreq = NextRightRasterFreqWcdma(tempFreq);
                        freqOffset = tempFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                        lowerEdgeFreq = tempFreq + spacingWcdmaHalf;
                    }
                }

                // Rechecked against the LteFdd spacing after the WCDMA placement has narrowed the
                // gap.
                if ((upperEdgeFreq - lowerEdgeFreq) < spacingLteFdd)
                {
                    breakFlagNoramlLte = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddLteFdd)
                    {
                        // Snapped down onto the 100 kHz grid, working downward from the upper edge
                        // in the same half-spacing steps.
                        tempFreq = upperEdgeFreq - offsetLte;
                        tempFreq = NextLeftRasterFreqLte(tempFreq);
                        freqOffset = tempFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                        upperEdgeFreq = tempFreq - spacingLteFddHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                // The non-short-circuit | evaluates both operands; the result is the same as ||. A
                // side counts as done when it ran out of room or reached its format limit.
                var flagWcdma = !breakFlagNoramlWcdma | carrierConfInfo.CarriersFullWcdma;
                var flagLte = !breakFlagNoramlLte | carrierConfInfo.CarriersFullLteFdd;
                // The loop ends only when both sides are done, so one format can keep filling
                // after the other stops.
                if (flagWcdma && flagLte)
                {
                    break;
                }
            }

            // Queues the LteFdd TM1_1 file for the selected bandwidth and then the WCDMA file,
            // reusing one variable for both names.
            var fileTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteFddBw);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileTM1_1);

            fileTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Builds a GSM and WCDMA layout: one GSM carrier at each edge, one or two WCDMA carriers
        /// around the reference, then more GSM carriers filling the gaps inward from the edges, and
        /// finally more WCDMA carriers growing outward from the centre. It returns null only when
        /// both limits are zero or two GSM spacings do not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC4aFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            // Four moving boundaries split the band at the midpoint: connectionFreqGsmUpper and
            // allwdEdgeGsmLower bound the lower gap, connectionFreqWcdmaLower and
            // allwdEdgeWcdmaUpper bound the upper gap. The edge GSM carriers and the central WCDMA
            // block tighten them below.
            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = (lowerEdgeFreq + upperEdgeFreq) * 0.5;
            var connectionFreqWcdmaLower = allwdEdgeGsmLower;
            var allwdEdgeWcdmaUpper = upperEdgeFreq;

            double carrierFreq = 0;
            double freqOffset;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;
            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);

            var maxCarriersWcdma = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersWcdma").Value;
            var maxCarriersGsm = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersGsm").Value;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            // With only one of the two limits at zero, the method continues and simply places no
            // carriers of that format.
            if (maxCarriersWcdma == 0 && maxCarriersGsm == 0)
            {
                return null;
            }

            if (maxCarriersGsm > 0)
            {
                // When GSM is allowed, the band must hold two GSM spacings or no layout is
                // produced.
                if (rfBwMax < (spacingGsm * 2))
                {
                    return null;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    // The upper GSM sits offsetRatGsm below the upper edge, snapped down, and the
                    // upper gap then ends half a GSM spacing below it.
                    carrierFreq = upperEdgeFreq - offsetRatGsm;
                    carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    allwdEdgeWcdmaUpper = carrierFreq - spacingGsmHalf;
                }

                if (carrierConfInfo.OkToAddGsm)
                {
                    // The lower GSM sits offsetRatGsm above the lower edge, snapped up, and the
                    // lower gap then starts half a GSM spacing above it.
                    carrierFreq = lowerEdgeFreq + offsetRatGsm;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
            }

            // Without WCDMA the result is just the edge GSM carriers, and no parameter set file is
            // recorded.
            if (maxCarriersWcdma == 0)
            {
                return carrierConfInfo;
            }

            // Free width between the two edge GSM carriers' half-spacing boundaries, in whole
            // WCDMA spacings.
            var length = allwdEdgeWcdmaUpper - connectionFreqGsmUpper;
            var numberOfAvaliableFrequency = (int) Math.Floor(length / spacingWcdma);

            // Exactly one spacing fits, so a single WCDMA goes on the 200 kHz point nearest the
            // reference. Because the floor is 1 only when length is at least one spacing, the
            // inner check does not return in this case.
            if (numberOfAvaliableFrequency == 1)
            {
                if (length < spacingWcdma)
                {
                    return carrierConfInfo;
                }

                carrierFreq = ClosestRasterFreqWcdma(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // The two inner boundaries now sit half a WCDMA spacing on each side of the
                // central carrier, shrinking the lower gap from above and the upper gap from
                // below.
                allwdEdgeGsmLower = carrierFreq - spacingWcdmaHalf;
                connectionFreqWcdmaLower = carrierFreq + spacingWcdmaHalf;
            }
            else
            {
                // Zero or more than one spacing: two WCDMA carriers are wanted, which needs two
                // full spacings.
                if (length < (spacingWcdma * 2))
                {
                    return carrierConfInfo;
                }
                var middleFreq = ClosestRasterFreqWcdma(refFreq);
                // Two carriers straddle the reference one spacing apart despite their names. For
                // example, with middleFreq 2,140,000,000 and spacing 5,000,000: 2,142,500,000
                // snaps up to 2,142,600,000 (gsmLowerFreq), and 2,137,600,000 is already on the
                // grid (wcdmaUpperFreq).
                var gsmLowerFreq = NextRightRasterFreqWcdma(middleFreq + spacingWcdmaHalf);
                var wcdmaUpperFreq = NextLeftRasterFreqWcdma(gsmLowerFreq - spacingWcdma);

                freqOffset = gsmLowerFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                freqOffset = wcdmaUpperFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // The lower gap now ends half a spacing below the lower central carrier, and the
                // upper gap starts half a spacing above the upper one.
                allwdEdgeGsmLower = wcdmaUpperFreq - spacingWcdmaHalf;
                connectionFreqWcdmaLower = gsmLowerFreq + spacingWcdmaHalf;
            }

            // Despite their names, the first flag marks the upper gap as exhausted and the second
            // the lower gap; both stay set once true.
            bool breakFlagNoramlGsm = false;
            bool breakFlagNoramlWcdma = false;

            // GSM fill: each pass adds one GSM just inside the upper gap's top and one just inside
            // the lower gap's bottom, moving inward toward the WCDMA block.
            while (!carrierConfInfo.CarriersFull)
            {
                // The gap must hold a whole GSM spacing, and both the GSM limit and the total cap
                // must still allow a carrier.
                if ((allwdEdgeWcdmaUpper - connectionFreqWcdmaLower) >= spacingGsm &&
                    (!carrierConfInfo.CarriersFullGsm && !carrierConfInfo.CarriersFull))
                {
                    // Half a GSM spacing below the current top of the upper gap, snapped down, so
                    // it sits one spacing below the previous upper GSM.
                    carrierFreq = allwdEdgeWcdmaUpper - spacingGsmHalf;
                    carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    allwdEdgeWcdmaUpper = carrierFreq - spacingGsmHalf;
                    // Leaves both fill loops early once the GSM limit or the total cap is hit,
                    // skipping the other side in this pass.
                    if (!carrierConfInfo.OkToAddGsm)
                    {
                        break;
                    }
                }
                else
                {
                    breakFlagNoramlGsm = true;
                }

                if ((allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingGsm &&
                    (!carrierConfInfo.CarriersFullGsm && !carrierConfInfo.CarriersFull))
                {
                    // Mirror of the upper side: half a spacing above the lower gap's bottom,
                    // snapped up.
                    carrierFreq = connectionFreqGsmUpper + spacingGsmHalf;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                    if (!carrierConfInfo.OkToAddGsm)
                    {
                        break;
                    }
                }
                else
                {
                    breakFlagNoramlWcdma = true;
                }

                // Ends only when both gaps have been refused at least once.
                if (breakFlagNoramlGsm && breakFlagNoramlWcdma)
                {
                    break;
                }
            }

            // Flags are reused for the WCDMA fill with the same meaning: first flag for the upper
            // gap, second for the lower.
            breakFlagNoramlGsm = false;
            breakFlagNoramlWcdma = false;

            // WCDMA fill grows outward from the central block into whatever the GSM fill left of
            // both gaps.
            while (!carrierConfInfo.CarriersFull && !carrierConfInfo.CarriersFullWcdma)
            {
                if ((allwdEdgeWcdmaUpper - connectionFreqWcdmaLower) >= spacingWcdma)
                {
                    // Placed just above the central block, snapped up, and the upper gap's bottom
                    // moves half a spacing above it.
                    carrierFreq = connectionFreqWcdmaLower + spacingWcdmaHalf;
                    carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                    connectionFreqWcdmaLower = carrierFreq + spacingWcdmaHalf;
                    // Stops both sides once the WCDMA limit or the total cap is reached.
                    if (!carrierConfInfo.OkToAddWcdma)
                    {
                        break;
                    }
                }
                else
                {
                    breakFlagNoramlGsm = true;
                }

                if ((allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingWcdma)
                {
                    // Placed just below the central block, snapped down, and the lower gap's top
                    // moves half a spacing below it.
                    carrierFreq = allwdEdgeGsmLower - spacingWcdmaHalf;
                    carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                    allwdEdgeGsmLower = carrierFreq - spacingWcdmaHalf;
                    if (!carrierConfInfo.OkToAddWcdma)
                    {
                        break;
                    }
                }
                else
                {
                    breakFlagNoramlWcdma = true;
                }

                if (breakFlagNoramlGsm && breakFlagNoramlWcdma)
                {
                    break;
                }
            }

            // Only the WCDMA parameter set file is recorded; GSM carriers get no file from this
            // preset.
            var fileTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Same layout scheme as CalcTC4aFdd with LteFdd in place of WCDMA: edge GSM carriers, one
        /// or two LteFdd carriers around the reference on the 100 kHz grid, GSM filling both gaps
        /// inward, then LteFdd growing outward. It returns null only when both limits are zero or
        /// two GSM spacings do not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC4bFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            // Boundaries split the band at the midpoint: the lower gap runs from
            // connectionFreqGsmUpper to allwdEdgeGsmLower, the upper gap from
            // connectionFreqLteFddLower to allwdEdgeLteFddUpper.
            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = (lowerEdgeFreq + upperEdgeFreq) * 0.5;
            var connectionFreqLteFddLower = allwdEdgeGsmLower;
            var allwdEdgeLteFddUpper = upperEdgeFreq;

            double carrierFreq = 0;
            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var maxCarriersLteFdd = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersLteFdd").Value;
            var maxCarriersGsm = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersGsm").Value;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            if (maxCarriersLteFdd == 0 && maxCarriersGsm == 0)
            {
                return null;
            }

            if (maxCarriersGsm > 0)
            {
                // A GSM-enabled layout needs two GSM spacings; otherwise no result is produced.
                if (rfBwMax < (spacingGsm * 2))
                {
                    return null;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    // The upper GSM carrier is snapped down below the upper edge, and the upper
                    // gap ends half a GSM spacing below it.
                    carrierFreq = upperEdgeFreq - offsetRatGsm;
                    carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    allwdEdgeLteFddUpper = carrierFreq - spacingGsmHalf;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    // The lower GSM carrier is snapped up above the lower edge, and the lower gap
                    // starts half a GSM spacing above it.
                    carrierFreq = lowerEdgeFreq + offsetRatGsm;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
            }

            // Without LteFdd the result holds only the GSM carriers and records no parameter set
            // file.
            if (maxCarriersLteFdd == 0)
            {
                return carrierConfInfo;
            }

            // Width left between the edge GSM carriers, counted in whole LteFdd spacings.
            var length = allwdEdgeLteFddUpper - connectionFreqGsmUpper;
            var numberOfAvaliableFrequency = (int) Math.Floor(length / spacingLteFdd);

            if (numberOfAvaliableFrequency == 1)
            {
                if (length < spacingLteFdd)
                {
                    return carrierConfInfo;
                }

                carrierFreq = ClosestRasterFreqLte(refFreq);
                freqOffset = carrierFreq - refFreq;
                // One LteFdd carrier goes on the 100 kHz point nearest the reference; without a
                // bandwidth argument it is recorded with the default Bw20MHz.
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeGsmLower = carrierFreq - spacingLteFddHalf;
                connectionFreqLteFddLower = carrierFreq + spacingLteFddHalf;
            }
            else
            {
                // More or fewer than one spacing: two central carriers are wanted and need two
                // full spacings.
                if (length < (spacingLteFdd * 2))
                {
                    return carrierConfInfo;
                }
                var middleFreq = ClosestRasterFreqLte(refFreq);
                // Two LteFdd carriers straddle the reference one spacing apart; for example,
                // middleFreq 2,140,000,000 with spacing 10,000,000 gives 2,145,000,000 and
                // 2,135,000,000, both already on the grid.
                var gsmLowerFreq = NextRightRasterFreqLte(middleFreq + spacingLteFddHalf);
                var lteFddUpperFreq = NextLeftRasterFreqLte(gsmLowerFreq - spacingLteFdd);

                freqOffset = gsmLowerFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
                freqOffset = lteFddUpperFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);

                // The lower gap ends half a spacing below the lower central carrier, and the upper
                // gap starts half a spacing above the upper one.
                allwdEdgeGsmLower = lteFddUpperFreq - spacingLteFddHalf;
                connectionFreqLteFddLower = gsmLowerFreq + spacingLteFddHalf;
            }

            bool breakFlagNoramlGsm = false;
            bool breakFlagNoramlLteFdd = false;

            // GSM fill: upper gap from its top downward, lower gap from its bottom upward; each
            // flag stays true once its gap is refused.
            while (!carrierConfInfo.CarriersFull)
            {
                // OkToAddGsm covers both the GSM limit and the total cap, so a format at its limit
                // sends both sides to their else branches and ends the loop.
                if (carrierConfInfo.OkToAddGsm && (allwdEdgeLteFddUpper - connectionFreqLteFddLower) >= spacingGsm)
                {
                    carrierFreq = allwdEdgeLteFddUpper - spacingGsmHalf;
                    carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    allwdEdgeLteFddUpper = carrierFreq - spacingGsmHalf;
                    // Either limit being reached ends the GSM fill immediately, even mid-pass.
                    if (carrierConfInfo.CarriersFullGsm)
                    {
                        break;
                    }
                    if (carrierConfInfo.CarriersFull)
                    {
                        break;
                    }
                }
                else
                {
                    breakFlagNoramlGsm = true;
                }

                // Mirror of the upper side, filling the lower gap upward from its bottom.
                if (carrierConfInfo.OkToAddGsm && (allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingGsm)
                {
                    carrierFreq = connectionFreqGsmUpper + spacingGsmHalf;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                    if (carrierConfInfo.CarriersFullGsm)
                    {
                        break;
                    }
                    if (carrierConfInfo.CarriersFull)
                    {
                        break;
                    }
                }
                else
                {
                    breakFlagNoramlLteFdd = true;
                }

                if (breakFlagNoramlGsm && breakFlagNoramlLteFdd)
                {
                    break;
                }
            }

            breakFlagNoramlGsm = false;
            breakFlagNoramlLteFdd = false;

            // LteFdd fill grows outward from the central block into what the GSM fill left, and
            // runs while another LteFdd carrier is allowed.
            while (carrierConfInfo.OkToAddLteFdd)
            {
                if (carrierConfInfo.OkToAddLteFdd && (allwdEdgeLteFddUpper - connectionFreqLteFddLower) >= spacingLteFdd)
                {
                    // Half an LteFdd spacing above the upper gap's bottom, snapped up, so
                    // consecutive carriers sit one spacing apart.
                    carrierFreq = connectionFreqLteFddLower + spacingLteFddHalf;
                    carrierFreq = NextRightRasterFreqLte(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
                    connectionFreqLteFddLower = carrierFreq + spacingLteFddHalf;
                }
                else
                {
                    breakFlagNoramlGsm = true;
                }

                if (carrierConfInfo.OkToAddLteFdd && (allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingLteFdd)
                {
                    // Half an LteFdd spacing below the lower gap's top, snapped down.
                    carrierFreq = allwdEdgeGsmLower - spacingLteFddHalf;
                    carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
                    allwdEdgeGsmLower = carrierFreq - spacingLteFddHalf;
                }
                else
                {
                    breakFlagNoramlLteFdd = true;
                }

                // Flags stay set once true, so the loop ends after both gaps have been refused at
                // least once.
                if (breakFlagNoramlGsm && breakFlagNoramlLteFdd)
                {
                    break;
                }
            }

            // Only the LteFdd TM1_1 file for the selected bandwidth is recorded.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Builds a GSM, LteFdd and WCDMA layout: GSM at both edges, one LteFdd and one WCDMA
        /// carrier around the reference with the LteFdd on the side chosen by
        /// CarrConfPresetLteFddLocation, then GSM filling the gaps inward, then LteFdd and WCDMA
        /// each growing outward on their own side. It returns null only when all three limits are
        /// zero or two GSM spacings do not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC4cFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = (lowerEdgeFreq + upperEdgeFreq) * 0.5;
            var connectionFreqLteFddLower = allwdEdgeGsmLower;
            var allwdEdgeLteFddUpper = upperEdgeFreq;

            double carrierFreq = 0;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;
            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var maxCarriersLteFdd = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersLteFdd").Value;
            var maxCarriersWcdma = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersWcdma").Value;
            var maxCarriersGsm = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersGsm").Value;

            // Upper puts the central LteFdd carrier above the reference and the WCDMA below; any
            // other value mirrors this.
            var lteFddLocationEnum = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddLocation");
            var lteFddLocationInt = (LteFddLocationType) lteFddLocationEnum.Value;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            if (maxCarriersLteFdd == 0 && maxCarriersWcdma == 0 && maxCarriersGsm == 0)
            {
                return null;
            }
            
            // Edge GSM carriers are placed only when more than one GSM carrier is allowed; with a
            // maximum of exactly 1 none is placed here, but the GSM fill loop below can still
            // place one inside a gap.
            if (maxCarriersGsm > 1)
            {
                if (rfBwMax < (spacingGsm * 2))
                {
                    return null;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    carrierFreq = upperEdgeFreq - offsetRatGsm;
                    carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                    // Uses the overload taking an absolute frequency, which subtracts refFreq
                    // itself.
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.GSM1);
                    allwdEdgeLteFddUpper = carrierFreq - spacingGsmHalf;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    carrierFreq = lowerEdgeFreq + offsetRatGsm;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
            }

            if (lteFddLocationInt == LteFddLocationType.Upper)
            {
                // Room between the reference and the top of the upper gap, in whole LteFdd
                // spacings; any whole spacing is enough for the central LteFdd carrier.
                var length = allwdEdgeLteFddUpper - refFreq;
                var numberOfAvaliableFrequency = (int) Math.Floor(length / spacingLteFdd);
                if (numberOfAvaliableFrequency > 0)
                {
                    // Snapped up from refFreq plus half a spacing, so the carrier's lower
                    // half-spacing boundary stays at or above the reference; the upper gap then
                    // starts half a spacing above it.
                    carrierFreq = NextRightRasterFreqLte(refFreq + spacingLteFddHalf);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.LteFdd1,
                        lteBwInt);

                    allwdEdgeGsmLower = carrierFreq - spacingLteFddHalf;
                    connectionFreqLteFddLower = carrierFreq + spacingLteFddHalf;
                }
                // Room between the lower gap's bottom and the reference, in whole WCDMA spacings.
                var lengthDiff = refFreq - connectionFreqGsmUpper;
                var numberOfAvaliableFrequencyDiff = (int) Math.Floor(lengthDiff / spacingWcdma);
                if (numberOfAvaliableFrequencyDiff > 0)
                {
                    // Snapped down from refFreq minus half a WCDMA spacing, so its upper
                    // half-spacing boundary stays at or below the reference and it cannot overlap
                    // the LteFdd carrier above.
                    carrierFreq = NextLeftRasterFreqWcdma(refFreq - spacingWcdmaHalf);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.WCDMA1);

                    // Overwrites the value set after the LteFdd carrier, so the lower gap now ends
                    // half a WCDMA spacing below the WCDMA carrier.
                    allwdEdgeGsmLower = carrierFreq - spacingWcdmaHalf;
                }
            }
            else
            {
                // Mirrored branch: the LteFdd carrier goes below the reference and the WCDMA
                // above.
                var length = refFreq - connectionFreqGsmUpper;
                var numberOfAvaliableFrequency = (int) Math.Floor(length / spacingLteFdd);
                if (numberOfAvaliableFrequency > 0)
                {
                    carrierFreq = NextLeftRasterFreqLte(refFreq - spacingLteFddHalf);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.LteFdd1,
                        lteBwInt);

                    // Both inner boundaries are set from the LteFdd carrier; the upper one is
                    // moved again if the WCDMA carrier is placed.
                    allwdEdgeGsmLower = carrierFreq - spacingLteFddHalf;
                    connectionFreqLteFddLower = carrierFreq + spacingLteFddHalf;
                }
                var lengthDiff = allwdEdgeLteFddUpper - refFreq;
                var numberOfAvaliableFrequencyDiff = (int) Math.Floor(lengthDiff / spacingWcdma);
                if (numberOfAvaliableFrequencyDiff > 0)
                {
                    carrierFreq = NextRightRasterFreqWcdma(refFreq + spacingWcdmaHalf);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.WCDMA1);

                    // The upper gap now starts half a WCDMA spacing above the WCDMA carrier.
                    connectionFreqLteFddLower = carrierFreq + spacingWcdmaHalf;
                }
            }

            var breakFlagNoramlGsm = false;
            var breakFlagNoramlLteFdd = false;
            var breakFlagNoramlWcdma = false;

            // Fills both gaps with GSM inward from the edges; the loop ends when both sides have
            // been refused, which also happens at once when OkToAddGsm is false.
            while (!carrierConfInfo.CarriersFull) // for GSM
            {
                if (carrierConfInfo.OkToAddGsm && (allwdEdgeLteFddUpper - connectionFreqLteFddLower) >= spacingGsm)
                {
                    // Snapped down half a GSM spacing below the upper gap's top, which then moves
                    // down to half a spacing below this carrier.
                    carrierFreq = allwdEdgeLteFddUpper - spacingGsmHalf;
                    carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.GSM1);
                    allwdEdgeLteFddUpper = carrierFreq - spacingGsmHalf;
                }
                else
                {
                    breakFlagNoramlGsm = true;
                }

                if (carrierConfInfo.OkToAddGsm && (allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingGsm)
                {
                    // Snapped up half a GSM spacing above the lower gap's bottom, which then moves
                    // up past this carrier.
                    carrierFreq = connectionFreqGsmUpper + spacingGsmHalf;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
                else
                {
                    breakFlagNoramlLteFdd = true;
                }
                if (breakFlagNoramlGsm && breakFlagNoramlLteFdd)
                {
                    break;
                }
            }

            // Only the LteFdd flag is reset; the GSM flags are not used again.
            breakFlagNoramlLteFdd = false;

            while (carrierConfInfo.OkToAddLteFdd) // For LTE
            {
                // With Upper, LteFdd grows upward through the upper gap from above the central
                // carriers.
                if (lteFddLocationInt == LteFddLocationType.Upper) // Upper case
                {
                    if (carrierConfInfo.OkToAddLteFdd && (allwdEdgeLteFddUpper - connectionFreqLteFddLower) >= spacingLteFdd)
                    {
                        // Each new carrier sits one spacing above the previous one after snapping
                        // up, and the gap's bottom follows it.
                        carrierFreq = connectionFreqLteFddLower + spacingLteFddHalf;
                        carrierFreq = NextRightRasterFreqLte(carrierFreq);
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
                        connectionFreqLteFddLower = carrierFreq + spacingLteFddHalf;
                    }
                    else
                    {
                        breakFlagNoramlLteFdd = true;
                    }
                }
                else
                {
                    // Otherwise LteFdd grows downward through the lower gap from below the central
                    // carriers.
                    if (carrierConfInfo.OkToAddLteFdd && (allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingLteFdd)
                    {
                        carrierFreq = allwdEdgeGsmLower - spacingLteFddHalf;
                        carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
                        allwdEdgeGsmLower = carrierFreq - spacingLteFddHalf;
                    }
                    else
                    {
                        breakFlagNoramlLteFdd = true;
                    }
                }

                // Ends at the first refusal on the chosen side; the while condition ends it when
                // the LteFdd limit or total cap is reached.
                if (breakFlagNoramlLteFdd)
                {
                    break;
                }
            }

            breakFlagNoramlWcdma = false;

            while (carrierConfInfo.OkToAddWcdma) // For WCDMA
            {
                // WCDMA takes the side opposite LteFdd: with Upper it grows downward through the
                // lower gap.
                if (lteFddLocationInt == LteFddLocationType.Upper) // Upper case
                {
                    if (carrierConfInfo.OkToAddWcdma && (allwdEdgeGsmLower - connectionFreqGsmUpper) >= spacingWcdma)
                    {
                        carrierFreq = allwdEdgeGsmLower - spacingWcdmaHalf;
                        carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.WCDMA1);
                        allwdEdgeGsmLower = carrierFreq - spacingWcdmaHalf;
                    }
                    else
                    {
                        breakFlagNoramlWcdma = true;
                    }
                }
                else
                {
                    // Otherwise WCDMA grows upward through the upper gap.
                    if (carrierConfInfo.OkToAddWcdma && (allwdEdgeLteFddUpper - connectionFreqLteFddLower) >= spacingWcdma)
                    {
                        carrierFreq = connectionFreqLteFddLower + spacingWcdmaHalf;
                        carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.WCDMA1);
                        connectionFreqLteFddLower = carrierFreq + spacingWcdmaHalf;
                    }
                    else
                    {
                        breakFlagNoramlWcdma = true;
                    }
                }

                if (breakFlagNoramlWcdma)
                {
                    break;
                }
            }


            // Queues the LteFdd TM1_1 file for the selected bandwidth and the WCDMA file, reusing
            // one variable for both names.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Adds one GSM carrier offsetRatGsm above the lower edge (snapped up) and one LteFdd
        /// carrier freqOffsetRatLte below the upper edge (snapped down) to an existing result. It
        /// returns null when the bandwidth is narrower than one GSM plus one LTE spacing. It does
        /// not read the dictionary; every value comes from the arguments.
        /// </summary>
        public static CarrierConfInfo CalcTC4OneGsmCase(CarrierConfInfo carrierConfInfo,
            double lowerEdgeFreq, double upperEdgeFreq, double refFreq, double rfBwMax, double spacingGsm, double spacingLte,
            double freqOffsetRatGsm, double freqOffsetRatLte, Types.LteBWType lteBw)
        {
            // Each add is guarded by the result's limits, so either carrier can be skipped
            // silently.
            if (rfBwMax < spacingGsm + spacingLte)
            {
                return null;
            }

            double carrierFreq;
            if (carrierConfInfo.OkToAddGsm)
            {
                carrierFreq = lowerEdgeFreq + freqOffsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.GSM1);
            }

            if (carrierConfInfo.OkToAddLteFdd)
            {
                carrierFreq = upperEdgeFreq - freqOffsetRatLte;
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                // Offsets are computed against refFreq by the absolute-frequency overload, and the
                // LTE carrier carries the given bandwidth.
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(carrierFreq, refFreq, MsrRadioFormatAndPSet.LteFdd1, lteBw);
            }

            return carrierConfInfo;
        }

        /// <summary>
        /// Places two adjacent GSM carriers at the lower edge and one WCDMA carrier at the upper
        /// edge inside a bandwidth narrowed by 600,000. It returns null only when both limits are
        /// zero or two GSM spacings do not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC4dFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            // The edges come from the reduced bandwidth, so each lies 300,000 closer to the
            // reference than in the other presets.
            GetFreqs600kHzReduced(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            // connectionFreqGsmUpper tracks the top of the GSM block growing from the lower edge;
            // allwdEdgeWcdmaUpper stays at the upper edge, because no GSM carrier is placed at the
            // top here.
            var connectionFreqGsmUpper = lowerEdgeFreq;
            var connectionFreqWcdmaLower = (lowerEdgeFreq + upperEdgeFreq) * 0.5;
            var allwdEdgeWcdmaUpper = upperEdgeFreq;

            double carrierFreq = 0;
            double freqOffset;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var maxCarriersWcdma = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersWcdma").Value;
            var maxCarriersGsm = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersGsm").Value;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            if (maxCarriersWcdma == 0 && maxCarriersGsm == 0)
            {
                return null;
            }

            if (maxCarriersGsm > 0)
            {
                // The reduced bandwidth must hold two GSM spacings when GSM is allowed.
                if (rfBwMax < (spacingGsm * 2))
                {
                    return null;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    // The first GSM sits offsetRatGsm above the lower edge, snapped up.
                    carrierFreq = lowerEdgeFreq + offsetRatGsm;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }

                if (carrierConfInfo.OkToAddGsm)
                {
                    // The second GSM lands one spacing above the first: the boundary is already
                    // half a spacing above it, and another half is added before snapping up. For
                    // example, a first carrier at 2,130,400,000 with a 600,000 spacing gives
                    // 2,131,000,000.
                    carrierFreq = connectionFreqGsmUpper + spacingGsmHalf;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
            }

            // Counts whole WCDMA spacings between the GSM block and the upper edge; any count
            // above zero allows exactly one WCDMA carrier.
            var length = allwdEdgeWcdmaUpper - connectionFreqGsmUpper;
            var numberOfAvaliableFrequency = (int) Math.Floor(length / spacingWcdma);

            if (numberOfAvaliableFrequency > 0)
            {
                // The WCDMA carrier sits offsetRatWcdma below the upper edge, snapped down onto
                // the 200 kHz grid.
                carrierFreq = allwdEdgeWcdmaUpper - offsetRatWcdma;
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
            }

            // Only the WCDMA file is recorded; the GSM carriers get none.
            var fileWcdmaTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileWcdmaTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Same two-GSM-at-bottom scheme as CalcTC4dFdd with one LteFdd carrier at the upper edge,
        /// inside the bandwidth narrowed by 600,000. It returns null only when both limits are zero
        /// or two GSM spacings do not fit.
        /// </summary>
        public static CarrierConfInfo CalcTC4eFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            // Narrowed by 600,000 in total, so each edge moves 300,000 toward the reference.
            GetFreqs600kHzReduced(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var connectionFreqGsmUpper = lowerEdgeFreq;
            var connectionFreqLteFddLower = (lowerEdgeFreq + upperEdgeFreq) * 0.5;
            var allwdEdgeLteFddUpper = upperEdgeFreq;

            double carrierFreq = 0;
            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;

            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var maxCarriersLteFdd = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersLteFdd").Value;
            var maxCarriersGsm = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersGsm").Value;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            if (maxCarriersLteFdd == 0 && maxCarriersGsm == 0)
            {
                return null;
            }

            if (maxCarriersGsm > 0)
            {
                // With GSM allowed, two GSM spacings are required.
                if (rfBwMax < (spacingGsm * 2))
                {
                    return null;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    carrierFreq = lowerEdgeFreq + offsetRatGsm;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
                if (carrierConfInfo.OkToAddGsm)
                {
                    // The second GSM carrier is stacked one spacing above the first, snapped up.
                    carrierFreq = connectionFreqGsmUpper + spacingGsmHalf;
                    carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                    freqOffset = carrierFreq - refFreq;
                    carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                    connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;
                }
            }

            // Whole LteFdd spacings between the GSM block and the upper edge; one is enough for
            // the single LteFdd carrier.
            var length = allwdEdgeLteFddUpper - connectionFreqGsmUpper;
            var numberOfAvaliableFrequency = (int) Math.Floor(length / spacingLteFdd);

            if (numberOfAvaliableFrequency > 0)
            {
                // The LteFdd carrier sits offsetRatLteFdd below the upper edge and is snapped down
                // to a multiple of RasterWcdma, then recorded with the selected bandwidth.
                carrierFreq = allwdEdgeLteFddUpper - offsetRatLteFdd;
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
            }

            // Only the LteFdd TM1_1 file for the selected bandwidth is recorded.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Places exactly one GSM carrier at the lower edge and one WCDMA carrier at the upper
        /// edge. Instead of returning null when they do not fit, it sets RfbwIsNotEnough so that
        /// ExecCarrierConfPreset reports a settings conflict.
        /// </summary>
        public static CarrierConfInfo CalcTC4aFddTwoCarriers(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq = 0;
            double freqOffset;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);

            // Too narrow for one GSM plus one WCDMA spacing: the empty result is flagged instead
            // of carriers being placed.
            if (rfBwMax < (spacingGsm + spacingWcdma))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            carrierFreq = lowerEdgeFreq + offsetRatGsm;
            carrierFreq = NextRightRasterFreqGsm(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            // Guarded add: a GSM limit of zero skips the carrier, but lowerEdgeFreq still moves to
            // half a spacing above the computed position.
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
            lowerEdgeFreq = carrierFreq + spacingGsmHalf;

            carrierFreq = upperEdgeFreq - offsetRatWcdma;
            carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            // The WCDMA carrier sits offsetRatWcdma below the upper edge, snapped down, and the
            // upper boundary moves half a WCDMA spacing below it.
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
            upperEdgeFreq = carrierFreq - spacingWcdmaHalf;

            // After snapping, the half-spacing zones of the two carriers must not cross; if they
            // do, the placed carriers stay in the list but the status makes ExecCarrierConfPreset
            // discard them.
            if (lowerEdgeFreq > upperEdgeFreq)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            // Only the WCDMA file is recorded.
            var fileWcdmaTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileWcdmaTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Places exactly one GSM carrier at the lower edge and one LteFdd carrier at the upper
        /// edge, flagging RfbwIsNotEnough when they do not fit. ExecCarrierConfPreset uses it for
        /// both two-carrier TC4B and TC4C presets.
        /// </summary>
        public static CarrierConfInfo CalcTC4bFddTwoCarriers(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = (lowerEdgeFreq + upperEdgeFreq) * 0.5;
            var connectionFreqLteFddLower = allwdEdgeGsmLower;
            var allwdEdgeLteFddUpper = upperEdgeFreq;

            double carrierFreq = 0;
            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            // Needs room for one GSM and one LteFdd spacing, otherwise the empty result is
            // flagged.
            if (rfBwMax < (spacingGsm + spacingLteFdd))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            carrierFreq = lowerEdgeFreq + offsetRatGsm;
            carrierFreq = NextRightRasterFreqGsm(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
            lowerEdgeFreq = carrierFreq + spacingGsmHalf;

            // The LteFdd carrier sits offsetRatLteFdd below the upper edge, snapped down onto the
            // 100 kHz grid.
            carrierFreq = upperEdgeFreq - offsetRatLteFdd;
            carrierFreq = NextLeftRasterFreqLte(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            // Without a bandwidth argument this carrier is recorded with the default Bw20MHz,
            // while spacing, offset and parameter file use lteBwInt.
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1);
            upperEdgeFreq = carrierFreq - spacingLteFddHalf;

            // The GSM zone's top must stay at or below the LteFdd zone's bottom; otherwise the
            // status rejects the result.
            if (lowerEdgeFreq > upperEdgeFreq)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            // Only the LteFdd TM1_1 file for the selected bandwidth is recorded.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Places one WCDMA carrier at each edge, leaving the middle empty, and flags
        /// RfbwIsNotEnough when the band is too narrow or the two carriers' half-spacing zones
        /// overlap after snapping.
        /// </summary>
        public static CarrierConfInfo CalcNTC1aFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq;
            double freqOffset;
            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;

            // Two full WCDMA spacings are required before any carrier is placed.
            if (rfBwMax < (spacingWcdma * 2))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);

            // Same value as offsetRatWcdma, used as the inset from both edges.
            var offsetAllocationBreakAndTransAreaRat = offsetRatWcdma;

            // Upper carrier snapped down, lower carrier snapped up, so both stay at least the
            // inset away from their edges.
            carrierFreq = upperEdgeFreq - offsetAllocationBreakAndTransAreaRat;
            carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
            upperEdgeFreq = carrierFreq - spacingWcdmaHalf;

            carrierFreq = lowerEdgeFreq + offsetAllocationBreakAndTransAreaRat;
            carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
            lowerEdgeFreq = carrierFreq + spacingWcdmaHalf;

            // Rejects the result when the boundary above the lower carrier has passed the boundary
            // below the upper one.
            if (lowerEdgeFreq > upperEdgeFreq)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            var fileWcdmaTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileWcdmaTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Places one LteFdd carrier at each edge and flags RfbwIsNotEnough when two LteFdd
        /// spacings do not fit or the carriers' zones overlap after snapping.
        /// </summary>
        public static CarrierConfInfo CalcNTC2Fdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq;
            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;

            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);

            // Two LteFdd spacings of the selected bandwidth are needed.
            if (rfBwMax < (spacingLteFdd * 2))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            var offsetAllocationBreakAndTransAreaRat = offsetRatLteFdd;

            carrierFreq = upperEdgeFreq - offsetAllocationBreakAndTransAreaRat;
            carrierFreq = NextLeftRasterFreqLte(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            // Both carriers are added without a bandwidth argument and are therefore recorded with
            // the default Bw20MHz.
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1);
            upperEdgeFreq = carrierFreq - spacingLteFddHalf;

            carrierFreq = lowerEdgeFreq + offsetAllocationBreakAndTransAreaRat;
            carrierFreq = NextRightRasterFreqLte(carrierFreq);
            freqOffset = carrierFreq - refFreq;
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1);
            lowerEdgeFreq = carrierFreq + spacingLteFddHalf;

            // Overlap of the two half-spacing zones after snapping makes the result invalid.
            if (lowerEdgeFreq > upperEdgeFreq)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Places one WCDMA carrier at the lower edge and one LteFdd carrier at the upper edge,
        /// flagging RfbwIsNotEnough when they do not fit.
        /// </summary>
        public static CarrierConfInfo CalcNTC3aFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;

            // Needs one LteFdd plus one WCDMA spacing.
            if (rfBwMax < (spacingLteFdd + spacingWcdma))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);

            var offsetAllocationBreakAndTransAreaLteFddRat = offsetRatLteFdd;
            var offsetAllocationBreakAndTransAreaWcdmaRat = offsetRatWcdma;

            double shiftFreq = 0;

            // The WCDMA carrier sits offsetRatWcdma above the lower edge, snapped up onto the 200
            // kHz grid; the lower boundary moves half a WCDMA spacing above it.
            shiftFreq = lowerEdgeFreq + offsetAllocationBreakAndTransAreaWcdmaRat;
            shiftFreq = NextRightRasterFreqWcdma(shiftFreq);
            freqOffset = shiftFreq - refFreq;
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
            lowerEdgeFreq = shiftFreq + spacingWcdmaHalf;

            // The LteFdd carrier sits offsetRatLteFdd below the upper edge, snapped down onto the
            // 100 kHz grid, and is recorded with the selected bandwidth.
            shiftFreq = upperEdgeFreq - offsetAllocationBreakAndTransAreaLteFddRat;
            shiftFreq = NextLeftRasterFreqLte(shiftFreq);
            freqOffset = shiftFreq - refFreq;
            carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteBwInt);
            upperEdgeFreq = shiftFreq - spacingLteFddHalf;

            // Overlapping zones invalidate the layout, though the carriers remain in the list.
            if (lowerEdgeFreq > upperEdgeFreq)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            // Queues the LteFdd TM1_1 file and the WCDMA file, reusing one variable for both
            // names.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Builds a fixed GSM and WCDMA pattern of 3 to 6 carriers split into a lower block
        /// starting at the lower edge and an upper block ending at the upper edge, chosen by
        /// NTC4Carriers. Carriers go through the unguarded Add, so per-format limits are not
        /// applied. Values outside 3 to 6 return null.
        /// </summary>
        public static CarrierConfInfo CalcNTC4aFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq = 0;
            double freqOffset;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            // Selects both the block widths and which branch below builds the pattern.
            var ntc4Carriers = dic.SafeGet<IIntParameter>("NTC4Carriers");
            var ntc4CarriersInt = ntc4Carriers.Value;

            // Width of the lower block, 6,000,000 for every carrier count.
            double spacingGsmPlusSpacingWcdmaWideBwOption = 6e6;
            double spacingGsmPlusSpacingWcdma;
            // The upper block is one WCDMA spacing wide for 3 carriers and 6,000,000 wide
            // otherwise.
            if (ntc4CarriersInt == 3)
            {
                spacingGsmPlusSpacingWcdma = spacingWcdma;
            }
            else
            {
                spacingGsmPlusSpacingWcdma = 6e6;
            }

            // allwdEdgeGsmLower and connectionFreqWcdmaLower are computed here but later steps
            // read only connectionFreqGsmUpper and allwdEdgeWcdmaUpper, which each branch
            // overwrites.
            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = lowerEdgeFreq + spacingGsmPlusSpacingWcdmaWideBwOption;
            var connectionFreqWcdmaLower = upperEdgeFreq - spacingGsmPlusSpacingWcdma;
            var allwdEdgeWcdmaUpper = upperEdgeFreq;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);

            // Both blocks must fit side by side: for 3 carriers that is 6,000,000 plus one WCDMA
            // spacing, otherwise 12,000,000.
            if (rfBwMax < (spacingGsmPlusSpacingWcdmaWideBwOption + spacingGsmPlusSpacingWcdma))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            double gsmLowerFreq = 0;
            double gsmUpperFreq = 0;

            if (ntc4CarriersInt == 3)
            {
                // 3 carriers: two GSM carriers spanning the lower block and one WCDMA carrier at
                // the upper edge.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // Ignoring snapping, the first GSM sits at lowerEdge + offsetRatGsm and this one
                // at lowerEdge + 6,000,000 − offsetRatGsm, so both are inset by offsetRatGsm from
                // the ends of the lower block.
                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingWcdmaWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // The lower block's top boundary is half a GSM spacing above its upper GSM
                // carrier.
                connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;

                // The WCDMA carrier sits offsetRatWcdma below the upper edge, snapped down, and
                // the upper block's bottom boundary is half a WCDMA spacing below it.
                carrierFreq = upperEdgeFreq - offsetRatWcdma;
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                allwdEdgeWcdmaUpper = carrierFreq - spacingWcdmaHalf;
            }
            else if (ntc4CarriersInt == 4)
            {
                // 4 carriers: GSM and WCDMA in the lower block, GSM and WCDMA in the upper block.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // Ignoring snapping, this lands at lowerEdge + 6,000,000 − offsetRatWcdma, so the
                // WCDMA carrier is inset from the top of the lower block by its own edge offset.
                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingWcdmaWideBwOption - offsetRatGsm - offsetRatWcdma);
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // The lower block's top boundary is half a WCDMA spacing above its WCDMA carrier.
                connectionFreqGsmUpper = carrierFreq + spacingWcdmaHalf;

                // The upper block starts from a GSM carrier offsetRatGsm below the upper edge.
                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // Mirror of the lower block: roughly upperEdge − 6,000,000 + offsetRatWcdma,
                // snapped down.
                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingWcdma - offsetRatGsm - offsetRatWcdma);
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                allwdEdgeWcdmaUpper = carrierFreq - spacingWcdmaHalf;
            }
            else if (ntc4CarriersInt == 5)
            {
                // 5 carriers: the 3-carrier lower block with a WCDMA carrier added between its two
                // GSM carriers, plus the GSM and WCDMA upper block of the 4-carrier case.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingWcdmaWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // The midpoint of the two GSM carriers, snapped up onto the 200 kHz grid.
                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // Set from gsmUpperFreq before that variable is reused for the upper block's GSM
                // carrier below.
                connectionFreqGsmUpper = gsmUpperFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingWcdma - offsetRatGsm - offsetRatWcdma);
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                allwdEdgeWcdmaUpper = carrierFreq - spacingWcdmaHalf;
            }
            else if (ntc4CarriersInt == 6)
            {
                // 6 carriers: both blocks hold two GSM carriers with a WCDMA carrier between them.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingWcdmaWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add( freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                connectionFreqGsmUpper = gsmUpperFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // The upper block mirrors the lower one; its lower GSM carrier sits about
                // spacingGsmPlusSpacingWcdma − 2 × offsetRatGsm below the upper GSM carrier and is
                // snapped down.
                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingWcdma - 2 * offsetRatGsm);
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // The midpoint of the upper block's GSM pair, snapped down onto the 200 kHz grid.
                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // Here the upper block's bottom boundary is half a GSM spacing below its lower GSM
                // carrier, which is its lowest carrier.
                allwdEdgeWcdmaUpper = gsmLowerFreq - spacingGsmHalf;
            }
            else
            {
                // Carrier counts other than 3 to 6 produce no result, which ExecCarrierConfPreset
                // treats as nothing to do, without an error.
                return null;
            }

            // The width check above ignores snapping and half-spacing margins, so the blocks can
            // still collide; the lower block's top must not pass the upper block's bottom.
            if (connectionFreqGsmUpper > allwdEdgeWcdmaUpper)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            // Only the WCDMA file is recorded.
            var fileWcdmaTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileWcdmaTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Same fixed-pattern scheme as CalcNTC4aFdd with LteFdd in place of WCDMA: GSM and LteFdd
        /// carriers in a lower and an upper block, 3 to 6 carriers added unguarded, and null for
        /// any other count.
        /// </summary>
        public static CarrierConfInfo CalcNTC4bFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq = 0;
            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var ntc4Carriers = dic.SafeGet<IIntParameter>("NTC4Carriers");
            var ntc4CarriersInt = ntc4Carriers.Value;

            double spacingGsmPlusSpacingLteFdd;
            double spacingGsmPlusSpacingLteFddWideBwOption;
            // For 3 carriers the lower block is 6,000,000 wide and the upper one spacing wide;
            // otherwise both blocks are one LteFdd spacing plus 1,000,000.
            if (ntc4CarriersInt == 3)
            {
                spacingGsmPlusSpacingLteFddWideBwOption = 6e6;
                spacingGsmPlusSpacingLteFdd = spacingLteFdd;
            }
            else
            {
                // For example, a 10,000,000 spacing makes both blocks 11,000,000 wide, so rfBwMax
                // must be at least 22,000,000.
                spacingGsmPlusSpacingLteFddWideBwOption = spacingLteFdd + 1e6;
                spacingGsmPlusSpacingLteFdd = spacingLteFdd + 1e6;
            }

            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = lowerEdgeFreq + spacingGsmPlusSpacingLteFddWideBwOption;
            var connectionFreqLteFddLower = upperEdgeFreq - spacingGsmPlusSpacingLteFdd;
            var allwdEdgeLteFddUpper = upperEdgeFreq;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            if (rfBwMax < (spacingGsmPlusSpacingLteFddWideBwOption + spacingGsmPlusSpacingLteFdd))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            double gsmLowerFreq = 0;
            double gsmUpperFreq = 0;

            if (ntc4CarriersInt == 3)
            {
                // 3 carriers: two GSM carriers across the lower block and one LteFdd carrier at
                // the upper edge.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatLteFdd;
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                // Without a bandwidth argument every LteFdd carrier in this method is recorded
                // with the default Bw20MHz.
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddUpper = carrierFreq - spacingLteFddHalf;
            }
            else if (ntc4CarriersInt == 4)
            {
                // 4 carriers: GSM and LteFdd in each block, each LteFdd inset from its block's
                // inner end by offsetRatLteFdd.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // Ignoring snapping, this lands at lowerEdge + block width − offsetRatLteFdd,
                // snapped up onto the 100 kHz grid.
                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - offsetRatGsm - offsetRatLteFdd);
                carrierFreq = NextRightRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                connectionFreqGsmUpper = carrierFreq + spacingLteFddHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingLteFdd - offsetRatGsm - offsetRatLteFdd);
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddUpper = carrierFreq - spacingLteFddHalf;
            }
            else if (ntc4CarriersInt == 5)
            {
                // 5 carriers: GSM pair with a central LteFdd carrier in the lower block, GSM and
                // LteFdd in the upper block.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextRightRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                connectionFreqGsmUpper = gsmUpperFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingLteFdd - offsetRatGsm - offsetRatLteFdd);
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddUpper = carrierFreq - spacingLteFddHalf;
            }
            else if (ntc4CarriersInt == 6)
            {
                // 6 carriers: each block holds a GSM pair with an LteFdd carrier at their snapped
                // midpoint.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextRightRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                connectionFreqGsmUpper = gsmUpperFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // The upper block's second GSM carrier lies about block width − 2 × offsetRatGsm
                // below the top GSM carrier, snapped down.
                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingLteFdd - 2 * offsetRatGsm);
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddUpper = gsmLowerFreq - spacingGsmHalf;
            }
            else
            {
                // Counts outside 3 to 6 yield no result and no error.
                return null;
            }

            // Rejects the layout when snapping and margins make the two blocks overlap.
            if (connectionFreqGsmUpper > allwdEdgeLteFddUpper)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            // Only the LteFdd TM1_1 file for the selected bandwidth is recorded.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Fixed GSM, WCDMA and LteFdd pattern of 3 to 6 carriers: the lower block holds GSM and
        /// WCDMA, the upper block holds LteFdd and, from 4 carriers on, GSM. Carriers go through
        /// the unguarded Add, and any count outside 3 to 6 returns null.
        /// </summary>
        public static CarrierConfInfo CalcNTC4cFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            double carrierFreq = 0;
            double freqOffset;

            var lteBw = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteBwInt = (BriroDor.Types.LteBWType) lteBw.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteBwInt);
            var spacingLteFddHalf = spacingLteFdd * 0.5;
            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;
            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var ntc4Carriers = dic.SafeGet<IIntParameter>("NTC4Carriers");
            var ntc4CarriersInt = ntc4Carriers.Value;

            // The lower block is always 6,000,000 wide.
            double spacingGsmPlusSpacingLteFddWideBwOption = 6e6;
            double spacingGsmPlusSpacingLteFddAndWcdma;
            // The upper block is one LteFdd spacing wide for 3 carriers and one spacing plus
            // 1,000,000 otherwise.
            if (ntc4CarriersInt == 3)
            {
                spacingGsmPlusSpacingLteFddAndWcdma = spacingLteFdd;
            }
            else
            {
                spacingGsmPlusSpacingLteFddAndWcdma = spacingLteFdd + 1e6;
            }

            var connectionFreqGsmUpper = lowerEdgeFreq;
            var allwdEdgeGsmLower = lowerEdgeFreq + spacingGsmPlusSpacingLteFddWideBwOption;
            var connectionFreqLteFddLower = upperEdgeFreq - spacingGsmPlusSpacingLteFddAndWcdma;
            var allwdEdgeLteFddupper = upperEdgeFreq;

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRatLteFdd = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteBwInt);
            var offsetRatGsm = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);
            var offsetRatWcdma = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);

            if (rfBwMax < (spacingGsmPlusSpacingLteFddWideBwOption + spacingGsmPlusSpacingLteFddAndWcdma))
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }
            var gsmLowerFreq = 0.0;
            var gsmUpperFreq = 0.0;
            if (ntc4CarriersInt == 3)
            {
                // 3 carriers: GSM at the lower edge, WCDMA inset at the top of the lower block,
                // LteFdd at the upper edge.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // Ignoring snapping, this lands at lowerEdge + 6,000,000 − offsetRatWcdma, snapped
                // up onto the 200 kHz grid.
                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - offsetRatGsm - offsetRatWcdma);
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                connectionFreqGsmUpper = carrierFreq + spacingWcdmaHalf;

                // The LteFdd carrier sits offsetRatLteFdd below the upper edge, snapped down, and
                // is recorded with the default Bw20MHz.
                carrierFreq = upperEdgeFreq - offsetRatLteFdd;
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddupper = carrierFreq - spacingLteFddHalf;
            }
            else if (ntc4CarriersInt == 4)
            {
                // 4 carriers: GSM and WCDMA in the lower block, GSM and LteFdd in the upper block.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - offsetRatGsm - offsetRatWcdma);
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                connectionFreqGsmUpper = carrierFreq + spacingWcdmaHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // Ignoring snapping, this lands at upperEdge − upper block width +
                // offsetRatLteFdd, snapped down onto the 100 kHz grid.
                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingLteFddAndWcdma - offsetRatGsm - offsetRatLteFdd);
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddupper = carrierFreq - spacingLteFddHalf;
            }
            else if (ntc4CarriersInt == 5)
            {
                // 5 carriers: GSM pair with a central WCDMA carrier in the lower block, GSM and
                // LteFdd in the upper block.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // Taken from the lower block's upper GSM carrier before gsmUpperFreq is reused for
                // the upper block.
                connectionFreqGsmUpper = gsmUpperFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingLteFddAndWcdma - offsetRatGsm - offsetRatLteFdd);
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddupper = carrierFreq - spacingLteFddHalf;
            }
            else if (ntc4CarriersInt == 6)
            {
                // 6 carriers: GSM pair with a central WCDMA carrier below, GSM pair with a central
                // LteFdd carrier above.
                carrierFreq = lowerEdgeFreq + offsetRatGsm;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = gsmLowerFreq + (spacingGsmPlusSpacingLteFddWideBwOption - 2 * offsetRatGsm);
                carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.WCDMA1);

                // Here the lower block's top boundary is half a GSM spacing above the WCDMA
                // carrier, the last carrier placed in that block.
                connectionFreqGsmUpper = carrierFreq + spacingGsmHalf;

                carrierFreq = upperEdgeFreq - offsetRatGsm;
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmUpperFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                // The upper block's lower GSM carrier lies about block width − 2 × offsetRatGsm
                // below its upper GSM carrier, snapped down.
                carrierFreq = gsmUpperFreq - (spacingGsmPlusSpacingLteFddAndWcdma - 2 * offsetRatGsm);
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                gsmLowerFreq = carrierFreq;
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.GSM1);

                carrierFreq = (gsmLowerFreq + gsmUpperFreq) / 2;
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.Add(freqOffset, MsrRadioFormatAndPSet.LteFdd1);

                allwdEdgeLteFddupper = gsmLowerFreq - spacingGsmHalf;
            }
            else
            {
                return null;
            }

            // The lower block's top boundary must not pass the upper block's bottom boundary after
            // snapping.
            if (connectionFreqGsmUpper > allwdEdgeLteFddupper)
            {
                carrierConfInfo.PresetResultStatus = CarrierConfInfo.PresetResultStatusType.RfbwIsNotEnough;
                return carrierConfInfo;
            }

            // Queues the LteFdd TM1_1 file and then the WCDMA file.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteBwInt);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            var fileWcdmaTM1_1 = MsrUtils.GetPredefParamSetFileNameWcdma();
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.WCDMA1, fileWcdmaTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// Fills the bandwidth with LteFdd carriers centred on the reference: one carrier on the
        /// reference when the fitting count is odd, two straddling it when even, then pairs added
        /// outward, upper then lower, while the occupied span plus one more spacing still fits. It
        /// returns null when the limit is zero or one spacing does not fit.
        /// </summary>
        public static CarrierConfInfo CalcSingleRatConfigLteFdd(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var centerFreqAdjustment = ClosestRasterFreqLte(refFreq) - refFreq;

            upperEdgeFreq += centerFreqAdjustment;
            lowerEdgeFreq += centerFreqAdjustment;

            double carrierFreq;
            double freqOffset;

            var lteFddBwEnum = dic.SafeGet<IEnumParameter>("CarrConfPresetLteFddBw");
            var lteFddBw = (BriroDor.Types.LteBWType) lteFddBwEnum.Value;
            var spacingLteFdd = MsrUtils.GetChanSpacingForCarrierConfPresetLteFdd(dic, lteFddBw);
            var spacingLteFddHalf = spacingLteFdd * 0.5;

            // Zero means no LteFdd carrier is wanted, and the method returns null before placing
            // anything.
            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersLteFdd").Value;

            if (maxCarriers == 0)
            {
                return null;
            }


            if (rfBwMax < spacingLteFdd)
            {
                return null;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRat = MsrUtils.GetFreqOffsetRat(MsrRadioFormat.LteFdd, bandCategory, lteFddBw);

            // Only the parity of this count is used. For example, rfBwMax 20,000,000, offsetRat
            // 2,500,000 and spacing 5,000,000 give floor(15,000,000 / 5,000,000) + 1 = 4, an even
            // count.
            var maxCarrierNumFittedIn = Math.Floor((rfBwMax - offsetRat * 2d) / spacingLteFdd) + 1d;

            // Capping by the limit can change parity: a fit of 4 with a limit of 3 starts from a
            // single centred carrier.
            maxCarrierNumFittedIn = Math.Min(maxCarrierNumFittedIn, maxCarriers);

            var isEven = (int) (maxCarrierNumFittedIn % 2d) == 0;

            double upperShiftFreq;
            double lowerShiftFreq;

            if (!isEven)
            {
                // Odd count: the first carrier takes the grid point nearest the reference, and the
                // occupied span starts as that carrier ± offsetRat.
                carrierFreq = ClosestRasterFreqLte(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                lowerEdgeFreq = carrierFreq - offsetRat;
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingLteFddHalf;
                lowerShiftFreq = carrierFreq - spacingLteFddHalf;
            }
            else
            {
                // Even count: with refFreq 2,140,000,000 and a 5,000,000 spacing, this carrier
                // lands at 2,142,500,000, already on the 100 kHz grid.
                carrierFreq = refFreq + spacingLteFddHalf;
                carrierFreq = NextRightRasterFreqLte(carrierFreq); //As far away as possible from refFreq
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingLteFddHalf;

                // The second carrier goes one spacing lower, here 2,137,500,000, so the span runs
                // from 2,135,000,000 to 2,145,000,000.
                carrierFreq -= spacingLteFdd; //before is Right
                carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                lowerEdgeFreq = carrierFreq - offsetRat;

                lowerShiftFreq = carrierFreq - spacingLteFddHalf;
            }

            bool isFirstTime = true;
            bool breakUpperFreq = true;
            bool breakLowerFreq = true;

            while (!carrierConfInfo.CarriersFull)
            {
                // upper edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingLteFdd) > rfBwMax)
                {
                    breakUpperFreq = false;
                }
                else
                {
                    // Continuing the even example with rfBwMax 20,000,000: the span of 10,000,000
                    // plus 5,000,000 fits, so 2,147,500,000 is added and the upper edge moves to
                    // 2,150,000,000.
                    if (carrierConfInfo.OkToAddLteFdd)
                    {
                        carrierFreq = upperShiftFreq + spacingLteFddHalf;
                        carrierFreq = NextRightRasterFreqLte(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                        upperEdgeFreq = carrierFreq + offsetRat;
                        upperShiftFreq = carrierFreq + spacingLteFddHalf;
                    }
                }

                // lower edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingLteFdd) > rfBwMax)
                {
                    breakLowerFreq = false;
                }
                else
                {
                    // The lower side then adds 2,132,500,000, since 15,000,000 + 5,000,000 equals
                    // rfBwMax and only exceeding it is refused; the next upper check sees
                    // 25,000,000 and stops, leaving 4 carriers.
                    if (carrierConfInfo.OkToAddLteFdd)
                    {
                        carrierFreq = lowerShiftFreq - spacingLteFddHalf;
                        carrierFreq = NextLeftRasterFreqLte(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.LteFdd1, lteFddBw);
                        lowerEdgeFreq = carrierFreq - offsetRat;
                        lowerShiftFreq = carrierFreq - spacingLteFddHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                // The loop stops at the first side that no longer fits, so growth stays balanced
                // around the reference.
                if (!breakUpperFreq || !breakLowerFreq ||
                    carrierConfInfo.CarriersFullLteFdd)
                {
                    break;
                }

            }

            // Records the LteFdd TM1_1 file for the selected bandwidth.
            var fileLteFddTM1_1 = MsrUtils.GetPredefParamSetFileNameLteFdd(LteTestModelType.TM1_1, lteFddBw);
            carrierConfInfo.AddParamSetInfo(MsrRadioFormatAndPSet.LteFdd1, fileLteFddTM1_1);

            return carrierConfInfo;
        }

        /// <summary>
        /// WCDMA version of the centred single-format fill: odd fitting counts start with one
        /// carrier on the reference and even ones with two straddling it, then carriers are added
        /// outward while the span fits. No parameter set file is recorded, so loadParamSet is not
        /// called for this preset.
        /// </summary>
        public static CarrierConfInfo CalcSingleRatConfigWcdma(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var centerFreqAdjustment = ClosestRasterFreqWcdma(refFreq) - refFreq;

            upperEdgeFreq += centerFreqAdjustment;
            lowerEdgeFreq += centerFreqAdjustment;

            double carrierFreq;
            double freqOffset;

            var spacingWcdma = MsrUtils.GetChanSpacingForCarrierConfPresetWcdma(dic);
            var spacingWcdmaHalf = spacingWcdma * 0.5;

            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersWcdma").Value;

            if (maxCarriers == 0)
            {
                return null;
            }


            if (rfBwMax < spacingWcdma)
            {
                return null;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRat =
                MsrUtils.GetFreqOffsetRat(MsrRadioFormat.WCDMA, bandCategory, Types.LteBWType.Bw20MHz);

            // Decides only whether placement starts with one or two carriers; for example, rfBwMax
            // 15,000,000, offsetRat 2,500,000 and spacing 5,000,000 give 2 + 1 = 3, which is odd.
            var maxCarrierNumFittedIn = Math.Floor((rfBwMax - offsetRat * 2d) / spacingWcdma) + 1d;

            maxCarrierNumFittedIn = Math.Min(maxCarrierNumFittedIn, maxCarriers);

            var isEven = (int) (maxCarrierNumFittedIn % 2d) == 0;

            double upperShiftFreq;
            double lowerShiftFreq;

            if (!isEven)
            {
                // With that odd count and refFreq 2,140,000,000, the first carrier is
                // 2,140,000,000, and the loop then adds 2,145,000,000 and 2,135,000,000 before the
                // next check sees 20,000,000 exceed 15,000,000.
                carrierFreq = ClosestRasterFreqWcdma(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                lowerEdgeFreq = carrierFreq - offsetRat;
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingWcdmaHalf;
                lowerShiftFreq = carrierFreq - spacingWcdmaHalf;
            }
            else
            {
                // Snapped up onto the 200 kHz grid; with a spacing that is not a multiple of
                // 400,000, the two straddling carriers sit unevenly around the reference.
                carrierFreq = refFreq + spacingWcdmaHalf;
                carrierFreq = NextRightRasterFreqWcdma(carrierFreq); //As far away as possible from refFreq
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingWcdmaHalf;

                carrierFreq -= spacingWcdma; //before is Right
                carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                lowerEdgeFreq = carrierFreq - offsetRat;

                lowerShiftFreq = carrierFreq - spacingWcdmaHalf;
            }

            bool isFirstTime = true;
            bool breakUpperFreq = true;
            bool breakLowerFreq = true;

            while (!carrierConfInfo.CarriersFull)
            {
                // upper edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingWcdma) > rfBwMax)
                {
                    breakUpperFreq = false;
                }
                else
                {
                    // New upper carriers go one spacing above the previous outermost one, snapped
                    // up, and the span's upper edge becomes the carrier plus offsetRat.
                    if (carrierConfInfo.OkToAddWcdma)
                    {
                        carrierFreq = upperShiftFreq + spacingWcdmaHalf;
                        carrierFreq = NextRightRasterFreqWcdma(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                        upperEdgeFreq = carrierFreq + offsetRat;
                        upperShiftFreq = carrierFreq + spacingWcdmaHalf;
                    }
                }

                // lower edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingWcdma) > rfBwMax)
                {
                    breakLowerFreq = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddWcdma)
                    {
                        carrierFreq = lowerShiftFreq - spacingWcdmaHalf;
                        carrierFreq = NextLeftRasterFreqWcdma(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.WCDMA1);
                        lowerEdgeFreq = carrierFreq - offsetRat;
                        lowerShiftFreq = carrierFreq - spacingWcdmaHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                // Ends when either side would overflow rfBwMax, the WCDMA limit is reached, or the
                // total cap is hit.
                if (!breakUpperFreq || !breakLowerFreq ||
                    carrierConfInfo.CarriersFullWcdma)
                {
                    break;
                }

            }

            return carrierConfInfo;
        }

        /// <summary>
        /// GSM version of the centred single-format fill on the 200 kHz grid, with the GSM spacing,
        /// edge offset and limit. No parameter set file is recorded.
        /// </summary>
        public static CarrierConfInfo CalcSingleRatConfigGsm(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var centerFreqAdjustment = ClosestRasterFreqGsm(refFreq) - refFreq;

            upperEdgeFreq += centerFreqAdjustment;
            lowerEdgeFreq += centerFreqAdjustment;

            double carrierFreq;
            double freqOffset;

            var spacingGsm = MsrUtils.GetChanSpacingForCarrierConfPresetGsm(dic);
            var spacingGsmHalf = spacingGsm * 0.5;

            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersGsm").Value;

            if (maxCarriers == 0)
            {
                return null;
            }


            if (rfBwMax < spacingGsm)
            {
                return null;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRat =
                MsrUtils.GetFreqOffsetRat(MsrRadioFormat.GSM, bandCategory, Types.LteBWType.Bw20MHz);

            // Only the parity matters: an odd count starts from one carrier on the reference, an
            // even count from two carriers straddling it.
            var maxCarrierNumFittedIn = Math.Floor((rfBwMax - offsetRat * 2d) / spacingGsm) + 1d;

            maxCarrierNumFittedIn = Math.Min(maxCarrierNumFittedIn, maxCarriers);

            var isEven = (int) (maxCarrierNumFittedIn % 2d) == 0;

            double upperShiftFreq;
            double lowerShiftFreq;

            // One carrier on the GSM grid point nearest the reference; the span starts as that
            // carrier ± offsetRat.
            if (!isEven)
            {
                carrierFreq = ClosestRasterFreqGsm(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                lowerEdgeFreq = carrierFreq - offsetRat;
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingGsmHalf;
                lowerShiftFreq = carrierFreq - spacingGsmHalf;
            }
            else
            {
                // First carrier at least half a spacing above the reference after snapping up; the
                // second follows one spacing below it, snapped down.
                carrierFreq = refFreq + spacingGsmHalf;
                carrierFreq = NextRightRasterFreqGsm(carrierFreq); //As far away as possible from refFreq
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingGsmHalf;

                carrierFreq -= spacingGsm; //before is Right
                carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                lowerEdgeFreq = carrierFreq - offsetRat;

                lowerShiftFreq = carrierFreq - spacingGsmHalf;
            }

            bool isFirstTime = true;
            bool breakUpperFreq = true;
            bool breakLowerFreq = true;

            while (!carrierConfInfo.CarriersFull)
            {
                // upper edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingGsm) > rfBwMax)
                {
                    breakUpperFreq = false;
                }
                else
                {
                    // Outward growth alternates upper then lower, one spacing beyond the current
                    // outermost carrier on each side.
                    if (carrierConfInfo.OkToAddGsm)
                    {
                        carrierFreq = upperShiftFreq + spacingGsmHalf;
                        carrierFreq = NextRightRasterFreqGsm(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                        upperEdgeFreq = carrierFreq + offsetRat;
                        upperShiftFreq = carrierFreq + spacingGsmHalf;
                    }
                }

                // lower edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingGsm) > rfBwMax)
                {
                    breakLowerFreq = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddGsm)
                    {
                        carrierFreq = lowerShiftFreq - spacingGsmHalf;
                        carrierFreq = NextLeftRasterFreqGsm(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.GSM1);
                        lowerEdgeFreq = carrierFreq - offsetRat;
                        lowerShiftFreq = carrierFreq - spacingGsmHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                // Stops at the first side that would overflow rfBwMax, or at the GSM limit or
                // total cap.
                if (!breakUpperFreq || !breakLowerFreq ||
                    carrierConfInfo.CarriersFullGsm)
                {
                    break;
                }

            }

            return carrierConfInfo;
        }

        /// <summary>
        /// Cdma2k version of the centred single-format fill on the 1,000 Hz grid. No parameter set
        /// file is recorded.
        /// </summary>
        public static CarrierConfInfo CalcSingleRatConfigCdma2k(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            // The edges are shifted here, but both branches below reassign them from the placed
            // carriers.
            var centerFreqAdjustment = ClosestRasterFreqCdma2k(refFreq) - refFreq;

            upperEdgeFreq += centerFreqAdjustment;
            lowerEdgeFreq += centerFreqAdjustment;

            double carrierFreq;
            double freqOffset;

            var spacingCdma2k = MsrUtils.GetChanSpacingForCarrierConfPresetCdma2k(dic);
            var spacingCdma2kHalf = spacingCdma2k * 0.5;

            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersCdma2k").Value;

            if (maxCarriers == 0)
            {
                return null;
            }


            if (rfBwMax < spacingCdma2k)
            {
                return null;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRat =
                MsrUtils.GetFreqOffsetRat(MsrRadioFormat.Cdma2k, bandCategory, Types.LteBWType.Bw20MHz);

            // For example, rfBwMax 5,000,000, offsetRat 625,000 and spacing 1,250,000 give
            // floor(3,750,000 / 1,250,000) + 1 = 4, an even count.
            var maxCarrierNumFittedIn = Math.Floor((rfBwMax - offsetRat * 2d) / spacingCdma2k) + 1d;

            maxCarrierNumFittedIn = Math.Min(maxCarrierNumFittedIn, maxCarriers);

            var isEven = (int) (maxCarrierNumFittedIn % 2d) == 0;

            double upperShiftFreq;
            double lowerShiftFreq;

            if (!isEven)
            {
                carrierFreq = ClosestRasterFreqCdma2k(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Cdma2k1);
                lowerEdgeFreq = carrierFreq - offsetRat;
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingCdma2kHalf;
                lowerShiftFreq = carrierFreq - spacingCdma2kHalf;
            }
            else
            {
                carrierFreq = refFreq + spacingCdma2kHalf;
                // With refFreq 2,140,000,000 and that spacing, the two starting carriers are
                // 2,140,625,000 and 2,139,375,000, both already on the 1,000 Hz grid.
                carrierFreq = NextRightRasterFreqCdma2k(carrierFreq); //As far away as possible from refFreq
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Cdma2k1);
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingCdma2kHalf;

                carrierFreq -= spacingCdma2k; //before is Right
                carrierFreq = NextLeftRasterFreqCdma2k(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Cdma2k1);
                lowerEdgeFreq = carrierFreq - offsetRat;

                lowerShiftFreq = carrierFreq - spacingCdma2kHalf;
            }

            bool isFirstTime = true;
            bool breakUpperFreq = true;
            bool breakLowerFreq = true;

            while (!carrierConfInfo.CarriersFull)
            {
                // upper edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingCdma2k) > rfBwMax)
                {
                    breakUpperFreq = false;
                }
                else
                {
                    // Each new carrier goes one spacing beyond the outermost one on its side, and
                    // the span's edge follows it at offsetRat.
                    if (carrierConfInfo.OkToAddCdma2k)
                    {
                        carrierFreq = upperShiftFreq + spacingCdma2kHalf;
                        carrierFreq = NextRightRasterFreqCdma2k(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Cdma2k1);
                        upperEdgeFreq = carrierFreq + offsetRat;
                        upperShiftFreq = carrierFreq + spacingCdma2kHalf;
                    }
                }

                // lower edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingCdma2k) > rfBwMax)
                {
                    breakLowerFreq = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddCdma2k)
                    {
                        carrierFreq = lowerShiftFreq - spacingCdma2kHalf;
                        carrierFreq = NextLeftRasterFreqCdma2k(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Cdma2k1);
                        lowerEdgeFreq = carrierFreq - offsetRat;
                        lowerShiftFreq = carrierFreq - spacingCdma2kHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                if (!breakUpperFreq || !breakLowerFreq ||
                    carrierConfInfo.CarriersFullCdma2k)
                {
                    break;
                }

            }

            // The result carries only Cdma2k1 carriers.
            return carrierConfInfo;
        }

        /// <summary>
        /// Evdo version of the centred single-format fill, using the same 1,000 Hz step as Cdma2k
        /// but Evdo's own spacing, edge offset and limit. No parameter set file is recorded.
        /// </summary>
        public static CarrierConfInfo CalcSingleRatConfigEvdo(IDataDictionary dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException();
            }

            var carrierConfInfo = new CarrierConfInfo(dic);

            double rfBwMax;
            double refFreq;
            double upperEdgeFreq;
            double lowerEdgeFreq;
            GetFreqs(dic, out rfBwMax, out refFreq, out upperEdgeFreq, out lowerEdgeFreq);

            var centerFreqAdjustment = ClosestRasterFreqEvdo(refFreq) - refFreq;

            upperEdgeFreq += centerFreqAdjustment;
            lowerEdgeFreq += centerFreqAdjustment;

            double carrierFreq;
            double freqOffset;

            var spacingEvdo = MsrUtils.GetChanSpacingForCarrierConfPresetEvdo(dic);
            var spacingEvdoHalf = spacingEvdo * 0.5;

            // A limit of zero returns null; a positive limit also caps the fitting count before
            // its parity is taken.
            var maxCarriers = dic.SafeGet<IIntParameter>("CarrConfPresetMaxCarriersEvdo").Value;

            if (maxCarriers == 0)
            {
                return null;
            }


            if (rfBwMax < spacingEvdo)
            {
                return null;
            }

            var bandCategory = dic.SafeGet<IIntParameter>("BandCategory").Value;
            var offsetRat =
                MsrUtils.GetFreqOffsetRat(MsrRadioFormat.Evdo, bandCategory, Types.LteBWType.Bw20MHz);

            var maxCarrierNumFittedIn = Math.Floor((rfBwMax - offsetRat * 2d) / spacingEvdo) + 1d;

            maxCarrierNumFittedIn = Math.Min(maxCarrierNumFittedIn, maxCarriers);

            var isEven = (int) (maxCarrierNumFittedIn % 2d) == 0;

            double upperShiftFreq;
            double lowerShiftFreq;

            if (!isEven)
            {
                // Odd count: one carrier on the nearest 1,000 Hz point to the reference.
                carrierFreq = ClosestRasterFreqEvdo(refFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Evdo1);
                lowerEdgeFreq = carrierFreq - offsetRat;
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingEvdoHalf;
                lowerShiftFreq = carrierFreq - spacingEvdoHalf;
            }
            else
            {
                carrierFreq = refFreq + spacingEvdoHalf;
                carrierFreq = NextRightRasterFreqEvdo(carrierFreq); //As far away as possible from refFreq
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Evdo1);
                upperEdgeFreq = carrierFreq + offsetRat;

                upperShiftFreq = carrierFreq + spacingEvdoHalf;

                // The second starting carrier is one spacing below the first, snapped down.
                carrierFreq -= spacingEvdo; //before is Right
                carrierFreq = NextLeftRasterFreqEvdo(carrierFreq);
                freqOffset = carrierFreq - refFreq;
                carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Evdo1);
                lowerEdgeFreq = carrierFreq - offsetRat;

                lowerShiftFreq = carrierFreq - spacingEvdoHalf;
            }

            bool isFirstTime = true;
            bool breakUpperFreq = true;
            bool breakLowerFreq = true;

            while (!carrierConfInfo.CarriersFull)
            {
                // upper edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingEvdo) > rfBwMax)
                {
                    breakUpperFreq = false;
                }
                else
                {
                    // Upper growth happens before lower growth in each pass, so when room remains
                    // for only one more carrier it goes above the reference.
                    if (carrierConfInfo.OkToAddEvdo)
                    {
                        carrierFreq = upperShiftFreq + spacingEvdoHalf;
                        carrierFreq = NextRightRasterFreqEvdo(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Evdo1);
                        upperEdgeFreq = carrierFreq + offsetRat;
                        upperShiftFreq = carrierFreq + spacingEvdoHalf;
                    }
                }

                // lower edge case
                if ((upperEdgeFreq - lowerEdgeFreq + spacingEvdo) > rfBwMax)
                {
                    breakLowerFreq = false;
                }
                else
                {
                    if (carrierConfInfo.OkToAddEvdo)
                    {
                        carrierFreq = lowerShiftFreq - spacingEvdoHalf;
                        carrierFreq = NextLeftRasterFreqEvdo(carrierFreq);
                        freqOffset = carrierFreq - refFreq;
                        carrierConfInfo.AddIfNumberOfCarriersIsNotMax(freqOffset, MsrRadioFormatAndPSet.Evdo1);
                        lowerEdgeFreq = carrierFreq - offsetRat;
                        lowerShiftFreq = carrierFreq - spacingEvdoHalf;
                    }
                }

                if (isFirstTime)
                {
                    isFirstTime = false;
                }

                if (!breakUpperFreq || !breakLowerFreq ||
                    carrierConfInfo.CarriersFullEvdo)
                {
                    break;
                }

            }

            // The result carries only Evdo1 carriers.
            return carrierConfInfo;
        }

        /// <summary>
        /// Reads the maximum bandwidth from MaxBsRfBw and the shared reference frequency, then
        /// derives the symmetric edges; every preset method except the two reduced-bandwidth ones
        /// starts here.
        /// </summary>
        private static void GetFreqs(IDataDictionary dic, out double rfBwMax, out double refFreq, out double upperEdgeFreq, out double lowerEdgeFreq)
        {
            var maxRfBw = dic.SafeGet<IDoubleParameter>("MaxBsRfBw");
            rfBwMax = maxRfBw.Value;
            // The reference comes from the static MsrEntireCarrierInfo.CarrierRefFrequency, not
            // from the dictionary, so all offsets are relative to that shared value.
            refFreq = MsrEntireCarrierInfo.CarrierRefFrequency;

            GetEdges(rfBwMax, refFreq, out upperEdgeFreq, out lowerEdgeFreq);
        }

        /// <summary>
        /// Same as GetFreqs but removes 600,000 from the bandwidth before deriving edges; used by
        /// the TC4D and TC4E presets.
        /// </summary>
        private static void GetFreqs600kHzReduced(IDataDictionary dic, out double rfBwMax, out double refFreq, out double upperEdgeFreq, out double lowerEdgeFreq)
        {
            var maxRfBw = dic.SafeGet<IDoubleParameter>("MaxBsRfBw");
            rfBwMax = maxRfBw.Value - 600000; // top&bottom 300kHz margin
            refFreq = MsrEntireCarrierInfo.CarrierRefFrequency;

            GetEdges(rfBwMax, refFreq, out upperEdgeFreq, out lowerEdgeFreq);
        }

         /// <summary>
         /// Places the edges symmetrically: rfBwMax 20,000,000 around 2,140,000,000 gives
         /// 2,150,000,000 and 2,130,000,000. A negative bandwidth would put the upper edge below
         /// the lower one.
         /// </summary>
         private static void GetEdges(double rfBwMax, double refFreq, out double upperEdgeFreq, out double lowerEdgeFreq)
        {
            var offsetBwMaxHalf = rfBwMax * 0.5;
            upperEdgeFreq = refFreq + offsetBwMaxHalf;
            lowerEdgeFreq = refFreq - offsetBwMaxHalf;
        }

        /// <summary>
        /// 200 kHz Raster
        /// </summary>
        private static double ClosestRasterFreqWcdma(double inFreq)
        {
            // Math.Round rounds halves to even, so 2,140,100,000 (10700.5 steps) becomes
            // 2,140,000,000 while 2,140,300,000 (10701.5 steps) becomes 2,140,400,000; a value
            // already on the grid comes back unchanged.
            var freqOut = Math.Round(inFreq / RasterWcdma) * RasterWcdma;

            return freqOut;
        }

        /// <summary>
        /// 200 kHz Raster
        /// </summary>
        private static double NextLeftRasterFreqWcdma(double inFreq)
        {
            // Rounds down: 2,147,500,000 is 10737.5 steps, floored to 10737, giving 2,147,400,000.
            // Upper-side placements use this so a carrier never ends above its computed position.
            var freqOut = Math.Floor(inFreq / RasterWcdma) * RasterWcdma;

            return freqOut;
        }

        /// <summary>
        /// 200 kHz Raster
        /// </summary>
        private static double NextRightRasterFreqWcdma(double inFreq)
        {
            // Rounds up: 2,142,500,000 is 10712.5 steps, so the result is 10713 steps, or
            // 2,142,600,000. Lower-side placements use this so a carrier never ends below its
            // computed position.
            var freqOut = Math.Ceiling(inFreq / RasterWcdma) * RasterWcdma;

            return freqOut;
        }

        /// <summary>
        /// 100 kHz Raster
        /// </summary>
        private static double ClosestRasterFreqLte(double inFreq)
        {
            // Halves round to even here too: 2,140,050,000 is 21400.5 steps of 100,000 and becomes
            // 2,140,000,000.
            var freqOut = Math.Round(inFreq / RasterLte) * RasterLte;

            return freqOut;
        }

        /// <summary>
        /// 100 kHz Raster
        /// </summary>
        private static double NextLeftRasterFreqLte(double inFreq)
        {
            // 2,137,550,000 is 21375.5 steps, floored to 21375, giving 2,137,500,000.
            var freqOut = Math.Floor(inFreq / RasterLte) * RasterLte;

            return freqOut;
        }

        /// <summary>
        /// 100 kHz Raster
        /// </summary>
        private static double NextRightRasterFreqLte(double inFreq)
        {
            // 2,142,550,000 is 21425.5 steps, raised to 21426, giving 2,142,600,000.
            var freqOut = Math.Ceiling(inFreq / RasterLte) * RasterLte;

            return freqOut;
        }

        /// <summary>
        /// 200 kHz Raster
        /// </summary>
        private static double ClosestRasterFreqGsm(double inFreq)
        {
            // RasterGsm has the same value as RasterWcdma, so GSM and WCDMA carriers share grid
            // points: 935,300,000 is 4676.5 steps and rounds to the even 4676, giving 935,200,000.
            var freqOut = Math.Round(inFreq / RasterGsm) * RasterGsm;

            return freqOut;
        }

        /// <summary>
        /// 200 kHz Raster
        /// </summary>
        private static double NextLeftRasterFreqGsm(double inFreq)
        {
            // 935,350,000 is 4676.75 steps, floored to 4676, giving 935,200,000.
            var freqOut = Math.Floor(inFreq / RasterGsm) * RasterGsm;

            return freqOut;
        }

        /// <summary>
        /// 200 kHz Raster
        /// </summary>
        private static double NextRightRasterFreqGsm(double inFreq)
        {
            // 935,250,000 is 4676.25 steps, raised to 4677, giving 935,400,000.
            var freqOut = Math.Ceiling(inFreq / RasterGsm) * RasterGsm;

            return freqOut;
        }

        /// <summary>
        /// Public, unlike the WCDMA, LTE and GSM helpers. On the 1,000 Hz grid, 869,700,500 is
        /// 869700.5 steps and rounds to the even 869700, giving 869,700,000.
        /// </summary>
        public static double ClosestRasterFreqCdma2k(double inFreq)
        {
            var freqOut = Math.Round(inFreq / RasterCdma2k) * RasterCdma2k;

            return freqOut;
        }

        /// <summary>
        /// 869,700,900 is floored to 869,700,000.
        /// </summary>
        public static double NextLeftRasterFreqCdma2k(double inFreq)
        {
            var freqOut = Math.Floor(inFreq / RasterCdma2k) * RasterCdma2k;

            return freqOut;
        }

        /// <summary>
        /// 869,700,100 is raised to 869,701,000.
        /// </summary>
        public static double NextRightRasterFreqCdma2k(double inFreq)
        {
            var freqOut = Math.Ceiling(inFreq / RasterCdma2k) * RasterCdma2k;

            return freqOut;
        }

        /// <summary>
        /// Same 1,000 Hz step as Cdma2k, so the two formats produce identical grid points for the
        /// same input.
        /// </summary>
        public static double ClosestRasterFreqEvdo(double inFreq)
        {
            var freqOut = Math.Round(inFreq / RasterEvdo) * RasterEvdo;

            return freqOut;
        }

        /// <summary>
        /// Rounds down to the 1,000 Hz grid, for example 869,700,900 to 869,700,000.
        /// </summary>
        public static double NextLeftRasterFreqEvdo(double inFreq)
        {
            var freqOut = Math.Floor(inFreq / RasterEvdo) * RasterEvdo;

            return freqOut;
        }

        /// <summary>
        /// Rounds up to the 1,000 Hz grid, for example 869,700,100 to 869,701,000.
        /// </summary>
        public static double NextRightRasterFreqEvdo(double inFreq)
        {
            var freqOut = Math.Ceiling(inFreq / RasterEvdo) * RasterEvdo;

            return freqOut;
        }

        /// <summary>
        /// Returns the bandwidth actually covered once the outermost carrier positions, offsetRat
        /// inside each edge, are snapped inward by the two delegates, with offsetRat added back on
        /// each side. The left delegate must round down and the right one round up for the result
        /// to shrink rather than grow.
        /// </summary>
        private static double CalcEffectiveRfBw(double refFreq, double rfBwMax, double offsetRat, Func<double, double> getRasterLeft, Func<double, double> getRasterRight)
        {
            var offsetBwMaxHalf = rfBwMax * 0.5;
            var freqLowerEdge = refFreq - offsetBwMaxHalf;
            var freqUpperEdge = refFreq + offsetBwMaxHalf;

            // With refFreq 2,140,000,000, rfBwMax 20,000,000, offsetRat 2,500,000 and the WCDMA
            // helpers, 2,147,500,000 snaps to 2,147,400,000 and 2,132,500,000 to 2,132,600,000, so
            // the result is 14,800,000 + 5,000,000 = 19,800,000.
            var effectiveRfBw = getRasterLeft(freqUpperEdge - offsetRat) - getRasterRight(freqLowerEdge + offsetRat) +
                                offsetRat * 2d;

            return effectiveRfBw;
        }
    }
}
