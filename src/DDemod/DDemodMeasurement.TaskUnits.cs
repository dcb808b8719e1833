/*
 * Turns the selected radio standard into a full set of demodulation settings and then restarts the
 * measurement. The handler reads the standard from the shared DataDictionary and holds
 * DependencyResolver in deferred mode, unless a caller already did so. It then applies common
 * defaults and writes per-standard timing values: symbol rate, measurement interval, minimum burst
 * length and burst search length. After resolving, a second pass over the same standard writes
 * bandwidth, modulation format, filter and sampling settings, some of them computed from the
 * symbol rate chosen in the first pass. Both passes write fields shared with the rest of the
 * partial class, so the order of assignments matters.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;
using Agilent.TMFramework;
using BriroDor.Hooks;
using Names = BriroDor.Names;
using static Agilent.TMFrameworkInternal.EventFeedback.TPErrorHandeling;

namespace BriroDor.Measurements.DDemod
{
    partial class DDemodMeasurement : Application.MeasurementBase, Application.IIQCaptureMeasurement,
        IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        #region OnRadioStdChanged

        /// <summary>
        /// Runs when the radio standard changes. It is virtual, so a derived measurement can
        /// replace or extend these per-standard tables.
        /// </summary>
        protected virtual void OnRadioStdChanged()
        {
            // The as cast yields null instead of throwing when the entry is not an IEnumParameter;
            // the whole method then does nothing, including the final restart.
            IEnumParameter radioStandard = DataDictionary[Names.RadioStandard] as IEnumParameter;
            if (radioStandard != null)
            {
                // apply values without unnecessary calculations
                // and re-calculate at the end by DependencyResolver.Resolve  
                bool doResolve = !DependencyResolver.IsDeferResolve;
                // Only the caller that opens the deferral closes it. If resolution is already
                // deferred, doResolve is false, this method neither defers nor resolves, and the
                // values written below wait until the earlier deferrer calls Resolve.
                if (doResolve) { DependencyResolver.DeferResolve(); }

                // Called before the first switch, so any field that both this call and a case
                // write ends with the case's value. Fields a case leaves untouched keep whatever
                // this call or earlier state gave them.
                ApplyCommonDefaults();

                // First pass: timing and burst-detection settings. Burst search length is a symbol
                // count divided by the symbol rate, so every case assigns _symbolRate before
                // reading it. Reordering those lines would divide by the previous standard's rate.
                switch ((VmaStandard)radioStandard.Value)
                {
                    case VmaStandard.Ide:
                        _symbolRate.Value = 24300.0;
                        _burstSearchState.Value = true;
                        _measInterval.Value = 157;
                        _minBurstLengthInSymbol.Value = 157;
                        // 1175 / 24300 ≈ 0.0484 s of search. The interval and the minimum burst
                        // length are both 157 symbols.
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        break;

                    case VmaStandard.Idu:
                        _symbolRate.Value = 21000.0;
                        _burstSearchState.Value = true;
                        _measInterval.Value = 135;
                        _minBurstLengthInSymbol.Value = 135;
                        // The literal 1000 is an integer but _symbolRate.Value is floating point,
                        // so the division is floating point: 1000 / 21000 ≈ 0.0476.
                        _burstSearchLength.Value = 1000 / _symbolRate.Value;
                        break;

                    // This case also moves the sync search offset to 58. Search length is 1434 /
                    // 270833.33 ≈ 5.29 ms.
                    case VmaStandard.IeEdge:
                        _symbolRate.Value = 270833.3333333333;
                        _measInterval.Value = 142;
                        _burstSearchState.Value = true;
                        _minBurstLengthInSymbol.Value = 142;
                        _burstSearchLength.Value = 1434.0 / _symbolRate.Value;
                        _syncSearchOffset.Value = 58;
                        break;

                    case VmaStandard.IeUhQam:
                        _symbolRate.Value = 192000.0;
                        _measInterval.Value = 111;
                        _burstSearchState.Value = true;
                        _minBurstLengthInSymbol.Value = 111;
                        // 1100 / 192000 ≈ 5.73 ms.
                        _burstSearchLength.Value = 1100 / _symbolRate.Value;
                        break;

                    // Burst search is switched off here, yet a search length of 400 / 4800 ≈ 83.3
                    // ms is still stored for later use if search is turned back on.
                    case VmaStandard.RsdbEia53:
                        _symbolRate.Value = 4800.0;
                        _measInterval.Value = 200;
                        _minBurstLengthInSymbol.Value = 200;
                        _burstSearchLength.Value = 400 / _symbolRate.Value;
                        _burstSearchState.Value = false;
                        break;

                    // Unlike RsdbEia53, this case does not assign _minBurstLengthInSymbol or
                    // _burstSearchState, so both keep the values they had after
                    // ApplyCommonDefaults.
                    case VmaStandard.RsdbEia53Swap:
                        _symbolRate.Value = 4800.0;
                        _measInterval.Value = 200;
                        _burstSearchLength.Value = 400 / _symbolRate.Value;
                        break;

                    // The only case that turns CPM index auto off, pinning the index to
                    // CpmIndex.Apco25Phase2. It also sets a 3 kHz FSK deviation reference. Search
                    // length is 380 / 6000 ≈ 63.3 ms.
                    case VmaStandard.DmrP25Ph1:
                        _symbolRate.Value = 6000.0;
                        _measInterval.Value = 168;
                        _minBurstLengthInSymbol.Value = 168;
                        _burstSearchLength.Value = 380 / _symbolRate.Value;
                        _burstSearchState.Value = true;
                        _fskDeviationRef.Value = 3.0e3;
                        _cpmIndexAuto.Value = false;
                        _cpmIndex.Value = CpmIndex.Apco25Phase2;
                        break;

                    // Apco25Ph2 and Apco25Ph2_Qpsk get identical timing values here (6000
                    // symbols/s, 180 symbols, 25 kHz deviation). They differ only in the second
                    // switch.
                    case VmaStandard.Apco25Ph2:
                        _symbolRate.Value = 6000.0;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 380 / _symbolRate.Value;
                        _burstSearchState.Value = true;
                        _fskDeviationRef.Value = 2.5e4;
                        break;

                    case VmaStandard.Apco25Ph2_Qpsk:
                        _symbolRate.Value = 6000.0;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 380 / _symbolRate.Value;
                        _burstSearchState.Value = true;
                        _fskDeviationRef.Value = 2.5e4;
                        break;

                    case VmaStandard.WimaxUlPusc:
                        _symbolRate.Value = 18.0e3;
                        _measInterval.Value = 231;
                        _minBurstLengthInSymbol.Value = 231;
                        // 1300 / 18000 ≈ 72.2 ms.
                        _burstSearchLength.Value = 1300 / _symbolRate.Value;
                        _burstSearchState.Value = true;
                        break;

                    // The search length is a fixed 0.1 s rather than a symbol count over the rate.
                    // At 4800 symbols/s that is 480 symbols, and it would not follow a later rate
                    // change made in this method.
                    case VmaStandard.Edacs:
                        _symbolRate.Value = 4800.0;
                        _measInterval.Value = 132;
                        _fskDeviationRef.Value = 1944.0;
                        _minBurstLengthInSymbol.Value = 132;
                        _burstSearchLength.Value = 0.1;
                        _burstSearchState.Value = true;
                        break;

                    // Search is off and _minBurstLengthInSymbol is not assigned. The stored search
                    // length is 400 / 2400 ≈ 166.7 ms.
                    case VmaStandard.Ltn:
                        _symbolRate.Value = 2400.0;
                        _measInterval.Value = 200;
                        _fskDeviationRef.Value = 1050.0;
                        _burstSearchLength.Value = 400 / _symbolRate.Value;
                        _burstSearchState.Value = false;
                        break;

                    // All seven IeeeC37_118 cases share one pattern: interval 2875, sync offset
                    // 32, explicit deviation derived from the rate, and a search length of twice
                    // the interval in time. For 50000 symbols/s: 2 × 2875 / 50000 = 0.115 s.
                    case VmaStandard.IeeeC37_118:
                        {
                            _measInterval.Value = 2875;
                            // Auto deviation is switched off before the explicit deviation value
                            // is written two lines below.
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 50000.0;
                            // 50000 / 2 = 25 kHz deviation reference.
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }
                    // 100000 symbols/s gives a 50 kHz deviation and 5750 / 100000 = 57.5 ms of
                    // search.
                    case VmaStandard.IeeeC37_118_100k:
                        {
                            _measInterval.Value = 2875;
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 100000.0;
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }
                    // The Half variants divide the rate by 4 instead of 2: 100000 / 2 / 2 = 25
                    // kHz, with the same 57.5 ms search as the 100k case.
                    case VmaStandard.IeeeC37_118_Half:
                        {
                            _measInterval.Value = 2875;
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 100000.0;
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0 / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }
                    // 150000 / 4 = 37.5 kHz deviation; 5750 / 150000 ≈ 38.3 ms search.
                    case VmaStandard.IeeeC37_118_Half_150k:
                        {
                            _measInterval.Value = 2875;
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 150000.0;
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0 / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }
                    // 200000 / 2 = 100 kHz deviation; 5750 / 200000 = 28.75 ms search.
                    case VmaStandard.IeeeC37_118_200k:
                        {
                            _measInterval.Value = 2875;
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 200000.0;
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }
                    // Same rate and search length as the 200k case, but the deviation is 200000 /
                    // 4 = 50 kHz.
                    case VmaStandard.IeeeC37_118_200k_Half:
                        {
                            _measInterval.Value = 2875;
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 200000.0;
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0 / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }
                    case VmaStandard.IeeeC37_118_300k:
                        {
                            _measInterval.Value = 2875;
                            _fskDeviationRefAuto.Value = false;
                            _syncSearchOffset.Value = 32;
                            _symbolRate.Value = 300000.0;
                            // 300000 / 2 = 150 kHz. The search length is 5750 / 300000, about 19.2
                            // ms.
                            _fskDeviationRef.Value = _symbolRate.Value / 2.0;
                            _minBurstLengthInSymbol.Value = 2875;
                            _burstSearchLength.Value = 2.0 * (double)_measInterval.Value / _symbolRate.Value;
                            break;
                        }

                    // The seven Mediaflow cases set only rate and interval. Burst search state,
                    // length and minimum burst length keep their earlier values. Tm5 and Tm7 use
                    // 10.762e6 symbols/s; the Tmg cases use 6.9e6.
                    case VmaStandard.MediaflowTm5:
                        _symbolRate.Value = 10.762e6;
                        _measInterval.Value = 800;
                        break;

                    case VmaStandard.MediaflowTm7:
                        _symbolRate.Value = 10.762e6;
                        _measInterval.Value = 800;
                        break;

                    case VmaStandard.MediaflowTmg1:
                        _symbolRate.Value = 6.9e6;
                        _measInterval.Value = 800;
                        break;

                    case VmaStandard.MediaflowTmg2:
                        _symbolRate.Value = 6.9e6;
                        _measInterval.Value = 800;
                        break;

                    case VmaStandard.MediaflowTmg3:
                        _symbolRate.Value = 6.9e6;
                        _measInterval.Value = 800;
                        break;

                    case VmaStandard.MediaflowTmg5:
                        _symbolRate.Value = 6.9e6;
                        _measInterval.Value = 800;
                        break;

                    case VmaStandard.MediaflowTmg7:
                        _symbolRate.Value = 6.9e6;
                        _measInterval.Value = 800;
                        break;

                    // The eleven ApskSat cases share 25e6 symbols/s, a 180-symbol interval and
                    // 1175 / 25e6 = 47 µs of search. The first six differ only in the ring-2 to
                    // ring-1 radius ratio.
                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_091:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 3.15;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_82:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.85;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_73:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.75;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_64:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.7;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_55:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.6;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_46:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.57;
                        break;
                    // The 46Mbps cases also write a ring-3 to ring-1 ratio; the earlier six leave
                    // _r3r1RatioApsk untouched.
                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_91:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.84;
                        _r3r1RatioApsk.Value = 5.27;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_82:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.72;
                        _r3r1RatioApsk.Value = 4.87;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_64:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.64;
                        _r3r1RatioApsk.Value = 4.64;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_55:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.54;
                        _r3r1RatioApsk.Value = 4.33;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_46:
                        _symbolRate.Value = 25.0e6;
                        _measInterval.Value = 180;
                        _minBurstLengthInSymbol.Value = 180;
                        _burstSearchLength.Value = 1175.0 / _symbolRate.Value;
                        _r2r1RatioApsk.Value = 2.53;
                        _r3r1RatioApsk.Value = 4.3;
                        break;

                    // 11200 / 1.152e6 ≈ 9.72 ms of search with a 480-symbol interval.
                    case VmaStandard.AirbusAcars:
                        _symbolRate.Value = 1.152e6;
                        _measInterval.Value = 480;
                        _burstSearchState.Value = true;
                        _minBurstLengthInSymbol.Value = 480;
                        _burstSearchLength.Value = 11200 / _symbolRate.Value;
                        break;

                    // 1260 / 10500 = 0.12 s of search.
                    case VmaStandard.NxdnDvcs:
                        _symbolRate.Value = 10500.0;
                        _burstSearchState.Value = true;
                        _measInterval.Value = 315;
                        _minBurstLengthInSymbol.Value = 315;
                        _burstSearchLength.Value = 1260 / _symbolRate.Value;
                        break;

                    // Unlike DmrP25Ph1, CPM index auto is left on while an index value is also
                    // written. Search is 800 / 4800 ≈ 166.7 ms.
                    case VmaStandard.FmeMdcTaiwanPmr_1200:
                        _symbolRate.Value = 4800.0;
                        _measInterval.Value = 500;
                        _minBurstLengthInSymbol.Value = 500;
                        _burstSearchLength.Value = 800 / _symbolRate.Value;
                        _cpmIndexAuto.Value = true;
                        _cpmIndex.Value = CpmIndex.FiveSixteenthsAndSixSixteenths;
                        break;

                    // 2020 / 5e6 = 404 µs of search.
                    case VmaStandard.FmeTaiwanPmr_4MFsk:
                        _symbolRate.Value = 5.0e6;
                        _measInterval.Value = 1000;
                        _minBurstLengthInSymbol.Value = 1000;
                        _burstSearchLength.Value = 2020 / _symbolRate.Value;
                        break;

                    // Any standard with no case above gets these values. Unlike most cases, the 3
                    // ms search length is fixed, not derived from the rate.
                    default:
                        _symbolRate.Value = 1.0e6;
                        _measInterval.Value = 501;
                        _minBurstLengthInSymbol.Value = 501;
                        _burstSearchLength.Value = 0.003;
                        _burstSearchState.Value = false;
                        break;
                }

                // Ends only the deferral this method opened. The second switch runs after this
                // point, so its reads of _symbolRate see the value as it stands after resolution.
                if (doResolve) { DependencyResolver.Resolve(); }

                // Second pass: bandwidth, modulation, filters and points per symbol. Default is
                // written first, but a C# switch matches by value, so it applies only to standards
                // with no case. A case that omits a field, such as the filter types, keeps that
                // field's previous value.
                switch ((VmaStandard)radioStandard.Value)
                {
                    default:
                        _infoBw.Value = 5.0e6;
                        _modulationFormat.Value = ModulationFormat.Qpsk;
                        _measFilterType.Value = MeasFilterType.RootRaisedCosine;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.5;
                        _pointsPerSymbol.Value = 10;
                        break;

                    // Ide and Idu match except that Idu also writes a 0.5 filter alpha; Ide leaves
                    // alpha and both filter types as they were.
                    case VmaStandard.Ide:
                        _infoBw.Value = 75e3;
                        _modulationFormat.Value = ModulationFormat.Pi4DifferentialQpsk;
                        _pointsPerSymbol.Value = 5;
                        break;
                    case VmaStandard.Idu:
                        _infoBw.Value = 75e3;
                        _modulationFormat.Value = ModulationFormat.Pi4DifferentialQpsk;
                        _filterAlpha.Value = 0.5;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // Uses the Edge filter types on both sides and one point per symbol, the
                    // smallest value in this table.
                    case VmaStandard.IeEdge:
                        _infoBw.Value = 625e3;
                        _modulationFormat.Value = ModulationFormat.Edge;
                        _measFilterType.Value = MeasFilterType.Edge;
                        _refFilterType.Value = RefFilterType.Edge;
                        _filterAlpha.Value = 0.25;
                        _pointsPerSymbol.Value = 1;
                        break;
                    // Same modulation and points per symbol as Idu but a wider 625 kHz bandwidth;
                    // filter types are not written.
                    case VmaStandard.IeUhQam:
                        _infoBw.Value = 625e3;
                        _modulationFormat.Value = ModulationFormat.Pi4DifferentialQpsk;
                        _filterAlpha.Value = 0.5;                        
                        _pointsPerSymbol.Value = 5;
                        break;

                    // Shares bandwidth, reference filter and alpha with RsdbEia53 below. It
                    // differs in modulation (pi/4 differential QPSK versus Fsk4) and in having no
                    // measurement filter instead of a rectangular one.
                    case VmaStandard.RsdbEia53Swap:
                        _infoBw.Value = 40e3;
                        _modulationFormat.Value = ModulationFormat.Pi4DifferentialQpsk;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.2;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.RsdbEia53:
                        _infoBw.Value = 40e3;
                        _modulationFormat.Value = ModulationFormat.Fsk4;
                        _measFilterType.Value = MeasFilterType.Rectangular;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.2;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // CPM FM with a four-symbol-duration raised-cosine reference and alpha 0.75.
                    // The CPM index settings come from the first pass.
                    case VmaStandard.DmrP25Ph1:
                        _infoBw.Value = 25e3;
                        _modulationFormat.Value = ModulationFormat.CpmFM;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.RaisedCosineFourSymbolDuration;
                        _filterAlpha.Value = 0.75;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // Rectangular on both filter sides with alpha 1.0, paired with the Fsk4
                    // format.
                    case VmaStandard.Apco25Ph2:
                        _infoBw.Value = 25e3;
                        _modulationFormat.Value = ModulationFormat.Fsk4;
                        _measFilterType.Value = MeasFilterType.Rectangular;
                        _refFilterType.Value = RefFilterType.Rectangular;
                        _filterAlpha.Value = 1.0;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // Same bandwidth and alpha as Apco25Ph2 but pi/4 differential QPSK with its
                    // own reference filter and no measurement filter.
                    case VmaStandard.Apco25Ph2_Qpsk:
                        _infoBw.Value = 25e3;
                        _modulationFormat.Value = ModulationFormat.Pi4DifferentialQpsk;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.ApcoPhase2RaisedCosine;
                        _filterAlpha.Value = 1.0;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // The only case with 4 points per symbol and alpha 0.35 on a
                    // root-raised-cosine measurement filter.
                    case VmaStandard.WimaxUlPusc:
                        _infoBw.Value = 40e3;
                        _modulationFormat.Value = ModulationFormat.Pi4DifferentialQpsk;
                        _measFilterType.Value = MeasFilterType.RootRaisedCosine;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.35;
                        _pointsPerSymbol.Value = 4;
                        break;

                    // Edacs and Ltn share identical second-pass settings. They differ only in the
                    // first-pass rate, interval and deviation.
                    case VmaStandard.Edacs:
                        _infoBw.Value = 40e3;
                        _modulationFormat.Value = ModulationFormat.Fsk4;
                        _measFilterType.Value = MeasFilterType.RootRaisedCosine;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.2;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.Ltn:
                        _infoBw.Value = 40e3;
                        _modulationFormat.Value = ModulationFormat.Fsk4;
                        _measFilterType.Value = MeasFilterType.RootRaisedCosine;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.2;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // Seven labels share one body. Fsk2 with a Gaussian reference and no
                    // measurement filter; both alpha and BT are written, and 20 points per symbol
                    // is the densest sampling in the table.
                    case VmaStandard.IeeeC37_118:
                    case VmaStandard.IeeeC37_118_100k:
                    case VmaStandard.IeeeC37_118_Half:
                    case VmaStandard.IeeeC37_118_Half_150k:
                    case VmaStandard.IeeeC37_118_200k:
                    case VmaStandard.IeeeC37_118_200k_Half:
                    case VmaStandard.IeeeC37_118_300k:
                        _modulationFormat.Value = ModulationFormat.Fsk2;
                        // Bandwidth is four times the resolved symbol rate: 50000 gives 200 kHz
                        // and 300000 gives 1.2 MHz. That is why this switch must run after the
                        // first one.
                        _infoBw.Value = 4.0 * _symbolRate.Value;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.Gaussian;
                        _filterAlpha.Value = 0.5;
                        _filterBt.Value = 0.5;
                        _pointsPerSymbol.Value = 20;
                        break;

                    // Tm5 leaves both filter types untouched, while Tm7 below sets them
                    // explicitly; both use alpha 0.1152 and 2 points per symbol.
                    case VmaStandard.MediaflowTm5:
                        _modulationFormat.Value = ModulationFormat.Vsb8;
                        _infoBw.Value = 7.0e6;
                        _filterAlpha.Value = 0.1152;
                        _pointsPerSymbol.Value = 2;
                        break;

                    case VmaStandard.MediaflowTm7:
                        _modulationFormat.Value = ModulationFormat.Vsb16;
                        _infoBw.Value = 7.0e6;
                        _measFilterType.Value = MeasFilterType.RootRaisedCosine;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.1152;
                        _pointsPerSymbol.Value = 2;
                        break;

                    // The five Tmg cases are the only ones here that write _compensateIqOffset,
                    // turning it off. Any other standard keeps whatever value it had before.
                    case VmaStandard.MediaflowTmg1:
                        _modulationFormat.Value = ModulationFormat.DvbQam16;
                        _infoBw.Value = 8.0e6;
                        _filterAlpha.Value = 0.15;
                        _pointsPerSymbol.Value = 2;
                        _compensateIqOffset.Value = false;
                        break;

                    case VmaStandard.MediaflowTmg2:
                        _modulationFormat.Value = ModulationFormat.DvbQam32;
                        _infoBw.Value = 8.0e6;
                        _filterAlpha.Value = 0.15;
                        _pointsPerSymbol.Value = 2;
                        _compensateIqOffset.Value = false;
                        break;

                    case VmaStandard.MediaflowTmg3:
                        _modulationFormat.Value = ModulationFormat.DvbQam64;
                        _infoBw.Value = 8.0e6;
                        _filterAlpha.Value = 0.15;
                        _pointsPerSymbol.Value = 2;
                        _compensateIqOffset.Value = false;
                        break;

                    case VmaStandard.MediaflowTmg5:
                        _modulationFormat.Value = ModulationFormat.DvbQam128;
                        _infoBw.Value = 8.0e6;
                        _filterAlpha.Value = 0.15;
                        _pointsPerSymbol.Value = 2;
                        _compensateIqOffset.Value = false;
                        break;

                    case VmaStandard.MediaflowTmg7:
                        _modulationFormat.Value = ModulationFormat.DvbQam256;
                        _infoBw.Value = 8.0e6;
                        _filterAlpha.Value = 0.15;
                        _pointsPerSymbol.Value = 2;
                        _compensateIqOffset.Value = false;
                        break;

                    // The first six ApskSat cases use Apsk16, the five 46Mbps cases Apsk32. None
                    // of them writes filter types or alpha, and the radius ratios were set in the
                    // first pass.
                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_091:
                        _modulationFormat.Value = ModulationFormat.Apsk16;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_82:
                        _modulationFormat.Value = ModulationFormat.Apsk16;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_73:
                        _modulationFormat.Value = ModulationFormat.Apsk16;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_64:
                        _modulationFormat.Value = ModulationFormat.Apsk16;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_55:
                        _modulationFormat.Value = ModulationFormat.Apsk16;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_15MbpsQpsk_46:
                        _modulationFormat.Value = ModulationFormat.Apsk16;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_91:
                        _modulationFormat.Value = ModulationFormat.Apsk32;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_82:
                        _modulationFormat.Value = ModulationFormat.Apsk32;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_64:
                        _modulationFormat.Value = ModulationFormat.Apsk32;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_55:
                        _modulationFormat.Value = ModulationFormat.Apsk32;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.ApskSat_Diva_46MbpsApsk16_73_46:
                        _modulationFormat.Value = ModulationFormat.Apsk32;
                        _infoBw.Value = 36.0e6;
                        _pointsPerSymbol.Value = 5;
                        break;
                    // Gaussian reference with BT 0.5 and no measurement filter. Alpha is not
                    // written, so it keeps its earlier value.
                    case VmaStandard.AirbusAcars:
                        _infoBw.Value = 5.0e6;
                        _modulationFormat.Value = ModulationFormat.Fsk2;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.Gaussian;
                        _filterBt.Value = 0.5;
                        _pointsPerSymbol.Value = 4;
                        break;

                    // Differential 8-PSK with a raised-cosine reference and alpha 0.6.
                    case VmaStandard.NxdnDvcs:
                        _infoBw.Value = 25e3;
                        _modulationFormat.Value = ModulationFormat.DifferentialPsk8;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.RaisedCosine;
                        _filterAlpha.Value = 0.6;
                        _pointsPerSymbol.Value = 5;
                        break;

                    // Rectangular one-symbol-duration reference; alpha is not written for this CPM
                    // FM case.
                    case VmaStandard.FmeMdcTaiwanPmr_1200:
                        _infoBw.Value = 25e3;
                        _modulationFormat.Value = ModulationFormat.CpmFM;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.RectangularOneSymbolDuration;
                        _pointsPerSymbol.Value = 5;
                        break;

                    case VmaStandard.FmeTaiwanPmr_4MFsk:
                        // 12.8e3 × 1000 = 12.8 MHz of information bandwidth, paired with shaped
                        // offset QPSK and its own reference filter type.
                        _infoBw.Value = 12.8e3 * 1000;
                        _modulationFormat.Value = ModulationFormat.ShapedOffsetQpsk;
                        _filterAlpha.Value = 0.35;
                        _measFilterType.Value = MeasFilterType.None;
                        _refFilterType.Value = RefFilterType.ShapedOffsetQpskTGIrig10604;
                        _pointsPerSymbol.Value = 10;
                        break;
                }

                // now execute the new measurement settings
                AbortAndRestart();
            }
        }
        #endregion
    }
}
