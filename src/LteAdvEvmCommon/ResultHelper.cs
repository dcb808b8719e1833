/*
 * Turns each carrier's demodulator output table into cached numbers, display text and list
 * parameters for a multi-carrier LTE and NB-IoT EVM measurement. A fixed table of ResultSpec
 * entries defines each result: its lookup key, its link, technology and antenna flags, and how it
 * is formatted. The same table index serves as the cache column, the display item's row and the
 * position in every selection array. The expected call order is construction, Initialize,
 * PrepareResources, then UpdateSetup to map carriers to output slots; the Update and Get methods
 * then read the measurement result through GetMacOutput. Up to five component carrier slots are
 * handled, and a 200 kHz bandwidth switches a slot to the NB-IoT rules.
 */
using Agilent.TMFrameworkInternal;
namespace BriroDor.Measurements.LteAdvEvmCommon
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.LochnessServerConstants;
    using BriroDor.LogicalLicenseInterfaces;
    using BriroDor.LteAdv;
    using BriroDor.MAC.Msr;
    using BriroDor.Measurements.Lte;
    using BriroDor.Measurements.LteAdv;
    using BriroDor.Measurements.LteAdvCommon;
    using BriroDor.Measurements.LteAdvEvm;
    using BriroDor.PlatformDatabaseInterfaces;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    /// Owns the result tables and caches for one measurement instance. The cache arrays and the
    /// carrier map stay null until Initialize, so no update, display handler or Get method may run
    /// before it.
    /// </summary>
    public class ResultHelper
    {
        /// <summary>
        /// Describes one result row. It holds the key used to look the value up in a carrier's
        /// output table, a ResultKind flag set that decides for which link, technology and antenna
        /// setup the row is filled, and the rules for turning the number into text.
        /// </summary>
        internal class ResultSpec
        {
            /// <summary>
            /// Starts with Kind INVALID, which has no bits, so an unset spec matches no kind test
            /// that has a bit set. With no FormatSpec, Suffix or FormatFunc, FormatResult prints
            /// the plain default text of the double.
            /// </summary>
            public ResultSpec()
            {
                this.Label = null;
                this.BebopKey = null;
                this.Kind = ResultKind.INVALID;
                this.FormatSpec = null;
                this.Suffix = null;
                this.FormatFunc = null;
            }

            public string Label { get; set; }
            public string BebopKey { get; set; }
            public ResultKind Kind { get; set; }
            public string FormatSpec { get; set; }
            public string Suffix { get; set; }

            public Func<double, string> FormatFunc { get; set; }
            /// <summary>
            /// Both bits must be present. For EVM, Kind is DOWN|UP|LTE|NBIoT (51), and 51 &amp; 17
            /// equals 17, so EVM counts as an LTE downlink row. A BER row has Kind 4, and 4 &amp;
            /// 17 = 0, so it does not.
            /// </summary>
            public bool IsDownlink { get { return IsKind(ResultKind.DOWN | ResultKind.LTE); } }
            public bool IsUplink { get { return IsKind(ResultKind.UP | ResultKind.LTE); } }

            /// <summary>
            /// Same test with the NBIoT bit in place of LTE. Sync Type has no NBIoT bit, so it is
            /// neither an NB-IoT downlink nor an NB-IoT uplink row.
            /// </summary>
            public bool IsNBIoTDownlink { get { return IsKind(ResultKind.DOWN | ResultKind.NBIoT); } }
            public bool IsNBIoTUplink { get { return IsKind(ResultKind.UP | ResultKind.NBIoT); } }

            /// <summary>
            /// True only when every bit of testKind is set in Kind; extra bits in Kind do not
            /// matter.
            /// </summary>
            public bool IsKind(ResultKind testKind)
            {
                return IsKind(testKind, testKind);
            }

            /// <summary>
            /// Masks Kind with kindMask and compares the result to kindValue, so any bit that is in
            /// the mask but not in the value must be absent. UpdateResultCache uses this to drop
            /// MIMO_SKIP rows. With UP|LTE (18) and two antennas the mask is 26: IQ Gain Imbalance
            /// (59) gives 59 &amp; 26 = 26, not 18, and is skipped, while EVM (51) gives 18 and is
            /// kept.
            /// </summary>
            public bool IsKind(ResultKind kindMask, ResultKind kindValue)
            {
                return (kindMask & this.Kind) == kindValue;
            }

            /// <summary>
            /// The order of the tests matters. The -999 or NaN check comes first, so missing values
            /// show as "---" even for rows with their own FormatFunc. A FormatFunc then takes
            /// precedence over both FormatSpec and Suffix.
            /// </summary>
            public string FormatResult(double result)
            {
                if (result == -999 || Double.IsNaN(result))
                {
                    return "---";
                }
                else if (FormatFunc != null)
                {
                    return FormatFunc(result);
                }
                else
                {
                    string space = " ";
                    string ret = string.Empty;

                    if (!string.IsNullOrEmpty(FormatSpec))
                    {
                        // Decimal specs truncate toward zero before formatting, because the "D"
                        // format accepts only integers. For example, 12.7 with "D" prints "12".
                        if (FormatSpec.StartsWith(FORMAT_DECIMAL))
                        {
                            ret = ((int)result).ToString(FormatSpec);
                        }
                        else if (FormatSpec.StartsWith("A"))
                        {
                            // Specs that start with "A" go through the engineering formatter as a
                            // composite format such as "{0:A5}". The suffix is then appended
                            // without a separating space.
                            string format = "{0:" + FormatSpec + "}";
                            ret = string.Format(EngineeringFormatter.Default, format, result);
                            // When the formatter's text ends in "?", only that last character is
                            // replaced with the micro sign; the number before it is kept.
                            if (ret.EndsWith(CDF_SI_MICRO_WRONG, StringComparison.InvariantCulture))
                            {
                                ret = ret.Substring(0, ret.Length - 1) + CDF_SI_MICRO_FIXED;
                            }
                            space = string.Empty;
                        }
                        else
                        {
                            // Other specs use standard numeric formats in the current culture.
                            // With a period as decimal separator, -12.345 with "F2" gives "-12.35"
                            // and, with the dBm suffix, "-12.35 dBm"; 0.00123 with "E3" gives
                            // "1.230E-003".
                            ret = result.ToString(FormatSpec);
                        }
                    }
                    else
                    {
                        // Rows with no spec, such as RU/Preamble Index, print the default text of
                        // the double.
                        ret = result.ToString();
                    }

                    if (!string.IsNullOrEmpty(Suffix))
                    {
                        ret = ret + space + Suffix;
                    }

                    return ret;
                }
            }
        }

        /// <summary>
        /// Stored as the Appendix of each display item so the update handlers can find the cache
        /// cell again. Cross-carrier items always carry CC_ID 0, and only their Index is read.
        /// </summary>
        private class ResultIndex
        {
            public int CC_ID { get; private set; }
            public int Index { get; private set; }
            public ResultIndex(int ccID, int index)
            {
                this.CC_ID = ccID;
                this.Index = index;
            }
        }

        /// <summary>
        /// Flag set for a result row. DOWN and UP select the link, LTE and NBIoT the carrier
        /// technology, and BER marks the bit error rate rows. MIMO_SKIP marks rows left empty when
        /// a carrier uses more than one transmit antenna or NRS port.
        /// </summary>
        [Flags]
        internal enum ResultKind
        {
            INVALID = 0,
            DOWN = 1,
            UP = 2,
            BER = 4,
            MIMO_SKIP = 8,
            LTE = 16,
            NBIoT = 32,
            UP_DOWN = DOWN | UP,
        }

        /// <summary>
        /// Format specs read by FormatResult. "D" truncates to an integer, a leading "A" selects
        /// the engineering formatter, and anything else is passed to double.ToString as a standard
        /// numeric format.
        /// </summary>
        private const string FORMAT_A5 = "A5";
        private const string FORMAT_DECIMAL = "D";
        private const string FORMAT_E3 = "E3";
        private const string FORMAT_F2 = "F2";
        private const string FORMAT_F3 = "F3";
        private const string FORMAT_F5 = "F5";
        private const string SUFFIX_DB = "dB";
        private const string SUFFIX_DBM = "dBm";
        private const string SUFFIX_DEG = "deg";
        private const string SUFFIX_HERTZ = "Hz";
        private const string SUFFIX_PERCENT_PEAK = "%pk";
        private const string SUFFIX_PERCENT_RMS = "%rms";
        private const string SUFFIX_SECOND = "s";
        /// <summary>
        /// Pair used by FormatResult to replace a trailing "?" from the engineering formatter with
        /// the micro sign.
        /// </summary>
        private const string CDF_SI_MICRO_WRONG = "?";
        private const string CDF_SI_MICRO_FIXED = "µ";

        /// <summary>
        /// Measurement data dictionary that holds every setting read and every result parameter
        /// written by this class.
        /// </summary>
        private IDataDictionary _DataDic;
        /// <summary>
        /// Chooses between the TDD and FDD BER license when UpdateResultSelList decides whether the
        /// 256QAM EVM row may be selected.
        /// </summary>
        private bool _isTdd;

        /// <summary>
        /// A row's index in _ResultSpecList is also its column in the five-row result cache and its
        /// position in the enable and target selection arrays.
        /// </summary>
        private ResultSpec[] _ResultSpecList;
        private ResultSpec[] _CrossCCResultSpecList;
        private ResultSpec[] _IQOffsetResultSpecList;

        // result cache
        private double[,] _ResultCache;
        /// <summary>
        /// Holds only the enabled cross-carrier results, CrossCCResultCount entries, for the
        /// display handler. The published list uses the full-length segment instead.
        /// </summary>
        private double[] _CrossCCResultCache;
        private double[,] _IQOffsetResultCache;

        // MAC
        private int[] _MacIndexLUT;
        /// <summary>
        /// When false, GetMacOutput indexes the output list by carrier number instead of by the
        /// compacted slot from _MacIndexLUT. The slot range check still applies in that case.
        /// </summary>
        public  bool  EnableMacIndexMapping { get; private set; }

        /// <summary>
        /// One reusable segment per carrier slot, filled with the selected results in
        /// UpdateResults. Their memory comes from the measurement's array manager in
        /// PrepareResources.
        /// </summary>
        private ArraySegmentEx<double>[] _ResultForCCsArray = new ArraySegmentEx<double>[5].Initialize(() => new ArraySegmentEx<double>());
        /// <summary>
        /// Sized to the full cross-carrier table, so the unused tail entries are published as NaN.
        /// </summary>
        private ArraySegmentEx<double> _CrossCCResultSegArray = new ArraySegmentEx<double>();
        /// <summary>
        /// Holds three IQ offset values for each available carrier, packed back to back in carrier
        /// order.
        /// </summary>
        private ArraySegmentEx<double> _IQOffsetResultSegArray = new ArraySegmentEx<double>();

        /// <summary>
        /// ResultCount is the length of the spec table. The kind-based counts below rescan the
        /// table on every access.
        /// </summary>
        public int ResultCount { get { return _ResultSpecList.Length; } }
        /// <summary>
        /// Counts rows that carry both DOWN and LTE, so NB-IoT-only rows and BER rows are excluded.
        /// </summary>
        public int DownlinkResultCount { get { return CountResults(ResultKind.DOWN | ResultKind.LTE); } }
        public int UplinkResultCount { get { return CountResults(ResultKind.UP | ResultKind.LTE); } }
        public int BerResultCount { get { return CountResults(ResultKind.BER); } }

        public int TotalCrossCCResultCount { get { return _CrossCCResultSpecList.Length; } }
        /// <summary>
        /// Only the two UP_DOWN rows count. The INVALID placeholders have no bits and fail the
        /// test, so this is smaller than TotalCrossCCResultCount.
        /// </summary>
        public int CrossCCResultCount { get { return CountCrossCCResults(ResultKind.UP_DOWN); } }

        public int IQOffsetResultCount { get { return _IQOffsetResultSpecList.Length; } }


        /// <summary>
        /// Returns the live cache arrays themselves, so callers see later updates.
        /// </summary>
        internal double[,] ResultCache { get { return _ResultCache; } }
        internal ArraySegmentEx<double>[] ResultForCCsArray { get { return _ResultForCCsArray; } }
        private MeasurementBase _meas;
        private IEnumParameterArray _BWArray;

        internal ResultSpec[] ResultSpecList { get { return this._ResultSpecList; } }

        /// <summary>
        /// Builds the fixed spec tables and reads the bandwidth array once. Caches and the carrier
        /// map stay null here; Initialize creates them.
        /// </summary>
        public ResultHelper(IDataDictionary data, bool enableMapping = true, bool isTdd = false)
        {
            _DataDic = data;
            _isTdd = isTdd;

            // result list
            this.EnableMacIndexMapping = enableMapping;
            // Row order defines the cache columns and the selection indexes. Inserting or moving a
            // row shifts every selection array and published list that relies on row position.
            this._ResultSpecList = new ResultSpec[]
            {
                new ResultSpec(){Label = "EVM",                                  BebopKey = LDemBebopStrings.fofdmEVM,                  Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "EVM Sym Time Adjust",                  BebopKey = LDemBebopStrings.lteReportedEvmSymTimeAdj,  Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_DECIMAL, Suffix = null, FormatFunc = TimeAdjustFormatFunc},
                new ResultSpec(){Label = "EVM Pk",                               BebopKey = LDemBebopStrings.fofdmEVMPk,                Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_PEAK},
                new ResultSpec(){Label = "EVM Pk Index",                         BebopKey = LDemBebopStrings.fofdmEVMPkIdx,             Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "EVM Peak Sub Car Index",               BebopKey = LDemBebopStrings.fofdmEVMSubcarPkIdx,        Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Data EVM",                             BebopKey = LDemBebopStrings.fofdmDataEVM,              Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "3GPP-defined QPSK EVM",                BebopKey = LDemBebopStrings.lte3gppPxschQpskEVM,       Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "3GPP-defined 16QAM EVM",               BebopKey = LDemBebopStrings.lte3gppPxschQam16EVM,       Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "3GPP-defined 64QAM EVM",               BebopKey = LDemBebopStrings.lte3gppPxschQam64EVM,       Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "RS EVM",                               BebopKey = LDemBebopStrings.fofdmPilotEVM,             Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "RS Tx Power",                          BebopKey = LDemBebopStrings.lteRSTP,                   Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DBM},
                new ResultSpec(){Label = "OFDM Symbol Tx Power",                 BebopKey = LDemBebopStrings.lteOSTP,                   Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DBM},
                new ResultSpec(){Label = "Freq Err",                             BebopKey = LDemBebopStrings.fofdmFreqErr,              Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_HERTZ},
                new ResultSpec(){Label = "Sync Correlation",                     BebopKey = LDemBebopStrings.fofdmSyncCorr,             Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = "%"},
                new ResultSpec(){Label = "Sync Type",                            BebopKey = LDemBebopStrings.lteSyncType,               Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatFunc = SyncTypeFormatFunc},
                new ResultSpec(){Label = "Common Tracking Error",                BebopKey = LDemBebopStrings.fofdmCPE,              Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "Symbol Clock Error",                   BebopKey = LDemBebopStrings.fofdmSymClkErr,             Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F5, Suffix = "ppm"},
                new ResultSpec(){Label = "Time Offset",                          BebopKey = LDemBebopStrings.fofdmPreDemodStart,        Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_SECOND},
                new ResultSpec(){Label = "IQ Offset",                            BebopKey = LDemBebopStrings.fofdmIQOffset,             Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F3, Suffix = SUFFIX_DB},
                new ResultSpec(){Label = "IQ Gain Imbalance",                    BebopKey = LDemBebopStrings.fofdmIQGainImb,            Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.MIMO_SKIP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F3, Suffix = SUFFIX_DB},
                new ResultSpec(){Label = "IQ Quad. Error",                       BebopKey = LDemBebopStrings.fofdmIQQuadErr,            Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.MIMO_SKIP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_DEG},
                new ResultSpec(){Label = "IQ Timing Skew",                       BebopKey = LDemBebopStrings.fofdmIQTimingSkew,          Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.MIMO_SKIP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_A5, Suffix = SUFFIX_SECOND},
                new ResultSpec(){Label = "CP Length Mode",                       BebopKey = LDemBebopStrings.lteDetCpLengthMode,        Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatFunc = CpLengthFormatFunc},
                new ResultSpec(){Label = "Cell ID",                              BebopKey = LDemBebopStrings.lteDetCellId,              Kind = ResultKind.DOWN | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Cell ID Group/Sector",                 BebopKey = LDemBebopStrings.lteDetCellIdGroup,       Kind = ResultKind.DOWN | ResultKind.LTE | ResultKind.NBIoT, FormatFunc = CellIdGroupSectorFormatFunc},
                new ResultSpec(){Label = "RS-OS / PRS",                          BebopKey = LDemBebopStrings.ltePilotPRS,               Kind = ResultKind.DOWN | ResultKind.LTE, FormatFunc = PilotPrsFormatFunc},
                new ResultSpec(){Label = "Reference Signal Rx Power",            BebopKey = LDemBebopStrings.lteRSRP,                   Kind = ResultKind.DOWN | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DBM},
                new ResultSpec(){Label = "Reference Signal Rx Quality",          BebopKey = LDemBebopStrings.lteRSRQ,                   Kind = ResultKind.DOWN | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F3, Suffix = SUFFIX_DB},
                new ResultSpec(){Label = "Received Signal Strength Indicator",   BebopKey = LDemBebopStrings.lteRSSI,                   Kind = ResultKind.DOWN | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DBM},
                new ResultSpec(){Label = "Channel Power",                        BebopKey = LDemBebopStrings.ltePowerInTimeDomain,      Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DBM},
                new ResultSpec(){Label = "In-band Emissions Result",             BebopKey = LDemBebopStrings.InBandEmissionPassFail,    Kind = ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatFunc = PassFailFormatFunc},
                new ResultSpec(){Label = "In-band Emissions worst Margin",       BebopKey = LDemBebopStrings.InBandEmissionMargin,      Kind = ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DB},
                new ResultSpec(){Label = "In-band Emissions worst Slot",         BebopKey = LDemBebopStrings.InBandEmissionSlot,        Kind = ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "In-band Emissions worst RB",           BebopKey = LDemBebopStrings.InBandEmissionRB,          Kind = ResultKind.UP | ResultKind.LTE | ResultKind.NBIoT, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Spectral Flatness Result",             BebopKey = LDemBebopStrings.SpectralFlatnessPassFail,  Kind = ResultKind.UP | ResultKind.LTE, FormatFunc = PassFailFormatFunc},
                new ResultSpec(){Label = "Spectral Flatness worst Margin",       BebopKey = LDemBebopStrings.SpectralFlatnessMargin, Kind = ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_F2, Suffix = SUFFIX_DB},
                new ResultSpec(){Label = "Spectral Flatness worst Slot",         BebopKey = LDemBebopStrings.SpectralFlatnessSlot, Kind = ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Spectral Flatness worst Subcarrier",   BebopKey = LDemBebopStrings.SpectralFlatnessSC, Kind = ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Bit Error Rate",                       BebopKey = LDemBebopStrings.BerResult,                    Kind = ResultKind.BER, FormatSpec = FORMAT_E3},
                new ResultSpec(){Label = "Total Test Bits",                      BebopKey = LDemBebopStrings.BerTotalTestBits,          Kind = ResultKind.BER, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Error Bits",                           BebopKey = LDemBebopStrings.BerErrorBits,                  Kind = ResultKind.BER, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Block Error Rate",                     BebopKey = LDemBebopStrings.BerBlerResult,                Kind = ResultKind.BER, FormatSpec = FORMAT_E3},
                new ResultSpec(){Label = "Total Test Blocks",                    BebopKey = LDemBebopStrings.BerTotalBlocks,              Kind = ResultKind.BER, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Error Blocks",                         BebopKey = LDemBebopStrings.BerBlockErrors,              Kind = ResultKind.BER, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Num of Re-synchronization",            BebopKey = LDemBebopStrings.BerNumOfResync,              Kind = ResultKind.BER, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "Location of the First Frame Sync",     BebopKey = LDemBebopStrings.BerFirstSyncLoc,            Kind = ResultKind.BER, FormatSpec = FORMAT_DECIMAL},
                new ResultSpec(){Label = "BER: EVM",                             BebopKey = LDemBebopStrings.EVM,                                  Kind = ResultKind.BER, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "BER: Freq Err",                        BebopKey = LDemBebopStrings.FreqErr,                         Kind = ResultKind.BER, FormatSpec = FORMAT_A5, Suffix = SUFFIX_HERTZ},
                new ResultSpec(){Label = "3GPP-defined 256QAM EVM",              BebopKey = LDemBebopStrings.lte3gppPxschQam256EVM,        Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE, FormatSpec = FORMAT_A5, Suffix = SUFFIX_PERCENT_RMS},
                new ResultSpec(){Label = "RU/Preamble Index",                    BebopKey = LDemBebopStrings.nbiotSingleToneRUIndex,        Kind = ResultKind.UP | ResultKind.NBIoT},
            };

            // Only the first two entries are real results. The eight INVALID placeholders keep the
            // published list at ten values, which UpdateCrossCCResults fills with NaN.
            this._CrossCCResultSpecList = new ResultSpec[10]
            {
                new ResultSpec(){Label = "TAE (max)",                BebopKey = null,  Kind = ResultKind.UP_DOWN, FormatSpec = FORMAT_A5, Suffix = "s"},
                new ResultSpec(){Label = "TAE (max) is between",     BebopKey = null,  Kind = ResultKind.UP_DOWN, FormatFunc = TaeMaxIsBetweenFormatFunc},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
                new ResultSpec(){Label = null, BebopKey = null, Kind = ResultKind.INVALID, FormatSpec = null, Suffix = null, FormatFunc = null},
            };

            this._IQOffsetResultSpecList = new ResultSpec[3]
            {
                new ResultSpec(){Label = null, BebopKey = LDemBebopStrings.fofdmIOffset,    Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE},
                new ResultSpec(){Label = null, BebopKey = LDemBebopStrings.fofdmQOffset,    Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE},
                new ResultSpec(){Label = null, BebopKey = LDemBebopStrings.fofdmIQOffset,   Kind = ResultKind.DOWN | ResultKind.UP | ResultKind.LTE},
            };

            this._ResultCache = null;
            this._MacIndexLUT = null;

            // Bandwidth per carrier slot, read once here and indexed 0 to 4. A 200 kHz value marks
            // an NB-IoT carrier throughout this class.
            this._BWArray = data.SafeGet<IEnumParameterArray>(LteAdvEvmNameStrings.ModeDemodLTEBW);
        }

        /// <summary>
        /// Counts rows that contain all bits of testKind. UpdateResultSelList uses this kind test
        /// to walk the selection list; for BER only rows whose Kind includes the BER bit count.
        /// </summary>
        private int CountResults(ResultKind testKind)
        {
            int ret = 0;
            for (int i = 0; i < this.ResultCount; ++i)
            {
                if (this._ResultSpecList[i].IsKind(testKind))
                {
                    ++ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same count over the cross-carrier table. Its INVALID placeholders never match a non-zero
        /// kind.
        /// </summary>
        private int CountCrossCCResults(ResultKind testKind)
        {
            int ret = 0;
            for (int i = 0; i < this.TotalCrossCCResultCount; ++i)
            {
                if (this._CrossCCResultSpecList[i].IsKind(testKind))
                {
                    ++ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// The index must be a valid spec row; out-of-range values throw before the array is
        /// touched.
        /// </summary>
        public bool IsDownlinkResult(int i)
        {
            if ((i < 0) || (i >= this.ResultCount))
            {
                throw new IndexOutOfRangeException("Index [" + i + "] out of range");
            }
            return this._ResultSpecList[i].IsDownlink;
        }

        public bool IsUplinkResult(int i)
        {
            if ((i < 0) || (i >= this.ResultCount))
            {
                throw new IndexOutOfRangeException("Index [" + i + "] out of range");
            }
            return this._ResultSpecList[i].IsUplink;
        }


        /// <summary>
        /// Must run before PrepareResources and any update. It stores the measurement used for
        /// memory allocation, sizes the caches for five carrier slots, and marks every slot
        /// unmapped (-1) until UpdateSetup runs.
        /// </summary>
        public void Initialize(MeasurementBase meas)
        {
            this._meas = meas;
            this._ResultCache = new double[5, this.ResultCount];
            this._CrossCCResultCache = new double[this.CrossCCResultCount];
            this._IQOffsetResultCache = new double[5, this.IQOffsetResultCount];

            this._MacIndexLUT = new int[5];

            _CrossCCResultSegArray.KeepAlive = true;
            _IQOffsetResultSegArray.KeepAlive = true;
            for (int i = 0; i < 5; i++)
            {
                _MacIndexLUT[i] = -1;
                _ResultForCCsArray[i].KeepAlive = true;
            }
        }

        /// <summary>
        /// Allocates segment memory from the measurement's array manager: ten cross-carrier values,
        /// three IQ offset values for each of five carriers, and one full result row per carrier.
        /// It relies on the measurement stored by Initialize.
        /// </summary>
        public void PrepareResources()
        {
            _meas.GetArrayManager<double>().AllocSegment(_CrossCCResultSegArray, TotalCrossCCResultCount);
            _meas.GetArrayManager<double>().AllocSegment(_IQOffsetResultSegArray, 5 * IQOffsetResultCount);
            for (int i = 0; i < 5; i++)
            {
                _meas.GetArrayManager<double>().AllocSegment(_ResultForCCsArray[i], this.ResultCount);
            }
        }

        public void ReleaseResources()
        {
        }

        /// <summary>
        /// Builds six display categories. Each carrier slot gets one category with an item for
        /// every result row; the last category holds only the enabled cross-carrier rows. Each
        /// item's Appendix records its carrier and row, which the update handlers use to index the
        /// caches. The array is kept so UpdateMeasureInfoItem can rename items later.
        /// </summary>
        public ICategory[] CreateResultCategories(string ccEnableKey, string resultEnableKey)
        {
            var ccEnable = this._DataDic.SafeGet<IBooleanParameterArray>(ccEnableKey);
            var resultEnable = this._DataDic.SafeGet<IBooleanParameterArray>(resultEnableKey);
            var nbiotEnable = this._DataDic.SafeGet<IBooleanParameterArray>(LteAdvEvmNameStrings.NBIoTSammGeneralMeasEnable);
            UpdateMeasItemTextHandler updateValue = new UpdateMeasItemTextHandler(this.UpdateResultText);
            this._resultCategories = new ICategory[6];

            for (int i = 0; i < 5; ++i)
            {
                // A 200 kHz carrier is named "NB-IoT CC" plus its index, and any other carrier
                // "Component Carrier CC" plus its index, for example "Component Carrier CC2".
                string category = (LteBWType)this._BWArray[i].Value == LteBWType._200kHz ? "NB-IoT CC" : "Component Carrier CC";
                category += (i);
                var cat = new MeasurementCategory(category);
                cat.EnableData = ccEnable[i];
                cat.Items = new List<IRowDefinition>(this.ResultCount);
                for (int j = 0; j < this.ResultCount; j++)
                {
                    var item = new MeasurementInfoItemDefinition(category, this._ResultSpecList[j].Label);
                    // NB-IoT carriers bind each row's visibility to the NB-IoT enable array, other
                    // carriers to the array named by resultEnableKey. Both arrays are indexed by
                    // spec row.
                    item.EnableData = (LteBWType)this._BWArray[i].Value == LteBWType._200kHz ? nbiotEnable[j] : resultEnable[j];
                    item.UpdateResultHandler = updateValue;
                    item.Appendix = new ResultIndex(i, j);
                    cat.Add(item);
                }
                this._resultCategories[i] = cat;
            }

            UpdateMeasItemTextHandler updateCrossCCValue = new UpdateMeasItemTextHandler(this.UpdateCrossCCResultText);
            var crossCCCategory = "Cross Component Carriers";
            var categoryEnable = this._DataDic.SafeGet<IBooleanParameter>(LteAdvParamNames.CrossCarrierCategoryEnable);
            var ccEnableArray = this._DataDic.SafeGet<IBooleanParameterArray>(LteAdvParamNames.CrossCarrierMeasEnable);
            MeasurementCategory catCrossCC = new MeasurementCategory(crossCCCategory);
            catCrossCC.EnableData = categoryEnable;
            catCrossCC.Items = new List<IRowDefinition>(this.CrossCCResultCount);
            // Only CrossCCResultCount items are created, so the INVALID placeholder rows never
            // appear in the display.
            for (int j = 0; j < this.CrossCCResultCount; j++)
            {
                var item = new MeasurementInfoItemDefinition(crossCCCategory, this._CrossCCResultSpecList[j].Label);
                item.EnableData = ccEnableArray[j];
                item.UpdateResultHandler = updateCrossCCValue;
                item.Appendix = new ResultIndex(0, j);
                catCrossCC.Add(item);
            }
            this._resultCategories[5] = catCrossCC;

            return this._resultCategories;
        }

        /// <summary>
        /// Display handler for carrier items. It reads the cached value at the item's carrier and
        /// row and formats it with that row's spec, so the text reflects the last
        /// UpdateResultCache.
        /// </summary>
        private string UpdateResultText(MeasurementInfoItemDefinition resultInfo)
        {
            var i = resultInfo.Appendix as ResultIndex;
            double result = this._ResultCache[i.CC_ID, i.Index];
            return this._ResultSpecList[i.Index].FormatResult(result);
        }

        /// <summary>
        /// Cross-carrier counterpart of UpdateResultText. It reads only Index, because this cache
        /// is one-dimensional.
        /// </summary>
        private string UpdateCrossCCResultText(MeasurementInfoItemDefinition resultInfo)
        {
            var i = resultInfo.Appendix as ResultIndex;
            double result = this._CrossCCResultCache[i.Index];
            return this._CrossCCResultSpecList[i.Index].FormatResult(result);
        }

        /// <summary>
        /// Rebuilds the map from carrier slot to position in the MAC output list. Slots at or
        /// beyond the configured carrier count, or not selected for measurement, map to -1. Mapped
        /// slots take consecutive positions: with three carriers and measure flags true, false,
        /// true the map becomes 0, -1, 1, -1, -1.
        /// </summary>
        public void UpdateSetup(bool ignoreNBIoTConditions = true)
        {
            int ccCount = this.CompCarrierCount;

            var measCarr = this._DataDic.SafeGet<IBooleanParameterArray>(LteAdvEvmNameStrings.MeasureCarrier);
            bool nbiotNMeasureEnabled = true;

            if (!ignoreNBIoTConditions)
            {
                var bws = _DataDic.SafeGet<IEnumParameterArray>(LteAdvEvmNameStrings.ModeDemodLTEBW);
                nbiotNMeasureEnabled = _DataDic.SafeGetValue<IBooleanParameter>(LteAdvEvmNameStrings.NMeasureEnabled).Value;
            }

            int lutIdx = 0;
            for (int i = 0; i < 5; i++)
            {
                // The first part excludes a 200 kHz carrier only when ignoreNBIoTConditions is
                // false and the NMeasure setting is off. LTE carriers always pass it.
                if ((ignoreNBIoTConditions || nbiotNMeasureEnabled || (LteBWType)this._BWArray[i].Value != LteBWType._200kHz) && i < ccCount && measCarr[i].Value)
                {
                    this._MacIndexLUT[i] = lutIdx;
                    ++lutIdx;
                }
                else
                {
                    this._MacIndexLUT[i] = -1;
                }
            }
        }

        /// <summary>
        /// A carrier has results only if UpdateSetup mapped it and its slot is below the number of
        /// outputs the MAC returned. For example, a map value of 2 with two outputs gives false.
        /// </summary>
        public bool IsResultAvailable(IEvmMacResult mac, int ccID)
        {
            int bebopOutputCount = mac.BebopOutputList.Count;
            int idx = this._MacIndexLUT[ccID];
            return (0 <= idx && idx < bebopOutputCount);
        }

        /// <summary>
        /// Returns null for any carrier that IsResultAvailable rejects. Otherwise it returns the
        /// output table at the mapped slot, or at the carrier number itself when mapping is
        /// disabled.
        /// </summary>
        private Hashtable GetMacOutput(IEvmMacResult mac, int ccID)
        {
            int bebopOutputCount = mac.BebopOutputList.Count;
            int idx = this._MacIndexLUT[ccID];
            if (0 > idx || idx >= bebopOutputCount)
            {
                return null;
            }
            else if (!this.EnableMacIndexMapping)
            {
                return mac.BebopOutputList[ccID];
            }
            else
            {
                return mac.BebopOutputList[idx];
            }
        }

        /// <summary>
        /// Refreshes every cell of the five-row cache. Each cell is reset to NaN and filled only if
        /// the carrier has output and the row's kind matches the carrier. The link comes from the
        /// demodulator setting, LTE or NBIoT from the bandwidth, and MIMO_SKIP rows are excluded
        /// when the carrier uses more than one transmit antenna or NRS port.
        /// </summary>
        private void UpdateResultCache(IEvmMacResult mac)
        {
            var linkTypeParam = _DataDic.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTELinkType);
            var linkType = (LteLinkType)linkTypeParam.Value;
            // Any link type other than Downlink is treated as uplink.
            ResultKind baseLinkKind = linkType == LteLinkType.Downlink ? ResultKind.DOWN : ResultKind.UP;
            ResultKind linkKind = baseLinkKind;
            ResultKind kind = ResultKind.INVALID;

            for (int i = 0; i < 5; ++i)
            {
                // Reset on each pass because the technology bit is OR-ed in per carrier. Without
                // the reset, an LTE carrier after an NB-IoT one would carry both bits and match no
                // rows.
                linkKind = baseLinkKind;
                var paramset = _DataDic.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                var antNum = (LteNumTxAntenna)paramset.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTENumTxAntenna).Value;
                var antNumNBIoT = (NBIoTNumTxAntenna)paramset.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodNBIoTNumNrsPorts).Value;
                // Stays false for NB-IoT carriers and for LTE parameter sets without the HOM
                // setting, which keeps the 256QAM row NaN for them.
                bool is256qamEvmForTm9 = false;
                if ((LteBWType)this._BWArray[i].Value == LteBWType._200kHz)
                {
                    linkKind |= ResultKind.NBIoT;
                    kind = (antNumNBIoT == NBIoTNumTxAntenna.One) ? linkKind : (linkKind | ResultKind.MIMO_SKIP);
                }
                else
                {
                    linkKind |= ResultKind.LTE;
                    kind = (antNum == LteNumTxAntenna.One) ? linkKind : (linkKind | ResultKind.MIMO_SKIP);
                    if (paramset.Contains(LteAdvEvmNameStrings.DemodLTEHOMEnabled))
                    {
                        is256qamEvmForTm9 = paramset.SafeGet<IBooleanParameter>(LteAdvEvmNameStrings.DemodLTEHOMEnabled).Value;
                    }
                }

                Hashtable macOutput = this.GetMacOutput(mac, i);

                for (int j = 0; j < this.ResultCount; j++)
                {
                    this._ResultCache[i, j] = double.NaN;
                    // A missing key or a null value in the output table leaves the cell NaN.
                    if (macOutput != null && this._ResultSpecList[j].IsKind(kind, linkKind))
                    {
                        object resultObj = macOutput[this._ResultSpecList[j].BebopKey];
                        if (resultObj != null)
                        {
                            // In TM9 and 1 Tx, LDEM can return EVM 256QAM. This value should be non NaN only when 256QAM is decoded.
                            if (!this._ResultSpecList[j].BebopKey.Contains(LDemBebopStrings.lte3gppPxschQam256EVM) || is256qamEvmForTm9)
                            {
                                this._ResultCache[i, j] = Convert.ToDouble(resultObj);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Publishes the selected results of each configured carrier. Carrier 0 writes to the list
        /// parameter resultKey, later carriers to resultKey plus the carrier number, for example
        /// resultKey + "2". It must follow UpdateSetup, because availability depends on the carrier
        /// map. An unavailable carrier gets an empty segment, and its parameter is not written.
        /// </summary>
        public void UpdateResults(IEvmMacResult mac, string resultKey, string selKey)
        {   
            this.UpdateResultCache(mac);

            int ccCount = this.CompCarrierCount;
            var resultSelList = this._DataDic.SafeGet<IBooleanParameterArray>(selKey);
            var resultSelListNBIoT = this._DataDic.SafeGet<IBooleanParameterArray>(LteAdvEvmNameStrings.NBIoTSammGeneralMeasEnable);

            for (int i = 0; i < ccCount; i++)
            {
                if (this.IsResultAvailable(mac, i) == false)
                {
                    this._ResultForCCsArray[i].Resize(0);
                    continue;
                }

                string suffix = i == 0 ? string.Empty : i.ToString();
                var resultParam = _DataDic.SafeGet<SAListParameter<double>>(resultKey + suffix);

                // copy results manually to workaround the garbage in the results
                int itemIndex = 0;
                // Grows the segment to a full row before packing, then trims it to the selected
                // count. With rows 0, 2 and 5 selected, those cache values land at positions 0, 1
                // and 2, and the segment is resized to 3.
                this._ResultForCCsArray[i].Resize(this.ResultCount); // ensure enough memory to put everything

                for (int j = 0; j < this.ResultCount; j++)
                {
                    // NB-IoT carriers use the NB-IoT selection array, other carriers the array
                    // named by selKey. Both are indexed by spec row.
                    bool bSel = ((LteBWType)this._BWArray[i].Value == LteBWType._200kHz) ? resultSelListNBIoT[j].Value : resultSelList[j].Value;
                    if (bSel)
                    {
                        this._ResultForCCsArray[i][itemIndex] = this._ResultCache[i, j];
                        ++itemIndex;
                    }
                }

                this._ResultForCCsArray[i].Resize(itemIndex); // shrink the memory
                resultParam.Value = ListValueUtil.GetSAListValue<double>(this._ResultForCCsArray[i]);
            }
        }

        /// <summary>
        /// Computes the largest time alignment error between any two available carriers and the
        /// pair it occurs between. The result goes to the ten-entry list parameter, with unused
        /// entries NaN, and to the two-entry display cache.
        /// </summary>
        internal void UpdateCrossCCResults(IEvmMacResult mac, string resultKey, IMacSetupHelper macSetupHelper)
        {
            int ccCount = this.CompCarrierCount;
            var resultParam = _DataDic.SafeGet<SAListParameter<double>>(resultKey);
            _CrossCCResultSegArray.Resize(this.TotalCrossCCResultCount);

            for (int i = 0; i < this.TotalCrossCCResultCount; i++)
            {
                _CrossCCResultSegArray[i] = double.NaN;
            }

            // Per-carrier start time after removing the slot and symbol offset of its analysis
            // window. It stays NaN for unavailable and NB-IoT carriers.
            double[] listTAE = new double[ccCount];

            int measOffsetInSlots = 0;
            int measOffsetInSymbols = 0;
            Object offsetSlots = null;
            int startSlotIndex = 0;
            double SYMBOLTIME1 = 0.0005;

            // Symbol lengths as fractions of one slot time: 0.0005 × 552 / 3840 = 0.000071875 for
            // the first symbol, and 0.0005 × 548 / 3840 ≈ 0.00007135 for each later one.
            double SYMBOL_BASIC1 = SYMBOLTIME1 * 552 / 3840;
            double SYMBOL_REMAIN1 = SYMBOLTIME1 * 548 / 3840;
            bool isCPNormal = false;
            
            //Observe that CC0 has no offset.
            //  This means that the number in test case documentation 36.521-1/36941/38141 Table 6.5.2.1-2 has offset 0. However,
            //  our result indeed contains an offset because we get time of CP0 of slot 0; For other slots, the time of CP0 changes.
            //  So we need to remove the offset. Since this "offset" can be negative. The absolute value of the TAE changes by CC.

            for (int i = 0; i < ccCount; i++)
            {
                listTAE[i] = double.NaN;

                if ((this.IsResultAvailable(mac, i)) && ((LteBWType)this._BWArray[i].Value != LteBWType._200kHz))
                {
                    var output = this.GetMacOutput(mac, i);
                    var paramset = _DataDic.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                    var paramList = macSetupHelper.GetParameterDataForCC(i);

                    // Reset for each carrier because an extended-CP carrier overwrites the symbol
                    // lengths. Without the reset, the next normal-CP carrier would reuse the
                    // extended values.
                    SYMBOLTIME1 = 0.0005;
                    SYMBOL_BASIC1 = SYMBOLTIME1 * 552 / 3840;
                    SYMBOL_REMAIN1 = SYMBOLTIME1 * 548 / 3840;

                    // The analysis start slot comes from the output table and counts as zero when
                    // absent.
                    offsetSlots = output[LteAdvEvmNameStrings.lteAnalysisStartSlotIdx];
                    startSlotIndex = 0;
                    if (offsetSlots != null)
                        startSlotIndex = (int)offsetSlots;

                    isCPNormal = TraceDataHelper.DecideIfCpLengthNormal(output, paramset);

                    if (!isCPNormal)
                    {
                        // With extended CP every symbol is taken as one sixth of a slot, 0.0005 /
                        // 6 ≈ 0.0000833.
                        SYMBOL_BASIC1 = SYMBOLTIME1 / 6;
                        SYMBOL_REMAIN1 = SYMBOLTIME1 / 6;
                    }

                    measOffsetInSlots = (int)paramList["lteMeasOffsetInSlots"];
                    measOffsetInSymbols = (int)paramList["lteMeasOffsetInSymbols"];
                    listTAE[i] = (double)output[LteAdvEvmNameStrings.fofdmPreDemodStart];
                    if (!Double.IsNaN(listTAE[i]))
                    {
                        // Worked example with normal CP, start slot 1, and a measurement offset of
                        // 2 slots and 3 symbols. First 3 × 0.0005 = 0.0015 is removed, then
                        // 0.000071875 + 2 × 0.00007135 ≈ 0.0002146 for the symbols.
                        listTAE[i] -= (startSlotIndex + measOffsetInSlots) * SYMBOLTIME1;
                        //Remove 1 SYMBOL_BASIC1 size, because measOffsetInSymbols equals 0, means startend is in SYMBOL_BASIC1; just remove the SYMBOL_BASIC1.
                        listTAE[i] -= (measOffsetInSymbols > 0) ? (SYMBOL_BASIC1 + (measOffsetInSymbols - 1) * SYMBOL_REMAIN1) : 0;
                    }
                }
            }

            // Pairwise scan over carriers i < j, where both are available and both TAE values are
            // valid. maxVal starts at 0, so only a strictly positive difference is recorded.
            double val = 0.0;
            double maxVal = 0.0; // initialize it with 0's (NaN's if no valid results)
            double maxValCompare = 0.0;
            double ccResult = 0.0;
            for (int i = 0; i < ccCount; i++)
            {    
                if (IsResultAvailable(mac, i))
                {
                    for (int j = i + 1; j < ccCount; j++)
                    {
                        if (IsResultAvailable(mac, j) && (!Double.IsNaN(listTAE[j])) && (!Double.IsNaN(listTAE[i])))
                        {
                            val = listTAE[j] - listTAE[i]; 
                            // Differences above 0.005 are pulled back toward zero by 20 slot times
                            // (0.01). For example, 0.0098 becomes -0.0002, with magnitude 0.0002.
                            if ((Math.Abs(val) > 0.005))
                            {
                               val -= (Math.Sign(val) * SYMBOLTIME1 * 20);
                            }
                            
                            maxValCompare = Math.Abs(val);
                            if (maxValCompare > maxVal)
                            {
                                maxVal = Math.Abs(val);
                                // Encodes the pair as j + i / 10. Carriers 1 and 3 give 3.1, which
                                // TaeMaxIsBetweenFormatFunc shows as "CC3 and CC1".
                                ccResult = (j*10 + i) / 10.0;
                            }
                        }
                    }
                }
            }

            //Doing this because for each run with different power signal some ccs can have result available and some other can not.
            if (maxVal == 0.0)
            {                
                // A maximum still at 0 means either no pair contributed or every pair matched
                // exactly. Both cases are reported as NaN for the value and the pair.
                maxVal = Double.NaN;
                ccResult = double.NaN;
            }

            // The segment was pre-filled with NaN, so entries 2 to 9 stay NaN in the published
            // list.
            this._CrossCCResultSegArray[0] = maxVal;
            this._CrossCCResultSegArray[1] = ccResult;
            this._CrossCCResultCache[0] = maxVal;
            this._CrossCCResultCache[1] = ccResult;
            resultParam.Value = ListValueUtil.GetSAListValue<double>(this._CrossCCResultSegArray);
        }

        public void UpdateIQOffsetResults(IEvmMacResult mac, string resultKey, bool isTdd)
        {
            var linkTypeParam = _DataDic.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTELinkType);
            var linkType = (LteLinkType)linkTypeParam.Value;
            ResultKind linkKind = linkType == LteLinkType.Downlink ? ResultKind.DOWN : ResultKind.UP;
            ResultKind kind = ResultKind.INVALID;
            linkKind |= ResultKind.LTE;

            bool enableIQResults = false;
            if (isTdd && LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.IqOffset) ||
                ! isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.IqOffset))
            {
                enableIQResults = true;
            }

            for (int i = 0; i < 5; ++i)
            {
                // NB-IoT carrier slots are skipped entirely, and their cache rows are not touched.
                if ((LteBWType)this._BWArray[i].Value != LteBWType._200kHz)
                {
                    var paramset = _DataDic.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[i]);
                    var antNum = (LteNumTxAntenna)paramset.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTENumTxAntenna).Value;
                    kind = (antNum == LteNumTxAntenna.One) ? linkKind : (linkKind | ResultKind.MIMO_SKIP);

                    Hashtable macOutput = this.GetMacOutput(mac, i);

                    for (int j = 0; j < this.IQOffsetResultCount; j++)
                    {
                        this._IQOffsetResultCache[i, j] = double.NaN;
                        if (macOutput != null && this._IQOffsetResultSpecList[j].IsKind(kind, linkKind))
                        {
                            object resultObj = macOutput[this._IQOffsetResultSpecList[j].BebopKey];
                            if (resultObj != null)
                            {
                                this._IQOffsetResultCache[i, j] = Convert.ToDouble(resultObj);

                                if (!enableIQResults)
                                {
                                    if(this._IQOffsetResultSpecList[j].BebopKey.Equals(LDemBebopStrings.fofdmIOffset) || this._IQOffsetResultSpecList[j].BebopKey.Equals(LDemBebopStrings.fofdmQOffset))
                                    {
                                        this._IQOffsetResultCache[i, j] = double.NaN;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            int ccCount = this.CompCarrierCount;
            var resultParam = _DataDic.SafeGet<SAListParameter<double>>(resultKey);
            // Sized for all five carriers before packing, then trimmed. Two available carriers
            // give six values: the I, Q and IQ offsets of the first carrier followed by those of
            // the second.
            _IQOffsetResultSegArray.Resize(5 * this.IQOffsetResultCount);

            int itemIndex = 0;

            for (int i = 0; i < ccCount; i++)
            {
                if (this.IsResultAvailable(mac, i) == false)
                {
                    continue;
                }
                for (int j = 0; j < this.IQOffsetResultCount; j++)
                {
                    this._IQOffsetResultSegArray[itemIndex] = this._IQOffsetResultCache[i, j];
                    itemIndex++;
                }
            }
            _IQOffsetResultSegArray.Resize(itemIndex);
            resultParam.Value = ListValueUtil.GetSAListValue<double>(this._IQOffsetResultSegArray);
        }

        /// <summary>
        /// Writes a selected flag for every spec row into target. Rows of the active kind take
        /// their flag from selList in order, so selList holds one entry per matching row rather
        /// than one per spec row. All other rows become false. The 256QAM EVM row is forced false
        /// when the BER license for the current duplex mode is missing.
        /// </summary>
        public void UpdateResultSelList(string dlSelKey, string ulSelKey, IBooleanParameterArray target)
        {
            bool enableBerResultFromMeasSetup = false;
            if (_isTdd && LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.CALTE_Ber) ||
               !_isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.CALTE_Ber))
            {
                enableBerResultFromMeasSetup = true;
            }

            var linkTypeParam = _DataDic.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTELinkType);
            var linkType = (LteLinkType)linkTypeParam.Value;
            string selKey = linkType == LteLinkType.Downlink ? dlSelKey : ulSelKey;
            ResultKind kind = linkType == LteLinkType.Downlink ? ResultKind.DOWN | ResultKind.LTE : ResultKind.UP | ResultKind.LTE;

            //Get BER Results Selection list.
            DataDictionary dataDictionary = (DataDictionary)_DataDic;
            // For an uplink CEVM data dictionary with a single carrier and BER enabled on CC0, the
            // BER selection array on CC0 is used instead, and only BER rows can be selected.
            if (linkType != LteLinkType.Downlink && ((ISaveRecallable)_DataDic).Name == "CEVM")
            {
                DataDictionary dataDictionaryCC0 = _DataDic.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[0]);
                IBooleanParameter enableBerRes = dataDictionaryCC0.SafeGet<IBooleanParameter>("EnableBer");
                if (LteAdvEntireCarrierInfo.NumberOfCarriers == 1 && enableBerRes.Value)
                {
                    dataDictionary = dataDictionaryCC0;
                    selKey = LteAdvEvmNameStrings.BerResultSelectionArray;
                    kind = ResultKind.BER;
                }
            }

            var selList = dataDictionary.SafeGet<IBooleanParameterArray>(selKey);
            int count = this.CountResults(kind);
            int j = 0;
            for (int i = 0; i < this.ResultCount; ++i)
            {
                // BebopKey is read for every row here, so every entry in _ResultSpecList must have
                // a non-null key.
                if (this._ResultSpecList[i].BebopKey.Contains(LDemBebopStrings.lte3gppPxschQam256EVM) &&
                    (! enableBerResultFromMeasSetup))
                {
                    target[i].Value = false;
                }
                
                else if (this._ResultSpecList[i].IsKind(kind))
                {
                    target[i].Value = selList[j].Value;
                    ++j;
                }
                else
                {
                    target[i].Value = false;
                }
            }
        }

        /// <summary>
        /// Selects every row that carries the NB-IoT bit for the current link, without consulting
        /// any user selection. Every non-downlink link type takes the uplink test.
        /// </summary>
        public void UpdateNBIoTResultSelList(IBooleanParameterArray target)
        {
            var linkTypeParam = _DataDic.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.DemodLTELinkType);
            var linkType = (LteLinkType)linkTypeParam.Value;

            for (int i = 0; i < this.ResultCount; ++i)
            {
                if (linkType == LteLinkType.Downlink)
                {
                    target[i].Value = this.IsNBIoTDownlinkResult(i);
                }
                else
                {
                    target[i].Value = this.IsNBIoTUplinkResult(i);
                }
            }
        }

        /// <summary>
        /// Clears the MAC result's status table, then handles each configured carrier that has
        /// output: it appends the carrier's status code to a list and raises the matching status
        /// bits. Carriers without output add nothing, so list positions need not match carrier
        /// numbers. The status bits are pushed to the manager before the list is written to the
        /// ErrorStatus parameter.
        /// </summary>
        public void UpdateDemodErrReport(IEvmMacResult mac, IMeasurementStatusBitsManager statusBitManager)
        {
            List<double> errorStatusList = new List<double>();
            Hashtable statusBits = mac.StatusBits;
            statusBits.Clear();

            int ccCount = this.CompCarrierCount;
            for (int i = 0; i < ccCount; ++i)
            {
                Hashtable output = this.GetMacOutput(mac, i);
                if (output != null)
                {
                    this.GetErrorStatus(output, errorStatusList, statusBits);
                }
            }

            statusBitManager.SetStatusBits(statusBits);

            var errorStatusParam = this._DataDic.SafeGet<IListParameter>(LteAdvEvmNameStrings.ErrorStatus);
            errorStatusParam.Value = new ListValue(errorStatusList.ToArray());
        }

        /// <summary>
        /// Returns null when the carrier has no output or the output lacks the pre-demod time
        /// vector.
        /// </summary>
        public ArraySegmentEx<float> GetRawMainTimeForCC(IEvmMacResult mac, int ccID)
        {
            ArraySegmentEx<float> result = null;

            Hashtable bebopOutput = this.GetMacOutput(mac, ccID);

            if ((bebopOutput != null) && bebopOutput.ContainsKey(LDemBebopStrings.ltePreDemodTimeV))
                result = (ArraySegmentEx<float>)bebopOutput[LDemBebopStrings.ltePreDemodTimeV];

            return result; // CODE_REVIEW_LEAK: This array does not own the memory, the caller should NOT keep a reference to the result
        }

        /// <summary>
        /// Same lookup for any output key. The cast throws if the stored value is not a float
        /// segment.
        /// </summary>
        public ArraySegmentEx<float> GetOutputVectorForCC(IEvmMacResult mac, int ccID, string outputKey)
        {
            ArraySegmentEx<float> result = null;

            Hashtable bebopOutput = this.GetMacOutput(mac, ccID);

            if ((bebopOutput != null) && bebopOutput.ContainsKey(outputKey))
                result = (ArraySegmentEx<float>)bebopOutput[outputKey];

            return result; // CODE_REVIEW_LEAK: This array does not own the memory, the caller should NOT keep a reference to the result
        }

        /// <summary>
        /// Fills powerPerRb with numResult + 5 values: the allocated RB power average at 0, RBs per
        /// slot at 1, and the per-RB powers from 2, followed by the general, IQ image and carrier
        /// emission averages. With six per-RB values, the three averages land at 8, 9 and 10. A
        /// carrier without output leaves powerPerRb unchanged.
        /// </summary>
        public void GetInbandEmissionsPowerResult(
            IEvmMacResult mac,
            int ccID,
            ArraySegmentEx<float> powerPerRb,
            bool isTdd)
        {
            ArraySegmentEx<float> powerPerRbOut = null;
            int numResult = 0;

            // These defaults are written when the output lacks the matching key or holds null for
            // it.
            float allocatedRbPowerAvg = -1;
            float numRbPerSlot = -1;
            float emissionGeneralAvg = float.NaN;
            float emissionIqImageAvg = float.NaN;
            float emissionCarrierAvg = float.NaN;
            bool enableInbandResults = false;
            // LTE carriers need the in-band emissions license for the duplex mode. NB-IoT carriers
            // need the NB-IoT in-band license, which is checked only for FDD, so an NB-IoT carrier
            // under TDD always yields NaN.
            if ((LteBWType)this._BWArray[ccID].Value != LteBWType._200kHz)  
            {
                if (isTdd && LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.InBandEmissions) ||
                    !isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.InBandEmissions))
                {
                    enableInbandResults = true;
                }
            }
            else  //for FDD and NBIoT mode enable license after driver stands by.
            {
                if (!isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.CALTE_NB_InBand))
                {
                    enableInbandResults = true;
                }
            }

            Hashtable output = this.GetMacOutput(mac, ccID);
            if (output != null)
            {
                if (output.ContainsKey(LDemBebopStrings.InBandEmissionsAllocatedRbpowerAvg))
                {
                    Object powerResult = output[LDemBebopStrings.InBandEmissionsAllocatedRbpowerAvg];
                    if (powerResult != null)
                    {
                        allocatedRbPowerAvg = Convert.ToSingle(powerResult);
                    }
                }

                if (output.ContainsKey(LDemBebopStrings.NumRbPerSlot))
                {
                    Object powerResult = output[LDemBebopStrings.NumRbPerSlot];
                    if (powerResult != null)
                    {
                        numRbPerSlot = Convert.ToSingle(powerResult);
                    }
                }

                if (output.ContainsKey(LDemBebopStrings.InBandEmissionsPwrPerRbAvg))
                {
                    powerPerRbOut = (ArraySegmentEx<float>)output[LDemBebopStrings.InBandEmissionsPwrPerRbAvg];
                }

                if (powerPerRbOut != null)
                {
                    numResult = powerPerRbOut.Length;
                }

                if (output.ContainsKey(LDemBebopStrings.InBandEmissionGeneralAvg))
                {
                    Object powerResult = output[LDemBebopStrings.InBandEmissionGeneralAvg];
                    if (powerResult != null)
                    {
                        emissionGeneralAvg = Convert.ToSingle(powerResult);
                    }
                }

                if (output.ContainsKey(LDemBebopStrings.InBandEmissionIqImageAvg))
                {
                    Object powerResult = output[LDemBebopStrings.InBandEmissionIqImageAvg];
                    if (powerResult != null)
                    {
                        emissionIqImageAvg = Convert.ToSingle(powerResult);
                    }
                }

                if (output.ContainsKey(LDemBebopStrings.InBandEmissionCarrierAvg))
                {
                    Object powerResult = output[LDemBebopStrings.InBandEmissionCarrierAvg];
                    if (powerResult != null)
                    {
                        emissionCarrierAvg = Convert.ToSingle(powerResult);
                    }
                }

                // Resized before the license check, so the unlicensed case keeps the same shape,
                // only filled with NaN.
                powerPerRb.Resize((numResult + 5));
                if (enableInbandResults)
                {
                    powerPerRb[0] = allocatedRbPowerAvg;
                    powerPerRb[1] = numRbPerSlot;
                    powerPerRb.CopyFrom(powerPerRbOut, 0, 2, numResult);
                    powerPerRb[numResult + 2] = emissionGeneralAvg;
                    powerPerRb[numResult + 3] = emissionIqImageAvg;
                    powerPerRb[numResult + 4] = emissionCarrierAvg;
                }
                else
                {
                    for (int i = 0; i < (numResult + 5); ++i)
                    {
                        powerPerRb[i] = float.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Fills powerMarginPerRb with numResult + 3 values: the worst margin at 0, its RB index at
        /// 1, RBs per slot at 2, and the per-RB margins from 3. The worst margin is read at the
        /// reported index only when that index lies in 0 to numRbPerSlot - 1. For example, index 4
        /// with 6 RBs reads entry 4, while index -1 leaves NaN.
        /// </summary>
        public void GetInbandEmissionsPowerMarginResult(
            IEvmMacResult mac,
            int ccID,
            ArraySegmentEx<float> powerMarginPerRb,
            bool isTdd)
        {
            ArraySegmentEx<float> powerMarginPerRbOut = null;
            int numResult = 0;

            float minimumResultMarginIndex = -1;
            float numRbPerSlot = -1;
            float emissionMargin = float.NaN;
            bool enableInbandResults = false;
            if ((LteBWType)this._BWArray[ccID].Value != LteBWType._200kHz)
            {
                if (isTdd && LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.InBandEmissions) ||
                    !isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.InBandEmissions))
                {
                    enableInbandResults = true;
                }
            }
            else  //for FDD and NBIoT mode enable license after driver stands by.
            {
                if (!isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.CALTE_NB_InBand))
                {
                    enableInbandResults = true;
                }
            }

            Hashtable output = this.GetMacOutput(mac, ccID);

            if (output != null)
            {
                if (output.ContainsKey(LDemBebopStrings.InBandEmissionsMinPwrMarginIndexAvg))
                {
                    Object powerResult = output[LDemBebopStrings.InBandEmissionsMinPwrMarginIndexAvg];
                    if (powerResult != null)
                    {
                        minimumResultMarginIndex = Convert.ToSingle(powerResult);
                    }
                }

                if (output.ContainsKey(LDemBebopStrings.NumRbPerSlot))
                {
                    Object powerResult = output[LDemBebopStrings.NumRbPerSlot];
                    if (powerResult != null)
                    {
                        numRbPerSlot = Convert.ToSingle(powerResult);
                    }
                }

                if (output.ContainsKey(LDemBebopStrings.InBandEmissionsPwrMarginPerRbAvg))
                {
                    powerMarginPerRbOut = (ArraySegmentEx<float>)output[LDemBebopStrings.InBandEmissionsPwrMarginPerRbAvg];
                }

                if (powerMarginPerRbOut != null)
                {
                    if ((minimumResultMarginIndex >= 0) && (minimumResultMarginIndex < numRbPerSlot))
                    {
                        emissionMargin = powerMarginPerRbOut[(int)minimumResultMarginIndex];
                    }

                    numResult = powerMarginPerRbOut.Length;
                }


                powerMarginPerRb.Resize((numResult + 3));
                if (enableInbandResults)
                {
                    powerMarginPerRb[0] = emissionMargin;
                    powerMarginPerRb[1] = minimumResultMarginIndex;
                    powerMarginPerRb[2] = numRbPerSlot;
                    powerMarginPerRb.CopyFrom(powerMarginPerRbOut, 0, 3, numResult);
                }
                else
                {
                    for (int i = 0; i < (numResult + 3); ++i)
                    {
                        powerMarginPerRb[i] = float.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ripple vector as a list value. Without the in-band emissions license its
        /// entries are overwritten with NaN inside the output segment itself. When the vector is
        /// missing or empty, the result is a single 0 if licensed, otherwise a single NaN.
        /// </summary>
        public ListValue GetSpectrumFlatnessRippleResults(IEvmMacResult mac, int ccID, bool isTdd)
        {
            bool enableSpecFlatResults = false;
            if (isTdd && LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.InBandEmissions) ||
                !isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.InBandEmissions))
            {
                enableSpecFlatResults = true;
            }

            ArraySegmentEx<float> specFlatRipple = null;

            specFlatRipple = this.GetOutputVectorForCC(mac, ccID, LDemBebopStrings.SpectrumFlatnessRippleResults);

            if ((specFlatRipple != null) && (specFlatRipple.Length > 0))
            {
                if (!enableSpecFlatResults)
                {
                    for (int i = 0; i < specFlatRipple.Length; ++i)
                        specFlatRipple[i] = float.NaN;
                }
                return ListValueUtil.GetSAListValue<float>(specFlatRipple);
            }
            else
            {
                if (enableSpecFlatResults)
                    return new ListValue((double)0);
                else
                    return new ListValue(float.NaN);
            }
        }

        /// <summary>
        /// Concatenates the equalizer frequency vector and the per-slot averages into
        /// eqFreqPerSlot. Lengths 4 and 2 give six values, with the second vector starting at 4; if
        /// only the second exists, it starts at 0. Without the license all values become NaN but
        /// the length is kept. A carrier without output leaves the target unchanged.
        /// </summary>
        public void GetSpectrumFlatnessEqFreqPerSlotResult(
            IEvmMacResult mac,
            int ccID,
            ArraySegmentEx<float> eqFreqPerSlot,
            bool isTdd)
        {
            ArraySegmentEx<float> eqPerSlotOut_1 = null;
            ArraySegmentEx<float> eqPerSlotOut_2 = null;
            int numResult_1 = 0;
            int numResult_2 = 0;
            bool enableSpecFlatResults = false;
            if (isTdd && LteAdvUtils.CheckEnhancedLicense(TddLteAdvType.InBandEmissions) ||
                !isTdd && LteAdvUtils.CheckEnhancedLicense(FddLteAdvType.InBandEmissions))
            {
                enableSpecFlatResults = true;
            }

            Hashtable output = this.GetMacOutput(mac, ccID);

            if (output != null)
            {
                if (output.ContainsKey(LDemBebopStrings.SpectrumFlatnessEqFreqResults))
                {
                    eqPerSlotOut_1 = (ArraySegmentEx<float>)output[LDemBebopStrings.SpectrumFlatnessEqFreqResults];
                }

                if (output.ContainsKey(LDemBebopStrings.SpectrumFlatnessEqFreqPerSlogAvg))
                {
                    eqPerSlotOut_2 = (ArraySegmentEx<float>)output[LDemBebopStrings.SpectrumFlatnessEqFreqPerSlogAvg];
                }

                if (eqPerSlotOut_1 != null)
                {
                    numResult_1 = eqPerSlotOut_1.Length;
                    eqFreqPerSlot.Resize(numResult_1);
                    eqFreqPerSlot.CopyFrom(eqPerSlotOut_1, 0, 0, numResult_1);
                }
                if (eqPerSlotOut_2 != null)
                {
                    numResult_2 = eqPerSlotOut_2.Length;
                    eqFreqPerSlot.Resize(numResult_1 + numResult_2);
                    eqFreqPerSlot.CopyFrom(eqPerSlotOut_2, 0, numResult_1, numResult_2);
                }
                if (!enableSpecFlatResults)
                {
                    eqFreqPerSlot.Resize(numResult_1 + numResult_2);
                    for (int i = 0; i < numResult_1 + numResult_2; i++)
                    {
                        eqFreqPerSlot[i] = float.NaN;
                    }
                }
            }
        }

        /// <summary>
        /// Appends the carrier's error status as a number, or 0.0 when the key is missing. Each
        /// flagged bit adds a key with an empty string value to the status table, so a bit raised
        /// by several carriers leaves a single entry.
        /// </summary>
        private void GetErrorStatus(Hashtable bebopOutput, List<double> list, Hashtable statusBitsTable)
        {
            if (bebopOutput.ContainsKey(LDemBebopStrings.CarrierErrorStatus))
            {
                ErrorStatusBits carrierStatus = (ErrorStatusBits)bebopOutput[LDemBebopStrings.CarrierErrorStatus];
                list.Add(Convert.ToDouble(carrierStatus));
                if ((carrierStatus & ErrorStatusBits.SyncError) > 0)
                {
                    statusBitsTable[StatusQuestionableIntegritySignal.SyncError] = String.Empty;
                }

                if ((carrierStatus & ErrorStatusBits.DemodError) > 0)
                {
                    statusBitsTable[StatusQuestionableIntegritySignal.DemodError] = String.Empty;
                }

                if ((carrierStatus & ErrorStatusBits.BurstNotFound) > 0)
                {
                    statusBitsTable[StatusQuestionableIntegritySignal.BurstNotFound] = String.Empty;
                }

                if ((carrierStatus & ErrorStatusBits.ADCOverRange) > 0)
                {
                    statusBitsTable[StatusQuestionableIntegrity.ADCOverRange] = String.Empty;
                }
            }
            else
            {
                list.Add(0.0);
            }
        }

        #region properties
        /// <summary>
        /// Read from the setup parameter on every access, so it follows setup changes without
        /// another Initialize.
        /// </summary>
        private int CompCarrierCount
        {
            get
            {
                return this._DataDic.SafeGet<IIntParameter>(LteAdvEvmNameStrings.NumComponentCarriersAtSetup).Value;
            }
        }
        #endregion

        #region Rename informatin item dynamically
        /// <summary>
        /// Set by CreateResultCategories; while it is still null, UpdateMeasureInfoItem returns at
        /// once.
        /// </summary>
        ICategory[] _resultCategories = null;
        /// <summary>
        /// Update categoryname and result name dynamically
        /// </summary>
        public void UpdateMeasureInfoItem(bool isNBIoT, int category)
        {
            // For each item of one carrier category, finds the spec row from the item's Appendix.
            // It switches the in-band emissions worst RB and worst Slot labels between LTE and
            // NB-IoT wording, then rebinds the item's enable flag and renames its category. The
            // spec labels are shared by every carrier category, so a switch here changes the label
            // text used for all of them.
            int sameNameResultIndex = 0;
            if (_resultCategories == null) return;
            var categoryname = isNBIoT ? "NB-IoT CC" : "Component Carrier CC";
            categoryname += (category);
            var NBIoTSammGeneralMeasEnable = this._DataDic.SafeGet<IBooleanParameterArray>(LteAdvEvmNameStrings.NBIoTSammGeneralMeasEnable);
            var SammGeneralMeasEnable = this._DataDic.SafeGet<IBooleanParameterArray>(LteAdvEvmNameStrings.SammGeneralMeasEnable);
            var cat = (MeasurementCategory)this._resultCategories[category];
            foreach (MeasurementInfoItemDefinition item in cat.Items)
            {
                // Starts at ResultCount as a not-found marker. Items whose Appendix is not a
                // ResultIndex keep their old enable binding and category name.
                sameNameResultIndex = ResultCount;
                var itemIndex = item.Appendix as ResultIndex;
                for (int j = 0; j < ResultCount; j++)
                {
                    if (itemIndex != null && itemIndex.Index == j)
                    {
                        if (this._ResultSpecList[j].Label == "In-band Emissions worst RB" ||
                            this._ResultSpecList[j].Label == "In-band Emissions worst subcarrier")
                        {
                            item.Name = isNBIoT ? "In-band Emissions worst subcarrier" : "In-band Emissions worst RB";
                            this._ResultSpecList[j].Label = isNBIoT ? "In-band Emissions worst subcarrier" : "In-band Emissions worst RB";
                        }
                        if (this._ResultSpecList[j].Label == "In-band Emissions worst Slot" ||
                            this._ResultSpecList[j].Label == "In-band Emissions worst Slot/SymGroup")
                        {
                            item.Name = isNBIoT ? "In-band Emissions worst Slot/SymGroup" : "In-band Emissions worst Slot";
                            this._ResultSpecList[j].Label = isNBIoT ? "In-band Emissions worst Slot/SymGroup" : "In-band Emissions worst Slot";
                        }
                        sameNameResultIndex = j;
                        break;
                    }
                }
                if (sameNameResultIndex != ResultCount)
                {
                    item.EnableData = isNBIoT ? NBIoTSammGeneralMeasEnable[sameNameResultIndex] : SammGeneralMeasEnable[sameNameResultIndex];
                    item.CategoryName = categoryname;
                }
            }
        }

        /// <summary>
        /// Used by UpdateNBIoTResultSelList for the downlink case; out-of-range indexes throw like
        /// IsDownlinkResult.
        /// </summary>
        public bool IsNBIoTDownlinkResult(int i)
        {
            if ((i < 0) || (i >= this.ResultCount))
            {
                throw new IndexOutOfRangeException("Index [" + i + "] out of range");
            }
            return this._ResultSpecList[i].IsNBIoTDownlink;
        }

        public bool IsNBIoTUplinkResult(int i)
        {
            if ((i < 0) || (i >= this.ResultCount))
            {
                throw new IndexOutOfRangeException("Index [" + i + "] out of range");
            }
            return this._ResultSpecList[i].IsNBIoTUplink;
        }
        #endregion Rename informatin item dynamically

        /// <summary>
        /// Maps the reported time adjust codes 1 to 4 to text. The value is truncated first, so 2.9
        /// also reads "EVM Window End", and any other code gives "---".
        /// </summary>
        public static string TimeAdjustFormatFunc(double result)
        {
            switch ((int)result)
            {
                case 1: 
                    return "EVM Window Start";
                case 2:
                    return "EVM Window End";
                case 3:
                    return "EVM Center";
                case 4:
                    return "Custom";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// The single-argument form fits the Func&lt;double, string&gt; slot of ResultSpec and
        /// always uses the LTE names.
        /// </summary>
        public static string SyncTypeFormatFunc(double result)
        {
            return SyncTypeFormatFunc(result, false);
        }

        /// <summary>
        /// LTE and NB-IoT use separate code tables. Codes missing from the active table, such as
        /// LTE codes 6 to 19, fall through to "---".
        /// </summary>
        public static string SyncTypeFormatFunc(double result, bool isNBIoT)
        {
            if (!isNBIoT)
            {
                switch ((int)result)
                {
                    case 1:
                        return "P-SS";
                    case 2:
                        return "PUSCH-DMRS";
                    case 20:
                        return "Ant Port 0 RS";
                    case 21:
                        return "Ant Port 1 RS";
                    case 22:
                        return "Ant Port 2 RS";
                    case 23:
                        return "Ant Port 3 RS";
                    case 3:
                        return "PUCCH-DMRS";
                    case 4:
                        return "SRS";
                    case 5:
                        return "PRACH";
                }
            }
            else
            {
                switch ((int)result)
                {
                    case 1:
                        return "NPSS";
                    case 2:
                        return "NPUSCH-DMRS";
                    case 3:
                        return "NPRACH";
                }
            }
            return "---";
        }


        /// <summary>
        /// Code 1 is Normal and 2 is Extended after truncation; the cache stores NaN for missing
        /// values, which FormatResult catches before reaching here.
        /// </summary>
        public static string CpLengthFormatFunc(double result)
        {
            switch ((int)result)
            {
                case 1:
                    return "Normal";
                case 2:
                    return "Extended";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Prints one decimal and turns the point into a slash, so 12.3 gives "12.3" and then
        /// "12/3".
        /// </summary>
        public static string CellIdGroupSectorFormatFunc(double result)
        {
            string tmp = String.Format("{0:0.0}", result);
            return tmp.Replace('.', '/');
        }

        /// <summary>
        /// Only codes 1 and 4 have names; every other truncated value gives "---".
        /// </summary>
        public static string PilotPrsFormatFunc(double result)
        {
            switch ((int)result)
            {
                case 1:
                    return "3GPP";
                case 4:
                    return "Custom";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Code 0 is Pass and 1 is Fail; anything else, after truncation, is "---".
        /// </summary>
        public static string PassFailFormatFunc(double result)
        {
            switch ((int)result)
            {
                case 0:
                    return "Pass";
                case 1:
                    return "Fail";
                default:
                    return "---";
            }
        }

        /// <summary>
        /// Decodes the pair written by UpdateCrossCCResults: the integer part is the higher carrier
        /// and the first decimal digit the lower one. For 3.1, result * 10 / 10.0 truncates to 3
        /// and (int)31 % 10 gives 1, which yields "CC3 and CC1".
        /// </summary>
        public static string TaeMaxIsBetweenFormatFunc(double result)
        {
            if (double.IsNaN(result)) return "---";
            int ccId1 = (int)((result * 10) / 10.0);
            int ccId2 = (int)(result * 10) % 10;
            return string.Format("CC{0} and CC{1}", ccId1, ccId2);
        }
    }
}
