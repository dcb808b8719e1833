/*
 * Defines a flat table of public string constants, grouped by blank lines and short comments into
 * status flags, per-segment, per-layer and per-super-segment traces, scalar results with NAvg
 * twins, decoded parameter fields, and axis and display settings. No member holds state or runs
 * code, so there is no call order to keep. Because the members are const, the C# compiler copies
 * each value into every assembly that uses it, so an edited value only reaches callers that are
 * rebuilt. A member name is not always its value: some values drop or keep a prefix, expand an
 * abbreviation or add words, so code that compares against stored or received text must use the
 * literal value.
 */
using System;
using System.Drawing.Drawing2D;

using BriroDor.BackusDsp;
using BriroDor.Vsa.HardwareExtensions;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Has no fields, constructors or methods besides its constants, so no instance is ever needed;
    /// members are reached as NameStrings.X.
    /// </summary>
    public class NameStrings
    {
////status bits register
        public const string IsResultsUpdated = "IsResultsUpdated";
        public const string NeedSaveRawData = "NeedSaveRawData";

// diff limit
        public const string MERDiffLimit = "MERDiffLimit";
        public const string SetupInfoBw = "SetupInfoBw";
        // vs segment
        public const string MERvsSegment = "MERvsSegment";
        public const string PkMERvsSegment = "PkMERvsSegment";
        public const string MagEvsSegment = "MagEvsSegment";
        public const string PkMagEvsSegment = "PkMagEvsSegment";
        public const string PEvsSegment = "PEvsSegment";
        public const string PkPEvsSegment = "PkPEvsSegment";
        public const string EVMvsSegment = "EVMvsSegment";

        // vs Layer
        public const string MERvsLayer = "MERvsLayer";
        public const string PkMERvsLayer = "PkMERvsLayer";
        public const string MagEvsLayer = "MagEvsLayer";
        public const string PkMagEvsLayer = "PkMagEvsLayer";
        public const string PEvsLayer = "PEvsLayer";
        public const string PkPEvsLayer = "PkPEvsLayer";
        public const string EVMvsLayer = "EVMvsLayer";

        // vs SuperSegment
        public const string MERvsSuperSegment = "MERvsSuperSegment";
        public const string PkMERvsSuperSegment = "PkMERvsSuperSegment";
        public const string EVMvsSuperSegment = "EVMvsSuperSegment";
        public const string MagEvsSuperSegment = "MagEvsSuperSegment";
        public const string PkMagEvsSuperSegment = "PkMagEvsSuperSegment";
        public const string PEvsSuperSegment = "PEvsSuperSegment";
        public const string PkPEvsSuperSegment = "PkPEvsSuperSegment";

        /// <summary>
        /// ChannelPower and most scalar results below come in pairs whose second value appends NAvg
        /// to the first, as MER and MERNAvg do. Each NAvg value is its own literal, not computed
        /// from its base value.
        /// </summary>
        public const string ChannelPower = "ChannelPower";
        public const string ChannelPowerNAvg = "ChannelPowerNAvg";

        /// <summary>
        /// These values drop the Res prefix of their member names: ResMER holds MER and ResEVMpkPos
        /// holds EVMpkPos, so the key text never carries the prefix.
        /// </summary>
        public const string ResMER = "MER";
        public const string ResMERNAvg = "MERNAvg";
        public const string ResMERpk = "MERpk";
        public const string ResMERpkPos = "MERpkPos";
        public const string ResEVM = "EVM";
        public const string ResEVMNAvg = "EVMNAvg";
        public const string ResEVMpk = "EVMpk";
        public const string ResEVMpkPos = "EVMpkPos";

        /// <summary>
        /// MER by carrier class comes in five base and NAvg pairs (Data, Pilot, TMCC, AC1, AC2),
        /// ten constants in all. The EVM set below covers the same five classes but has no NAvg
        /// twins.
        /// </summary>
        public const string ResMERvsData = "MERvsData";
        public const string ResMERvsDataNAvg = "MERvsDataNAvg";
        public const string ResMERvsPilot = "MERvsPilot";
        public const string ResMERvsPilotNAvg = "MERvsPilotNAvg";
        public const string ResMERvsTMCC = "MERvsTMCC";
        public const string ResMERvsTMCCNAvg = "MERvsTMCCNAvg";
        public const string ResMERvsAC1 = "MERvsAC1";
        public const string ResMERvsAC1NAvg = "MERvsAC1NAvg";
        public const string ResMERvsAC2 = "MERvsAC2";
        public const string ResMERvsAC2NAvg = "MERvsAC2NAvg";

        public const string ResEVMvsData = "EVMvsData";
        public const string ResEVMvsPilot = "EVMvsPilot";
        public const string ResEVMvsTMCC = "EVMvsTMCC";
        public const string ResEVMvsAC1 = "EVMvsAC1";
        public const string ResEVMvsAC2 = "EVMvsAC2";

        /// <summary>
        /// MagE has rms, NAvg and peak-position names here; the peak value itself, ResMagEpk, is
        /// declared further down, after ResQENAvg.
        /// </summary>
        public const string ResMagErms = "MagErms";
        public const string ResMagErmsNAvg = "MagErmsNAvg";
        public const string ResMagEpkPos = "MagEpkPos";

        public const string ResPErms = "PErms";
        public const string ResPErmsNAvg = "PErmsNAvg";
        public const string ResPEpk = "PEpk";
        public const string ResPEpkPos = "PEpkPos";

        /// <summary>
        /// The Data-prefixed names reuse the stems of the overall results above. ResDataPhaseENAvg
        /// holds DataPhaseNAvg, which lacks the E found in the value of ResDataPhaseE.
        /// </summary>
        public const string ResDataMERpk = "DataMERpk";
        public const string ResDataEVMpk = "DataEVMpk";
        public const string ResDataMagE = "DataMagE";
        public const string ResDataMagENAvg = "DataMagENAvg";
        public const string ResDataMagEpk = "DataMagEpk";
        public const string ResDataPhaseE = "DataPhaseE";
        public const string ResDataPhaseENAvg = "DataPhaseNAvg";
        public const string ResDataPhaseEpk = "DataPhaseEpk";
        /// <summary>
        /// The frequency and clock error values spell out the words (FrequencyError, ClockError),
        /// while the member names abbreviate them.
        /// </summary>
        public const string ResFreqErr = "FrequencyError";
        public const string ResFreqErrNAvg = "FrequencyErrorNAvg";
        public const string ResClockErr = "ClockError";
        public const string ResClockErrNAvg = "ClockErrorNAvg";
        public const string ResAIdB = "AIdB";
        public const string ResAIdBNAvg = "AIdBNAvg";

        /// <summary>
        /// These four keep the Res prefix inside the value, unlike the Res members above, so each
        /// value equals its member name. Max and Min each pair a SubCF name with a Pos name.
        /// </summary>
        public const string ResAmpvsFreqMaxSubCF = "ResAmpvsFreqMaxSubCF";
        public const string ResAmpvsFreqMaxPos = "ResAmpvsFreqMaxPos";
        public const string ResAmpvsFreqMinSubCF = "ResAmpvsFreqMinSubCF";
        public const string ResAmpvsFreqMinPos = "ResAmpvsFreqMinPos";

        /// <summary>
        /// The IQ keys mix both conventions: the first five and ResSegRefLen drop Res from their
        /// values, while ResIqMeasData and ResIqRefData keep it.
        /// </summary>
        public const string ResIqRawData = "IqRawData";
        public const string ResIqMeas = "IqMeas";
        public const string ResIqRef = "IqRef";
        public const string ResIqAllRef = "IqAllRef";
        public const string ResIqSegment = "IqSegment";
        public const string ResIqMeasData = "ResIqMeasData";
        public const string ResIqRefData = "ResIqRefData";
        public const string ResSegRefLen = "SegRefLen";

        /// <summary>
        /// Five vs-carrier values are the member name minus Res. ResAmpvsTime breaks that pattern
        /// and holds ChanelAmpResponse.
        /// </summary>
        public const string ResEVMvsCarrier = "EVMvsCarrier";
        public const string ResMERvsCarrier = "MERvsCarrier";
        public const string ResAmpvsCarrier = "AmpvsCarrier";
        public const string ResPhasevsCarrier = "PhasevsCarrier";
        public const string ResGDvsCarrier = "GDvsCarrier";
        public const string ResAmpvsTime = "ChanelAmpResponse";

		/// <summary>
		/// ResTMCC keeps its prefix in the value; the two ACBits names and MeasReadFetch equal
		/// their member names.
		/// </summary>
		public const string ResTMCC = "ResTMCC";
		public const string ACBitsCombined = "ACBitsCombined";
		public const string ACBitsCarrier = "ACBitsCarrier";
		public const string MeasReadFetch = "MeasReadFetch";
		/// <summary>
		/// Unlike its neighbours, this value contains spaces and slashes and does not repeat its
		/// member name. GraticuleOn and BarGraphOn further down also hold text with spaces.
		/// </summary>
		public const string MeasReadFetchInvalidResults = "MEAS/READ/FETC Invalid Results";

		/// <summary>
		/// These four values are their member names unchanged.
		/// </summary>
		public const string SystemID = "SystemID";
		public const string Indicator_TransParaSwitch = "Indicator_TransParaSwitch";
		public const string StartupControl = "StartupControl";
		public const string PhaseCorrection = "PhaseCorrection";

		/// <summary>
		/// Layers A, B and C each get eight names: modulation scheme, code rate, interleaving
		/// length and segment count, each in a Curr and a Next form. Partial reception adds one
		/// more Curr and Next pair, making 26 constants from PRCurr to LCSegsNext.
		/// </summary>
		public const string PRCurr = "PartialReceptionCurrent";
		public const string PRNext = "PartialReceptionNext";
		public const string LAModSchemeCurr = "LAModSchemeCurrent";
		public const string LAModSchemeNext = "LAModSchemeNext";
		public const string LACodeRateCurr = "LACodeRateCurrent";
		public const string LACodeRateNext = "LACodeRateNext";
		public const string LAInterleavingLenCurr = "LAInterleavingLenCurrent";
		public const string LAInterleavingLenNext = "LAInterleavingLenNext";
		/// <summary>
		/// The segment-count values keep the short Curr spelling (LASegsCurr), while the other Curr
		/// values in this group spell out Current, so no single naming rule yields all of them.
		/// </summary>
		public const string LASegsCurr = "LASegsCurr";
		public const string LASegsNext = "LASegsNext";
		public const string LBModSchemeCurr = "LBModSchemeCurrent";
		public const string LBModSchemeNext = "LBModSchemeNext";
		public const string LBCodeRateCurr = "LBCodeRateCurrent";
		public const string LBCodeRateNext = "LBCodeRateNext";
		public const string LBInterleavingLenCurr = "LBInterleavingLenCurrent";
		public const string LBInterleavingLenNext = "LBInterleavingLenNext";
		public const string LBSegsCurr = "LBSegsCurr";
		public const string LBSegsNext = "LBSegsNext";
		public const string LCModSchemeCurr = "LCModSchemeCurrent";
		public const string LCModSchemeNext = "LCModSchemeNext";
		public const string LCCodeRateCurr = "LCCodeRateCurrent";
		public const string LCCodeRateNext = "LCCodeRateNext";
		public const string LCInterleavingLenCurr = "LCInterleavingLenCurrent";
		public const string LCInterleavingLenNext = "LCInterleavingLenNext";
		public const string LCSegsCurr = "LCSegsCurr";
		public const string LCSegsNext = "LCSegsNext";



		/// <summary>
		/// The four ACBits range names split positions 1 to 203 into runs of 64, 64, 64 and 11
		/// (1-64, 65-128, 129-192, 193-203), with no gap and no overlap.
		/// </summary>
		public const string ACBits1to64 = "ACBits1to64";
		public const string ACBits65to128 = "ACBits65to128";
		public const string ACBits129to192 = "ACBits129to192";


		public const string ACBits193to203 = "ACBits193to203";
		/// <summary>
		/// Each Bits name from here through OccurTimeBits has a field name without the Bits suffix
		/// in the two groups below. EarthquakeInfoIDBits and AlarmIDBits pair with the longer
		/// EarthquakeInfoIdentification and AlarmIdentification.
		/// </summary>
		public const string SignalTypeBits = "SignalTypeBits";
		public const string StartStopFlagBits = "StartStopFlagBits";
		public const string UpdateFlagBits = "UpdateFlagBits";
		public const string IdentificationBits = "IdentificationBits";
		public const string CurrTimeBits = "CurrTimeBits";

		public const string InfoTypeBits = "InfoTypeBits";
		public const string EarthquakeInfoNumBits = "EarthquakeInfoNumBits";
		public const string EarthquakeInfoIDBits = "EarthquakeInfoIDBits";
		public const string AlarmIDBits = "AlarmIDBits";
		public const string AlarmStateBits = "AlarmStateBits";
		public const string PositionBits = "PositionBits";
		public const string EarthquakeDepthBits = "EarthquakeDepthBits";
		public const string OccurTimeBits = "OccurTimeBits";

		public const string SignalType = "SignalType";
		public const string StartStopFlag = "StartStopFlag";
		public const string UpdateFlag = "UpdateFlag";
		public const string Identification = "Identification";
		public const string CurrTime = "CurrTime";

		/// <summary>
		/// The field names follow the Bits names above in the same order. AreaInfo is added between
		/// InfoType and EarthquakeInfoNum and has no Bits twin.
		/// </summary>
		public const string InfoType = "InfoType";
		public const string AreaInfo = "AreaInfo";
		public const string EarthquakeInfoNum = "EarthquakeInfoNum";
		public const string EarthquakeInfoIdentification = "EarthquakeInfoIdentification";
		public const string AlarmIdentification = "AlarmIdentification";
		public const string AlarmState = "AlarmState";
		public const string Position = "Position";
		public const string EarthquakeDepth = "EarthquakeDepth";
		public const string OccurTime = "OccurTime";



		/// <summary>
		/// Peak-to-peak results over frequency for amplitude, phase and group delay; the values
		/// drop the Res prefix.
		/// </summary>
		public const string ResPkToPkAmptdVsFreq = "PkToPkAmptdVsFreq"; 
		public const string ResPkToPkPhaseVsFreq  = "PkToPkPhaseVsFreq"; 
		public const string ResPkToPkGroupDelayVsFreq  = "PkToPkGroupDelayVsFreq"; 

		/// <summary>
		/// ResQE and ResQENAvg follow the base and NAvg pairing of the scalar results above, with
		/// Res dropped from both values.
		/// </summary>
		public const string ResQE = "QE";

		public const string ResQENAvg = "QENAvg";

		public const string ResMagEpk = "MagEpk";
			

		/// <summary>
		/// From here the names cover setup and display state rather than measured results. Most
		/// values equal their member names; MirroSpectrum and ClockRateState are among the
		/// exceptions.
		/// </summary>
		public const string DecodingStateAutoStart = "DecodingStateAutoStart";
		public const string TMCCState = "TMCCState";
		public const string AutoDetectFlag = "AutoDetectFlag";
		public const string EVMRef = "EVMRef";
		public const string MirroSpectrum = "MirrorSpectrum";
		public const string ClockRate = "ClockRate";
		public const string ClockRateState = "ClockRateeState";
		public const string NumDemodSymbols = "NumDemodSymbols";
		public const string OutofBandFilteringFlag = "OutofBandFilteringFlag";
		public const string BlindEqualizationFlag = "BlindEqualizationFlag";
		public const string FFTStartPos = "FFTStartPos";
		public const string NormalizeRefLevel = "NormalizeRefLevel";
		public const string NormalizeRefPosition = "NormalizeRefPosition";
		public const string NormalizeState = "NormalizeState";
		public const string RefTraceDisplay = "RefTraceDisplay";
		/// <summary>
		/// Both trace-store values differ from their member names: they use CFRTraceStore and drop
		/// Array, so CurrentTraceStoreArray holds CurrentCFRTraceStore.
		/// </summary>
		public const string CurrentTraceStoreArray = "CurrentCFRTraceStore";
		public const string RefTraceStoreArray = "RefCFRTraceStore";
		public const string RefTraceExistFlag = "RefTraceExistFlag";
		public const string AdjustNormalizeAmptdYAxisFlag = "AdjustNormalizeAmptdYAxisFlag";

		public const string NormalizeYRefValueReg = "NormalizeYRefValueReg";
		public const string DispViewType = "DispViewType";
		public const string DispViewTypeNum = "DispViewTypeNum";

		/// <summary>
		/// The three window-focus names differ only in the suffix after the underscore (IQ, FR,
		/// SF).
		/// </summary>
		public const string WindowFocus_IQ = "WindowFocus_IQ"; 
		public const string WindowFocus_FR = "WindowFocus_FR";
		public const string WindowFocus_SF = "WindowFocus_SF";

		/// <summary>
		/// LayerSeg holds LayerSegSelect, while the four index names that follow repeat their
		/// member names.
		/// </summary>
		public const string LayerSeg = "LayerSegSelect";
		public const string LayerIndex = "LayerIndex";
		public const string SegIndex = "SegIndex";
		public const string SuperSegIndex = "SuperSegIndex";
		public const string TmmConfigSuperSegIndex = "TmmConfigSuperSegIndex";
		/// <summary>
		/// VecConstln holds VecAndConstln, and the two On names that follow hold space-separated
		/// text, so none of the three values can be derived from its member name.
		/// </summary>
		public const string VecConstln = "VecAndConstln";
		public const string GraticuleOn = "Evm Graticule On";
		public const string BarGraphOn = "Bar Graph On";
		public const string StartCarrNum = "StartCarrNum";
		public const string StopCarrNum = "StopCarrNum";
		public const string Aperture = "Aperture";
		public const string XScaleType = "XScaleType";
		public const string XScaleTypeForCirView = "XScaleTypeForCirView";
		/// <summary>
		/// Most X-axis groups have four names each (RefValue, ScaleDiv, RefPosition and
		/// AutoScaling), keyed by trace. MERVsFreq here and AmpVsDistance below have only RefValue
		/// and ScaleDiv.
		/// </summary>
		public const string XRefValueMERVsFreq = "XRefValueMERVsFreq";
		public const string XScaleDivMERVsFreq = "XScaleDivMERVsFreq";

		public const string XRefValueEVMVsSubcarr = "XRefValueEVMVsSubcarr";
		public const string XScaleDivEVMVsSubcarr = "XScaleDivEVMVsSubcarr";
		public const string XRefPositionEVMVsSubcarr = "XRefPositionEVMVsSubcarr";
		public const string XAutoScalingEVMVsSubcarr = "XAutoScalingEVMVsSubcarr";

		public const string XRefValueMERVsSubcarr = "XRefValueMERVsSubcarr";
		public const string XScaleDivMERVsSubcarr = "XScaleDivMERVsSubcarr";
		public const string XRefPositionMERVsSubcarr = "XRefPositionMERVsSubcarr";
		public const string XAutoScalingMERVsSubcarr = "XAutoScalingMERVsSubcarr";

		public const string XRefValueAmpVsSubcarr = "XRefValueAmpVsSubcarr";
		public const string XScaleDivAmpVsSubcarr = "XScaleDivAmpVsSubcarr";
		public const string XRefPositionAmpVsSubcarr = "XRefPositionAmpVsSubcarr";
		public const string XAutoScalingAmpVsSubcarr = "XAutoScalingAmpVsSubcarr";

		public const string XRefValuePhaseVsSubcarr = "XRefValuePhaseVsSubcarr";
		public const string XScaleDivPhaseVsSubcarr = "XScaleDivPhaseVsSubcarr";
		public const string XRefPositionPhaseVsSubcarr = "XRefPositionPhaseVsSubcarr";
		public const string XAutoScalingPhaseVsSubcarr = "XAutoScalingPhaseVsSubcarr";

		public const string XRefValueGDVsSubcarr = "XRefValueGDVsSubcarr";
		public const string XScaleDivGDVsSubcarr = "XScaleDivGDVsSubcarr";
		public const string XRefPositionGDVsSubcarr = "XRefPositionGDVsSubcarr";
		public const string XAutoScalingGDVsSubcarr = "XAutoScalingGDVsSubcarr";

		public const string XRefValueAmpVsTime = "XRefValueAmpVsTime";
		public const string XScaleDivAmpVsTime = "XScaleDivAmpVsTime";
		public const string XRefPositionAmpVsTime = "XRefPositionAmpVsTime";
		public const string XAutoScalingAmpVsTime = "XAutoScalingAmpVsTime";

		public const string XRefValueAmpVsDistance = "XRefValueAmpVsDistance";
		public const string XScaleDivAmpVsDistance = "XScaleDivAmpVsDistance";

		public const string XRefValueSpectrum = "XRefValueSpectrum";
		public const string XScaleDivSpectrum = "XScaleDivSpectrum";
		public const string XRefPositionSpectrum = "XRefPositionSpectrum";
		public const string XAutoScalingSpectrum = "XAutoScalingSpectrum";

		public const string XRefValueMERVsTime = "XRefValueMERVsTime";
		public const string XScaleDivMERVsTime = "XScaleDivMERVsTime";
		public const string XRefPositionMERVsTime = "XRefPositionMERVsTime";
		public const string XAutoScalingMERVsTime = "XAutoScalingMERVsTime";
		
		
		/// <summary>
		/// Span and the two PowerVsTime bounds do not follow the RefValue and ScaleDiv pattern; the
		/// bounds come as a Minimum and Maximum pair.
		/// </summary>
		public const string Span = "Span";

		public const string XMinimumPowerVsTime = "XMinimumPowerVsTime";
		public const string XMaximumPowerVsTime = "XMaximumPowerVsTime";


		public const string YScaleType = "YScaleType";


		/// <summary>
		/// Seven once-flags follow, named for EVM, MER, amplitude, phase and group delay by
		/// carrier, amplitude by time, and spectrum.
		/// </summary>
		public const string EVMAutoScaleOnceFlag = "EVMAutoScaleOnceFlag";
		public const string MERAutoScaleOnceFlag = "MERAutoScaleOnceFlag";
		public const string AmpCarrAutoScaleOnceFlag = "AmpCarrAutoScaleOnceFlag";
		public const string PhaseCarrAutoScaleOnceFlag = "PhaseCarrAutoScaleOnceFlag";
		public const string GDCarrAutoScaleOnceFlag = "GDCarrAutoScaleOnceFlag";
		public const string AmpTimeAutoScaleOnceFlag = "AmpTimeAutoScaleOnceFlag";
		public const string SpectrumAutoScaleOnceFlag = "SpectrumAutoScaleOnceFlag";


		/// <summary>
		/// The Y groups carry Lin or Log in their names: EVM, phase and group delay are Lin, while
		/// MER, amplitude and spectrum are Log. Each group has the same four parts: RefValue,
		/// ScaleDiv, RefPosition and AutoScaling.
		/// </summary>
		public const string YRefValueLinEVMVsSubcarr = "YRefValueLinEVMVsSubcarr";
		public const string YScaleDivLinEVMVsSubcarr = "YScaleDivLinEVMVsSubcarr";
		public const string YRefPositionLinEVMVsSubcarr = "YRefPositionLinEVMVsSubcarr";
		public const string YAutoScalingLinEVMVsSubcarr = "YAutoScalingLinEVMVsSubcarr";

		public const string YRefValueLogMERVsSubcarr = "YRefValueLogMERVsSubcarr";
		public const string YScaleDivLogMERVsSubcarr = "YScaleDivLogMERVsSubcarr";
		public const string YRefPositionLogMERVsSubcarr = "YRefPositionLogMERVsSubcarr";
		public const string YAutoScalingLogMERVsSubcarr = "YAutoScalingLogMERVsSubcarr";

		/// <summary>
		/// AMP is upper case in these Y names and values, unlike Amp in the X names, so an ordinal
		/// string comparison treats the two spellings as different text.
		/// </summary>
		public const string YRefValueLogAMPVsSubcarr = "YRefValueLogAMPVsSubcarr";
		public const string YScaleDivLogAMPVsSubcarr = "YScaleDivLogAMPVsSubcarr";
		public const string YRefPositionLogAMPVsSubcarr = "YRefPositionLogAMPVsSubcarr";
		public const string YAutoScalingLogAMPVsSubcarr = "YAutoScalingLogAMPVsSubcarr";

		public const string YRefValueLinPhaseVsSubcarr = "YRefValueLinPhaseVsSubcarr";
		public const string YScaleDivLinPhaseVsSubcarr = "YScaleDivLinPhaseVsSubcarr";
		public const string YRefPositionLinPhaseVsSubcarr = "YRefPositionLinPhaseVsSubcarr";
		public const string YAutoScalingLinPhaseVsSubcarr = "YAutoScalingLinPhaseVsSubcarr";

		public const string YRefValueLinGDVsSubcarr = "YRefValueLinGDVsSubcarr";
		public const string YScaleDivLinGDVsSubcarr = "YScaleDivLinGDVsSubcarr";
		public const string YRefPositionLinGDVsSubcarr = "YRefPositionLinGDVsSubcarr";
		public const string YAutoScalingLinGDVsSubcarr = "YAutoScalingLinGDVsSubcarr";

		public const string YRefValueLogAMPVsTime = "YRefValueLogAMPVsTime";
		public const string YScaleDivLogAMPVsTime = "YScaleDivLogAMPVsTime";
		public const string YRefPositionLogAMPVsTime = "YRefPositionLogAMPVsTime";
		public const string YAutoScalingLogAMPVsTime = "YAutoScalingLogAMPVsTime";

		public const string YRefValueLogSpectrum = "YRefValueLogSpectrum";
		public const string YScaleDivLogSpectrum = "YScaleDivLogSpectrum";
		public const string YRefPositionLogSpectrum = "YRefPositionLogSpectrum";
		public const string YAutoScalingLogSpectrum = "YAutoScalingLogSpectrum";

		/// <summary>
		/// The per-division scales for the magnitude and IQ views have no RefValue or RefPosition
		/// partners.
		/// </summary>
		public const string YScalePerDivisionMag = "YScalePerDivisionMag";	
		public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";	
		public const string MarkerXSubCarrier = "MarkerXSubCarrier";

		/// <summary>
		/// Its value equals its member name, as most values in this class do.
		/// </summary>
		public const string AdcDitherState = "AdcDitherState";

	}
}
