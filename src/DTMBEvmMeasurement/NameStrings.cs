/*
 * Collects, as public constants, the string keys that name the DTMB EVM measurement's setup
 * values, results, graph scale settings, flags and marker positions. MeasSetupStateFactory takes
 * SetupInfoBw from here for its bandwidth parameter and spells most of its other setup keys as
 * equal literal strings, so changing a value here breaks that match. Because these are const, each
 * value is compiled into every caller, so callers in other assemblies keep the old value until
 * they are rebuilt. Many values repeat their constant's name, but several do not, so search by
 * value as well as by name.
 */
namespace BriroDor.Measurements.DTMBEvmMeasurement
{
	/// <summary>
	/// No two constants share a value, so each key names exactly one entry.
	/// </summary>
	public class NameStrings
	{

		public const string IsResultsUpdated = "IsResultsUpdated";

		public const string NeedSaveRawData = "NeedSaveRawData";

		public const string MERDiffLimit = "MERDiffLimit";

		/// <summary>
		/// SetupInfoBw is the only constant here that MeasSetupStateFactory uses by name; it
		/// becomes the Key of the bandwidth parameter.
		/// </summary>
		public const string SetupInfoBw = "SetupInfoBw";

		public const string ChannelPower = "ChannelPower";
		/// <summary>
		/// A key ending in NAvg pairs with the key of the same stem, for example ChannelPower with
		/// ChannelPowerNAvg. Both are plain strings, so the pairing rests only on their spelling.
		/// </summary>
		public const string ChannelPowerNAvg = "ChannelPowerNAvg";

		/// <summary>
		/// These twelve keys form a grid of the prefixes UI, SI and Header by RmsEvm, MER, MagErr
		/// and PhaseErr. The NAvg block below pairs with nine of them, and the three MER keys have
		/// no NAvg partner.
		/// </summary>
		public const string UIRmsEvm = "UIRmsEvm";
		public const string UIMER = "UIMER";
		public const string UIMagErr = "UIMagErr";
		public const string UIPhaseErr = "UIPhaseErr";
		public const string SIRmsEvm = "SIRmsEvm";
		public const string SIMER = "SIMER";
		public const string SIMagErr = "SIMagErr";
		public const string SIPhaseErr = "SIPhaseErr";
		public const string HeaderRmsEvm = "HeaderRmsEvm";
		public const string HeaderMER = "HeaderMER";
		public const string HeaderMagErr = "HeaderMagErr";
		public const string HeaderPhaseErr = "HeaderPhaseErr";

		public const string UIRmsEvmNAvg = "UIRmsEvmNAvg";
		public const string UIMagErrNAvg = "UIMagErrNAvg";
		public const string UIPhaseErrNAvg = "UIPhaseErrNAvg";
		public const string SIRmsEvmNAvg = "SIRmsEvmNAvg";
		public const string SIMagErrNAvg = "SIMagErrNAvg";
		public const string SIPhaseErrNAvg = "SIPhaseErrNAvg";
		public const string HeaderRmsEvmNAvg = "HeaderRmsEvmNAvg";
		public const string HeaderMagErrNAvg = "HeaderMagErrNAvg";
		public const string HeaderPhaseErrNAvg = "HeaderPhaseErrNAvg";

		public const string RmsFreqErr = "RmsFreqErr";
		public const string RmsFreqErrNAvg = "RmsFreqErrNAvg";

		public const string ResIqRawData = "ResIqRawData";
		public const string ResIqMeas = "ResIqMeas";
		public const string ResIqMeasI = "ResIqMeasI";
		public const string ResIqMeasQ = "ResIqMeasQ";
		/// <summary>
		/// Here the value drops the Res prefix: ResEVMvsCarrier is "EVMvsCarrier" and
		/// ResMERvsCarrier is "MERvsCarrier". Further down, ResSpectrum is just "Spectrum", while
		/// ResSpectrumRBW keeps its prefix.
		/// </summary>
		public const string ResEVMvsCarrier = "EVMvsCarrier";
		public const string ResMERvsCarrier = "MERvsCarrier";
		public const string ResIqMeasCenterCarrier = "ResIqMeasCenterCarrier";
		public const string ResIqMeasCenterCarrierRef = "ResIqMeasCenterCarrierRef";
		public const string ResSpectrum = "Spectrum";
		public const string ResSpectrumRBW = "ResSpectrumRBW";
		public const string MeasReadFetch = "MeasReadFetch";

		/// <summary>
		/// Unlike the other keys, this value contains slashes and spaces: "MEAS/READ/FETC Invalid
		/// Results".
		/// </summary>
		public const string MeasReadFetchInvalidResults = "MEAS/READ/FETC Invalid Results";


		/// <summary>
		/// These four keys also drop Res in their values; for example, ResGDvsCarrier is
		/// "GDvsCarrier".
		/// </summary>
		public const string ResAmpvsCarrier = "AmpvsCarrier";
		public const string ResPhasevsCarrier = "PhasevsCarrier";
		public const string ResGDvsCarrier = "GDvsCarrier";
		public const string ResAmpvsTime = "AmpvsTime";
        public const string ConstelRef = "ConstelRef";


		/// <summary>
		/// In each dtmb group the value drops Res, so ResdtmbMER is "dtmbMER". Each of the four
		/// groups has a base key, an NAvg key, a pk key and a pkPos key.
		/// </summary>
		public const string ResdtmbMER = "dtmbMER";
		public const string ResdtmbMERNAvg = "dtmbMERNAvg";
		public const string ResdtmbMERpk = "dtmbMERpk";
		public const string ResdtmbMERpkPos = "dtmbMERpkPos";
		public const string MERTest = "MERTest";


		public const string ResdtmbMagErms = "dtmbMagErms";
		public const string ResdtmbMagErmsNAvg = "dtmbMagErmsNAvg";
		public const string ResdtmbMagEpk = "dtmbMagEpk";
		public const string ResdtmbMagEpkPos = "dtmbMagEpkPos";

		public const string ResdtmbPErms = "dtmbPErms";
		public const string ResdtmbPErmsNAvg = "dtmbPErmsNAvg";
		public const string ResdtmbPEpk = "dtmbPEpk";
		public const string ResdtmbPEpkPos = "dtmbPEpkPos";

		public const string ResdtmbEVM = "dtmbEVM";
		public const string ResdtmbEVMNAvg = "dtmbEVMNAvg";
		public const string ResdtmbEVMpk = "dtmbEVMpk";
		public const string ResdtmbEVMpkPos = "dtmbEVMpkPos";

		/// <summary>
		/// These values are shorter than their names: ResClkError is "clkError", with a lower-case
		/// c, and ResAI and ResQE are just "AI" and "QE".
		/// </summary>
		public const string ResClkError = "clkError";
		public const string ResClkErrorNAvg = "clkErrorNAvg";

		public const string ResAI = "AI";
		public const string ResAINAvg = "AINAvg";
		public const string ResQE = "QE";
		public const string ResQENAvg = "QENAvg";

        /// <summary>
        /// Unlike the carrier-result keys above, these four keep the Res prefix in their values.
        /// </summary>
        public const string ResAmpvsFreqMaxSubCF = "ResAmpvsFreqMaxSubCF";
        public const string ResAmpvsFreqMaxPos = "ResAmpvsFreqMaxPos";
        public const string ResAmpvsFreqMinSubCF = "ResAmpvsFreqMinSubCF";
        public const string ResAmpvsFreqMinPos = "ResAmpvsFreqMinPos";
		public const string MaxFlatnessTest = "MaxFlatnessTest";
		public const string MinFlatnessTest = "MinFlatnessTest";


		// MERLimit
		public const string MERLimit = "MERLimit";
		/// <summary>
		/// MERLimit, just above, and MERLimitState equal the literal keys of the MER limit
		/// parameters in MeasSetupStateFactory, so a change to either value must be made in both
		/// places.
		/// </summary>
		public const string MERLimitState = "MERLimitState";
		public const string LimitTest = "LimitTest";


		// For Autoscale once only
		public const string MERAutoScaleOnceFlag = "MERAutoScaleOnceFlag";
		/// <summary>
		/// There is one flag per graph, named after the same graph as the X and Y scale keys below,
		/// for example the Spectrum flag alongside XRefValueSpectrum.
		/// </summary>
		public const string SpectrumAutoScaleOnceFlag = "SpectrumAutoScaleOnceFlag";
		public const string AmpCarrAutoScaleOnceFlag = "AmpCarrAutoScaleOnceFlag";
		public const string PhaseCarrAutoScaleOnceFlag = "PhaseCarrAutoScaleOnceFlag";
		public const string GDCarrAutoScaleOnceFlag = "GDCarrAutoScaleOnceFlag";
		public const string AmpTimeAutoScaleOnceFlag = "AmpTimeAutoScaleOnceFlag";



		//For Graph update in TraceMgr
		//Scale display type
		public const string XScaleType = "XScaleType";

		//For XAxis
		public const string XRefValueMERVsFreq = "XRefValueMERVsFreq";	//reference x value
		public const string XScaleDivMERVsFreq = "XScaleDivMERVsFreq";	//x scale value per division

		/// <summary>
		/// From here on each graph has four X keys: RefValue, ScaleDiv, RefPosition and
		/// AutoScaling. The MERVsFreq graph above has only the first two.
		/// </summary>
		public const string XRefValueMERVsSubcarr = "XRefValueMERVsSubcarr";
		public const string XScaleDivMERVsSubcarr = "XScaleDivMERVsSubcarr";
        public const string XRefPositionMERVsSubcarr = "XRefPositionMERVsSubcarr";
        public const string XAutoScalingMERVsSubcarr = "XAutoScalingMERVsSubcarr";

        public const string XRefValueSpectrum = "XRefValueSpectrum";
		public const string XScaleDivSpectrum = "XScaleDivSpectrum";
        public const string XRefPositionSpectrum = "XRefPositionSpectrum";
		public const string XAutoScalingSpectrum = "XAutoScalingSpectrum";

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

        public const string XRefValueErrVsTime = "XRefValueErrVsTime";
		public const string XScaleDivErrVsTime = "XScaleDivErrVsTime";
        public const string XRefPositionErrVsTime = "XRefPositionErrVsTime";
        public const string XAutoScalingErrVsTime = "XAutoScalingErrVsTime";

		//For YAxis
		public const string YScaleType = "YScaleType";

		/// <summary>
		/// The Lin or Log inside each Y key is part of the string itself, for example
		/// "YRefValueLogMERVsSubcarr", so every caller must spell it the same way. Only this
		/// LinEVMVsSubcarr graph lacks RefPosition and AutoScaling keys.
		/// </summary>
		public const string YRefValueLinEVMVsSubcarr = "YRefValueLinEVMVsSubcarr"; //reference Y value
		public const string YScaleDivLinEVMVsSubcarr = "YScaleDivLinEVMVsSubcarr";

		public const string YRefValueLogMERVsSubcarr = "YRefValueLogMERVsSubcarr";
		public const string YScaleDivLogMERVsSubcarr = "YScaleDivLogMERVsSubcarr";
        public const string YRefPositionLogMERVsSubcarr = "YRefPositionLogMERVsSubcarr";
        public const string YAutoScalingLogMERVsSubcarr = "YAutoScalingLogMERVsSubcarr";

        public const string YRefValueLogSpectrum = "YRefValueLogSpectrum";
		public const string YScaleDivLogSpectrum = "YScaleDivLogSpectrum";
        public const string YRefPositionLogSpectrum = "YRefPositionLogSpectrum";
		public const string YAutoScalingLogSpectrum = "YAutoScalingLogSpectrum";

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


		public const string YScalePerDivisionMag = "YScalePerDivisionMag";
		public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";

		public const string DispViewType = "DispViewType";
		public const string DispViewTypeNum = "DispViewTypeNum";

		/// <summary>
		/// These two values contain spaces, "Evm Graticule On" and "Bar Graph On", and differ from
		/// their constant names.
		/// </summary>
		public const string GraticuleOn = "Evm Graticule On";
		public const string BarGraphOn = "Bar Graph On";

        /// <summary>
        /// The four window-focus keys differ only in the suffix after the underscore.
        /// </summary>
        public const string WindowFocus_IQ = "WindowFocus_IQ";
		public const string WindowFocus_FR = "WindowFocus_FR";
		public const string WindowFocus_IR = "WindowFocus_IR";
		public const string WindowFocus_SF = "WindowFocus_SF";

		public const string StartCarrNum = "StartCarrNum";
		public const string StopCarrNum = "StopCarrNum";

		/// <summary>
		/// The value is "VecAndConstln", not the constant's name.
		/// </summary>
		public const string VecConstln = "VecAndConstln";


		/// <summary>
		/// These ten constants equal the literal Key strings set in
		/// MeasSetupStateFactory.InitializeDataObjects, so a value changed here must be changed
		/// there as well. The factory's IF gain and phase-noise keys have no counterpart here.
		/// </summary>
		public const string EVMRef = "EVMRef";
		public const string NumDemodSymbols = "NumDemodSymbols";
		public const string SymbolRate = "SymbolRate";
		public const string SymbolRateState = "SymbolRateState";
		public const string MirrorSpecFlag = "MirrorSpecFlag";
		public const string EqualizationFlag = "EqualizationFlag";
		public const string PNPhaseChangeFlag = "PNPhaseChangeFlag";
		public const string Accuracy = "Accuracy";
		public const string OutofBandFilteringFlag = "OutofBandFilteringFlag";
		public const string SIRef = "SIRef";

        /// <summary>
        /// These are three marker x-position keys, one each for the subcarrier, time and frequency
        /// axes. AdcDitherState is a separate key unrelated to them.
        /// </summary>
        public const string MarkerXSubCarrier = "MarkerXSubCarrier";
        public const string MarkerXTime = "MarkerXTime";
        public const string MarkerXFreq = "MarkerXFreq";
        public const string AdcDitherState = "AdcDitherState";
	}
}
