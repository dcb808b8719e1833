/*
 * Holds the string keys that the EVM digital video measurement uses to name its results, settings,
 * state flags and display properties, all as public const fields of one class so that every writer
 * and reader of a value uses the same text. Nothing here runs: the class has no methods or
 * instance state, and callers use the fields as NameStrings.Name. C# copies const string values
 * into each compiled call site, so a changed value reaches other assemblies only after they are
 * rebuilt. Field names and values often differ, so go through the field rather than typing the
 * string.
 */
using System;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    // This file is used to hold results names, state names and EVM display property names.
    // While need change names, only change here.
    public class NameStrings
    {
		#region public names
        /// <summary>
        /// In this first block of settings keys, each value is spelled the same as its field, so
        /// searching for either text finds both.
        /// </summary>
        public const string IsResultsUpdated = "IsResultsUpdated";
        public const string SamplingFrequency = "SamplingFrequency";
        /// <summary>
        /// Other raw-data keys appear further down (MaxRawDataFileNum, DeleteAllRawDataFileFlag);
        /// they are plain strings, so only their names link them.
        /// </summary>
        public const string NeedSaveRawData = "NeedSaveRawData";
        public const string MERDiffLimit = "MERDiffLimit";
        /// <summary>
        /// SetupInfoBw and UserDefineBW below are separate keys, so a value stored under one cannot
        /// be read back through the other.
        /// </summary>
        public const string SetupInfoBw = "SetupInfoBw";

        // User defined BW for Setup Info UI, view channel bandwidth in UI
        public const string UserDefineBW = "UserDefineBW";

        // AutoScale Once flags
        public const string EVMAutoScaleOnceFlag = "EVMAutoScaleOnceFlag";
        /// <summary>
        /// There are seven of these flags, one each for EVM, MER, AmpCarr, PhaseCarr, GDCarr,
        /// AmpTime and Spectrum. A new graph that needs the same behaviour needs its own flag here.
        /// </summary>
        public const string MERAutoScaleOnceFlag = "MERAutoScaleOnceFlag";
        public const string AmpCarrAutoScaleOnceFlag = "AmpCarrAutoScaleOnceFlag";
        public const string PhaseCarrAutoScaleOnceFlag = "PhaseCarrAutoScaleOnceFlag";
        public const string GDCarrAutoScaleOnceFlag = "GDCarrAutoScaleOnceFlag";
        public const string AmpTimeAutoScaleOnceFlag = "AmpTimeAutoScaleOnceFlag";
        public const string SpectrumAutoScaleOnceFlag = "SpectrumAutoScaleOnceFlag";

        /// <summary>
        /// XScaleType and XScaleTypeForCirView are two keys, so the CirView setting is stored apart
        /// from the general one.
        /// </summary>
        public const string XScaleType = "XScaleType";
        public const string XScaleTypeForCirView = "XScaleTypeForCirView";

        /// <summary>
        /// X-axis settings for a view use up to four keys: RefValue, ScaleDiv, RefPosition and
        /// AutoScaling, each followed by the view name. Adding a view means adding each key from
        /// this set that it reads.
        /// </summary>
        public const string XRefValueEVMVsSubcarr = "XRefValueEVMVsSubcarr";
        public const string XScaleDivEVMVsSubcarr = "XScaleDivEVMVsSubcarr";
        public const string XRefPositionEVMVsSubcarr = "XRefPositionEVMVsSubcarr";
        public const string XAutoScalingEVMVsSubcarr = "XAutoScalingEVMVsSubcarr";

        /// <summary>
        /// MERVsFreq has only RefValue and ScaleDiv keys. The MERVsSubcarr set right after it has
        /// all four.
        /// </summary>
        public const string XRefValueMERVsFreq = "XRefValueMERVsFreq";
        public const string XScaleDivMERVsFreq = "XScaleDivMERVsFreq";
        public const string XRefValueMERVsSubcarr = "XRefValueMERVsSubcarr";
        public const string XScaleDivMERVsSubcarr = "XScaleDivMERVsSubcarr";
        public const string XRefPositionMERVsSubcarr = "XRefPositionMERVsSubcarr";
        public const string XAutoScalingMERVsSubcarr = "XAutoScalingMERVsSubcarr";

        /// <summary>
        /// AmpVsSubcarr, PhaseVsSubcarr and GDVsSubcarr below each have the complete four-key set.
        /// </summary>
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

        /// <summary>
        /// This group also holds RefValue and ScaleDiv keys for ErrVsDistance, while RefPosition
        /// and AutoScaling exist only for ErrVsTime.
        /// </summary>
        public const string XRefValueErrVsTime = "XRefValueErrVsTime";
        public const string XScaleDivErrVsTime = "XScaleDivErrVsTime";
        public const string XRefValueErrVsDistance = "XRefValueErrVsDistance";
        public const string XScaleDivErrVsDistance = "XScaleDivErrVsDistance";
        public const string XRefPositionErrVsTime = "XRefPositionErrVsTime";
        public const string XAutoScalingErrVsTime = "XAutoScalingErrVsTime";

        /// <summary>
        /// Spectrum and MERVsTime each have the complete four-key X set.
        /// </summary>
        public const string XRefValueSpectrum = "XRefValueSpectrum";
        public const string XScaleDivSpectrum = "XScaleDivSpectrum";
        public const string XRefPositionSpectrum = "XRefPositionSpectrum";
        public const string XAutoScalingSpectrum = "XAutoScalingSpectrum";

        public const string XRefValueMERVsTime = "XRefValueMERVsTime";
        public const string XScaleDivMERVsTime = "XScaleDivMERVsTime";
        public const string XRefPositionMERVsTime = "XRefPositionMERVsTime";
        public const string XAutoScalingMERVsTime = "XAutoScalingMERVsTime";

        /// <summary>
        /// These three keys do not follow the X-axis pattern: Span stands alone, and PowerVsTime
        /// uses minimum and maximum keys instead of a reference value and scale.
        /// </summary>
        public const string Span = "Span";
        public const string XMinimumPowerVsTime = "XMinimumPowerVsTime";
        public const string XMaximumPowerVsTime = "XMaximumPowerVsTime";


        /// <summary>
        /// Y-axis keys follow the X pattern but put Lin or Log before the view name. EVM, Phase and
        /// GD keys use Lin, and MER, AMP and Spectrum keys use Log. Each Y key therefore ties one
        /// scale type into its name, separate from the YScaleType key.
        /// </summary>
        public const string YScaleType = "YScaleType";
        public const string YRefValueLinEVMVsSubcarr = "YRefValueLinEVMVsSubcarr";
        public const string YRefValueLogMERVsSubcarr = "YRefValueLogMERVsSubcarr";
        public const string YRefValueLogAMPVsSubcarr = "YRefValueLogAMPVsSubcarr";
        public const string YRefValueLinPhaseVsSubcarr = "YRefValueLinPhaseVsSubcarr";
        public const string YRefValueLinGDVsSubcarr = "YRefValueLinGDVsSubcarr";

        /// <summary>
        /// Time views have RefValue keys for AMP, Phase and GD, matching the subcarrier keys above,
        /// with the same Lin and Log choices.
        /// </summary>
        public const string YRefValueLogAMPVsTime = "YRefValueLogAMPVsTime";
        public const string YRefValueLinPhaseVsTime = "YRefValueLinPhaseVsTime";
        public const string YRefValueLinGDVsTime = "YRefValueLinGDVsTime";


        public const string YRefValueLogSpectrum = "YRefValueLogSpectrum";
        public const string YRefValueLogMERVsTime = "YRefValueLogMERVsTime";

        /// <summary>
        /// The ScaleDiv keys repeat the RefValue list view for view, so each view that has a
        /// reference value also has a division key.
        /// </summary>
        public const string YScaleDivLinEVMVsSubcarr = "YScaleDivLinEVMVsSubcarr";
        public const string YScaleDivLogMERVsSubcarr = "YScaleDivLogMERVsSubcarr";
        public const string YScaleDivLogAMPVsSubcarr = "YScaleDivLogAMPVsSubcarr";
        public const string YScaleDivLinPhaseVsSubcarr = "YScaleDivLinPhaseVsSubcarr";
        public const string YScaleDivLinGDVsSubcarr = "YScaleDivLinGDVsSubcarr";

        public const string YScaleDivLogAMPVsTime = "YScaleDivLogAMPVsTime";
        public const string YScaleDivLinPhaseVsTime = "YScaleDivLinPhaseVsTime";
        public const string YScaleDivLinGDVsTime = "YScaleDivLinGDVsTime";

        public const string YScaleDivLogSpectrum = "YScaleDivLogSpectrum";
        public const string YScaleDivLogMERVsTime = "YScaleDivLogMERVsTime";

        /// <summary>
        /// The RefPosition keys cover the same ten views as the RefValue and ScaleDiv keys above.
        /// </summary>
        public const string YRefPositionLinEVMVsSubcarr = "YRefPositionLinEVMVsSubcarr";
        public const string YRefPositionLogMERVsSubcarr = "YRefPositionLogMERVsSubcarr";
        public const string YRefPositionLogAMPVsSubcarr = "YRefPositionLogAMPVsSubcarr";
        public const string YRefPositionLinPhaseVsSubcarr = "YRefPositionLinPhaseVsSubcarr";
        public const string YRefPositionLinGDVsSubcarr = "YRefPositionLinGDVsSubcarr";

        public const string YRefPositionLogAMPVsTime = "YRefPositionLogAMPVsTime";
        public const string YRefPositionLinPhaseVsTime = "YRefPositionLinPhaseVsTime";
        public const string YRefPositionLinGDVsTime = "YRefPositionLinGDVsTime";


        public const string YRefPositionLogSpectrum = "YRefPositionLogSpectrum";
        public const string YRefPositionLogMERVsTime = "YRefPositionLogMERVsTime";

        /// <summary>
        /// The AutoScaling keys complete the four Y keys for each of those ten views.
        /// </summary>
        public const string YAutoScalingLinEVMVsSubcarr = "YAutoScalingLinEVMVsSubcarr";
        public const string YAutoScalingLogMERVsSubcarr = "YAutoScalingLogMERVsSubcarr";
        public const string YAutoScalingLogAMPVsSubcarr = "YAutoScalingLogAMPVsSubcarr";
        public const string YAutoScalingLinPhaseVsSubcarr = "YAutoScalingLinPhaseVsSubcarr";
        public const string YAutoScalingLinGDVsSubcarr = "YAutoScalingLinGDVsSubcarr";

        public const string YAutoScalingLogAMPVsTime = "YAutoScalingLogAMPVsTime";
        public const string YAutoScalingLinPhaseVsTime = "YAutoScalingLinPhaseVsTime";
        public const string YAutoScalingLinGDVsTime = "YAutoScalingLinGDVsTime";

        public const string YAutoScalingLogSpectrum = "YAutoScalingLogSpectrum";
        public const string YAutoScalingLogMERVsTime = "YAutoScalingLogMERVsTime";
        /// <summary>
        /// YScalePerDivisionMag and YScalePerDivisionIQ carry no view name and are stored as two
        /// separate keys.
        /// </summary>
        public const string YScalePerDivisionMag = "YScalePerDivisionMag";

        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";

        /// <summary>
        /// From here on, many result keys come in pairs where the second value adds NAvg, for
        /// example ChannelPower and ChannelPowerNAvg. A new paired result needs both keys.
        /// </summary>
        public const string ChannelPower = "ChannelPower";
        public const string ChannelPowerNAvg = "ChannelPowerNAvg";

        /// <summary>
        /// The field keeps a Res prefix but the value drops it, so ResdvbMER holds dvbMER. Code
        /// that stores and code that reads this result must both use this field for the strings to
        /// match.
        /// </summary>
        public const string ResdvbMER = "dvbMER";
        public const string ResdvbMERNAvg = "dvbMERNAvg";

        public const string ResdvbEVM = "dvbEVM";
        public const string ResdvbEVMNAvg = "dvbEVMNAvg";

        public const string ResdvbSNR = "dvbSNR";
        public const string ResdvbSNRNAvg = "dvbSNRNAvg";

        public const string ResdvbPJ = "dvbPJ";
        public const string ResdvbPJNAvg = "dvbPJNAvg";

        public const string ResdvbFrequencyError = "dvbFrequencyError";
        public const string ResdvbFrequencyErrorNAvg = "dvbFrequencyErrorNAvg";

        public const string ResdvbClockError = "dvbClockError";
        public const string ResdvbClockErrorNAvg = "dvbClockErrorNAvg";

        public const string ResdvbQE = "dvbQE";
        public const string ResdvbQENAvg = "dvbQENAvg";

        public const string ResdvbAI = "dvbAI";
        public const string ResdvbAINAvg = "dvbAINAvg";

        public const string ResdvbAIdB = "dvbAIdB";
        public const string ResdvbAIdBNAvg = "dvbAIdBNAvg";

        public const string ResdvbCS = "dvbCS";
        public const string ResdvbCSNAvg = "dvbCSNAvg";

        /// <summary>
        /// MERpk and EVMpk, like MagEpk and PEpk below, have no NAvg partner. Each has a matching
        /// pkPos key further down.
        /// </summary>
        public const string ResdvbMERpk = "dvbMERpk";
        public const string ResdvbEVMpk = "dvbEVMpk";

        public const string ResdvbMagErms = "dvbMagErms";
        public const string ResdvbMagErmsNAvg = "dvbMagErmsNAvg";

        public const string ResdvbMagEpk = "dvbMagEpk";

        public const string ResdvbPErms = "dvbPErms";
        public const string ResdvbPErmsNAvg = "dvbPErmsNAvg";

        public const string ResdvbPEpk = "dvbPEpk";

        public const string ResdvbMERpkPos = "dvbMERpkPos";
        public const string ResdvbEVMpkPos = "dvbEVMpkPos";

        public const string ResdvbMagEpkPos = "dvbMagEpkPos";

        public const string ResdvbPEpkPos = "dvbPEpkPos";

        /// <summary>
        /// TPSPowerRatio and DataPowerRatio both follow the NAvg pairing.
        /// </summary>
        public const string ResdvbTPSPowerRatio = "dvbTPSPowerRatio";
        public const string ResdvbTPSPowerRatioNAvg = "dvbTPSPowerRatioNAvg";

        public const string ResdvbDataPowerRatio = "dvbDataPowerRatio";
        public const string ResdvbDataPowerRatioNAvg = "dvbDataPowerRatioNAvg";


        /// <summary>
        /// For the Data, Pilot and TPS keys, both the Res prefix and the dvb stem are left out of
        /// the value, for example ResMERvsData holds MERvsData.
        /// </summary>
        public const string ResMERvsData = "MERvsData";
        public const string ResMERvsDataNAvg = "MERvsDataNAvg";

        public const string ResMERvsPilot = "MERvsPilot";
        public const string ResMERvsPilotNAvg = "MERvsPilotNAvg";

        public const string ResMERvsTPS = "MERvsTPS";
        public const string ResMERvsTPSNAvg = "MERvsTPSNAvg";

        public const string ResEVMvsData = "EVMvsData";
        public const string ResEVMvsDataNAvg = "EVMvsDataNAvg";

        public const string ResEVMvsPilot = "EVMvsPilot";
        public const string ResEVMvsPilotNAvg = "EVMvsPilotNAvg";

        public const string ResEVMvsTPS = "EVMvsTPS";
        public const string ResEVMvsTPSNAvg = "EVMvsTPSNAvg";

        /// <summary>
        /// Count keys come in HP and LP sets at three stages: before Viterbi, before RS and after
        /// RS. Each set has ErrNum, TotalNum and BER keys, and only the before-Viterbi stage adds
        /// ConfidenceLevel keys.
        /// </summary>
        public const string ResdvbHPErrNumbeforeViterbi = "dvbHPErrNumbeforeViterbi";
        public const string ResdvbHPTotalNumbeforeViterbi = "dvbHPTotalNumbeforeViterbi";
        public const string ResdvbHPBERbeforeViterbi = "dvbHPBERbeforeViterbi";
        /// <summary>
        /// Unlike the dvb-prefixed values beside it, this value keeps the Res prefix, and so does
        /// its LP counterpart. A string built by adding dvb to a stem will not match it.
        /// </summary>
        public const string ResdvbHPConfidenceLevelBV = "ResdvbHPConfidenceLevelBV";
        public const string ResdvbLPErrNumbeforeViterbi = "dvbLPErrNumbeforeViterbi";
        public const string ResdvbLPTotalNumbeforeViterbi = "dvbLPTotalNumbeforeViterbi";
        public const string ResdvbLPBERbeforeViterbi = "dvbLPBERbeforeViterbi";
        public const string ResdvbLPConfidenceLevelBV = "ResdvbLPConfidenceLevelBV";

        public const string ResdvbHPErrNumbeforeRS = "dvbHPErrNumbeforeRS";
        public const string ResdvbHPTotalNumbeforeRS = "dvbHPTotalNumbeforeRS";
        public const string ResdvbHPBERbeforeRS = "dvbHPBERbeforeRS";
        public const string ResdvbLPErrNumbeforeRS = "dvbLPErrNumbeforeRS";
        public const string ResdvbLPTotalNumbeforeRS = "dvbLPTotalNumbeforeRS";
        public const string ResdvbLPBERbeforeRS = "dvbLPBERbeforeRS";

        public const string ResdvbHPErrNumafterRS = "dvbHPErrNumafterRS";
        public const string ResdvbHPTotalNumafterRS = "dvbHPTotalNumafterRS";
        public const string ResdvbHPBERafterRS = "dvbHPBERafterRS";
        public const string ResdvbLPErrNumafterRS = "dvbLPErrNumafterRS";
        public const string ResdvbLPTotalNumafterRS = "dvbLPTotalNumafterRS";
        public const string ResdvbLPBERafterRS = "dvbLPBERafterRS";

        /// <summary>
        /// Packet keys use ErrNum, Num and ErrRate per HP or LP stream. The two Num values keep the
        /// Res prefix while the others start with dvb.
        /// </summary>
        public const string ResdvbHPPacketErrNum = "dvbHPPacketErrNum";
        public const string ResdvbHPPacketNum = "ResdvbHPPacketNum";
        public const string ResdvbHPPacketErrRate = "dvbHPPacketErrRate";
        public const string ResdvbLPPacketErrNum = "dvbLPPacketErrNum";
        public const string ResdvbLPPacketNum = "ResdvbLPPacketNum";
        public const string ResdvbLPPacketErrRate = "dvbLPPacketErrRate";

        /// <summary>
        /// The IQ keys keep the Res prefix in their values, as do ResIqRef, ResIqMeasCenterCarrier
        /// and ResIqMeasI/Q below.
        /// </summary>
        public const string ResIqRawData = "ResIqRawData";
        public const string ResIqMeas = "ResIqMeas";
        public const string ResIqMeasData = "ResIqMeasData";
        public const string ResIqMeasPilot = "ResIqMeasPilot";
        public const string ResIqMeasTPS = "ResIqMeasTPS";

        /// <summary>
        /// Per-carrier trace keys drop Res from the value, for example ResEVMvsCarrier holds
        /// EVMvsCarrier.
        /// </summary>
        public const string ResEVMvsCarrier = "EVMvsCarrier";
        public const string ResMERvsCarrier = "MERvsCarrier";
        public const string ResAmpvsCarrier = "AmpvsCarrier";
        public const string ResPhasevsCarrier = "PhasevsCarrier";
        public const string ResGDvsCarrier = "GDvsCarrier";

        public const string ResAmpvsTime = "AmpvsTime";
        public const string ResPhasevsTime = "PhasevsTime";
        public const string ResGDvsTime = "GDvsTime";
        public const string ResMERvsTime = "MERvsTime";
        /// <summary>
        /// ResMERXTime keeps its Res prefix, while the four time traces above it drop theirs.
        /// </summary>
        public const string ResMERXTime = "ResMERXTime";

        public const string ResSpectrum = "Spectrum";
        /// <summary>
        /// The value of ResSpectrum is plain Spectrum, but ResSpectrumRBW keeps Res in its value.
        /// </summary>
        public const string ResSpectrumRBW = "ResSpectrumRBW";

		public const string ResTPS = "ResTPS";
        public const string ResCellIDRawData = "ResCellIDRawData";

        public const string ResIqRef = "ResIqRef";
        public const string ResIqRefI = "ResIqRefI";
        public const string ResIqRefQ = "ResIqRefQ";

        public const string ResIqMeasCenterCarrier = "ResIqMeasCenterCarrier";
        public const string ResIqMeasCenterCarrierRef = "ResIqMeasCenterCarrierRef";

        public const string ResIqMeasI = "ResIqMeasI";
        public const string ResIqMeasQ = "ResIqMeasQ";

        public const string ResMERvsCarrierOneSym = "MERvsCarrierOneSym";

        // Fetch and read	
        public const string MeasReadFetch = "MeasReadFetch";
        /// <summary>
        /// This value is text with spaces and slashes, not an identifier-style key, so it must be
        /// matched exactly as written, including case.
        /// </summary>
        public const string MeasReadFetchInvalidResults = "MEAS/READ/FETC Invalid Results";

        /// <summary>
        /// The three peak-to-peak keys drop the Res prefix from their values.
        /// </summary>
        public const string ResPkToPkAmptdVsFreq = "PkToPkAmptdVsFreq";
        public const string ResPkToPkPhaseVsFreq = "PkToPkPhaseVsFreq";
        public const string ResPkToPkGroupDelayVsFreq = "PkToPkGroupDelayVsFreq";

        public const string ResBebopStatePosV = "ResBebopStatePosV";

        // EVM display property names
        public const string DispViewType = "DispViewType";
        public const string DispViewTypeNum = "DispViewTypeNum";
        /// <summary>
        /// This value is spaced text, "Evm Graticule On", so it cannot be derived from the field
        /// name.
        /// </summary>
        public const string GraticuleOn = "Evm Graticule On";

        //Bar graph on flag for EVM_Digital_TV_Measurement
        public const string BarGraphOn = "Bar Graph On";

        // Window focus flags
        public const string WindowFocus_IQ = "WindowFocus_IQ";
        public const string WindowFocus_FR = "WindowFocus_FR";
        public const string WindowFocus_IR = "WindowFocus_IR";
        /// <summary>
        /// These view settings have values equal to their field names, except VecConstln.
        /// </summary>
        public const string SymbolInterval = "SymbolInterval";
        public const string SymbolOffset = "SymbolOffset";
        public const string LimitTest = "LimitTest";
        /// <summary>
        /// The field is VecConstln but its value is VecAndConstln, so a lookup by the field name's
        /// text will not find it.
        /// </summary>
        public const string VecConstln = "VecAndConstln";
        public const string StartCarrNum = "StartCarrNum";
        public const string StopCarrNum = "StopCarrNum";
        public const string Aperture = "Aperture";

        // DVB-T result analysis property names
        public const string TPSOriginalBits = "TPSOriginalBits";
        /// <summary>
        /// Each TPS key here has a _lable partner below, except TPSOriginalBits and TPSCellID.
        /// </summary>
        public const string TPSLengthIndicator = "TPSLengthIndicator";
        public const string TPSFrameNum = "TPSFrameNum";
        public const string TPSConstellation = "TPSConstellation";
        public const string TPSInterleaver = "TPSInterleaver";
        public const string TPSHierInfo = "TPSHierInfo";
        public const string TPSCodeRateH = "TPSCodeRateH";
        public const string TPSCodeRateL = "TPSCodeRateL";
        public const string TPSGuardInterval = "TPSGuardInterval";
        public const string TPSTransMode = "TPSTransMode";
        public const string TPSCellIdentifier = "TPSCellIdentifier";
        public const string TPSCellID = "TPSCellID";
        public const string TPSTimeSlicing = "TPSTimeSlicing";
        public const string TPSMPE = "TPSMPE";
        // TPS Decoding table lable
        public const string TPSLengthIndicator_lable = "TPSLengthIndicator_lable";
        /// <summary>
        /// The label values spell _lable exactly as in the field names, so a key typed with any
        /// other spelling matches nothing.
        /// </summary>
        public const string TPSFrameNum_lable = "TPSFrameNum_lable";
        public const string TPSConstellation_lable = "TPSConstellation_lable";
        public const string TPSInterleaver_lable = "TPSInterleaver_lable";
        public const string TPSHierInfo_lable = "TPSHierInfo_lable";
        public const string TPSCodeRateH_lable = "TPSCodeRateH_lable";
        public const string TPSCodeRateL_lable = "TPSCodeRateL_lable";
        public const string TPSGuardInterval_lable = "TPSGuardInterval_lable";
        public const string TPSTransMode_lable = "TPSTransMode_lable";
        public const string TPSCellIdentifier_lable = "TPSCellIdentifier_lable";
        public const string TPSTimeSlicing_lable = "TPSTimeSlicing_lable";
        public const string TPSMPE_lable = "TPSMPE_lable";

        /// <summary>
        /// Total time is stored under four keys with D, H, M and S suffixes rather than as one
        /// value.
        /// </summary>
        public const string MERTotalTime_D = "MERTotalTime_D";
        public const string MERTotalTime_H = "MERTotalTime_H";
        public const string MERTotalTime_M = "MERTotalTime_M";
        public const string MERTotalTime_S = "MERTotalTime_S";
        public const string MERFailedPoints = "MERFailedPoints";
        public const string MERTotalPoints = "MERTotalPoints";
        /// <summary>
        /// There is one Divi key per BER stage: before Viterbi, before RS and after RS.
        /// </summary>
        public const string DiviPreVitBer = "DiviPreVitBer";
        public const string DiviPreRsBer = "DiviPreRsBer";
        public const string DiviPostRsBer = "DiviPostRsBer";

        /// <summary>
        /// AutoTuneFlag is a single key whose value is its field name.
        /// </summary>
        public const string AutoTuneFlag = "AutoTuneFlag";

        // Meas config parameters
        public const string GuardInterval = "Guard Interval";
        /// <summary>
        /// Some config values here contain spaces (Guard Interval, FFT Size, Mod Format) while the
        /// rest are single words. GuardInterval is also a separate key from TPSGuardInterval above.
        /// </summary>
        public const string FFTSize = "FFT Size";
        public const string Transmission = "Transmission";
        public const string ModFormat = "Mod Format";
        public const string Alpha = "Alpha";
        public const string DecodingStateAutoStart = "DecodingStateAutoStart";
        public const string TPSAutoDetectorState = "TPSAutoDetectorState";
        public const string InnerInterlvType = "InnerInterlvType";
        /// <summary>
        /// HPCodeRate and LPCodeRate are config keys, distinct from the TPSCodeRateH and
        /// TPSCodeRateL decoding keys.
        /// </summary>
        public const string HPCodeRate = "HPCodeRate";
        public const string LPCodeRate = "LPCodeRate";
        public const string BERCountType = "BERCountType";
        public const string BERBitCount = "BERBitCount";
        public const string PayloadType = "PayloadType";
        public const string EVMRef = "EVMRef";
        public const string IQMismatchEstType = "IQMismatchEstType";
        public const string DVBMirrorSpecFlag = "DVBMirrorSpecFlag";
        public const string BlindEqualizationFlag = "BlindEqualizationFlag";
        /// <summary>
        /// SampleRate and SampleRateState are two keys, so the rate value and its state are stored
        /// apart.
        /// </summary>
        public const string SampleRate = "SampleRate";
        public const string SampleRateState = "SampleRateState";
        public const string NumDemodSymbols = "NumDemodSymbols";
        public const string OutofBandFilteringFlag = "OutofBandFilteringFlag";
        public const string FFTStartPos = "FFTStartPos";

        //limit test config
        public const string MERMonitorAutoStart = "MERMonitorAutoStart";
        /// <summary>
        /// The limit-test keys all start with MER, and their values match their field names.
        /// </summary>
        public const string MERvsTimeState = "MERvsTimeState";
        public const string MERMonitorTime = "MERMonitorTime";
        public const string MERvsTimePointNumSetup = "MERvsTimePointNumSetup";
        public const string MERvsTimeLimit = "MERvsTimeLimit";
        public const string MERLimitLineState = "MERLimitLineState";
        public const string MEROverflowFlag = "MEROverflowFlag";

        /// <summary>
        /// MaxRawDataFileNum and DeleteAllRawDataFileFlag sit next to the limit-test group, apart
        /// from NeedSaveRawData at the top.
        /// </summary>
        public const string MaxRawDataFileNum = "MaxRawDataFileNum";
        public const string DeleteAllRawDataFileFlag = "DeleteAllRawDataFileFlag";

        // Other display property name
        public const string MERvsTimeInterval = "MERvsTimeInterval";
        /// <summary>
        /// MERTotalNum is a separate key from MERTotalPoints and MERFailedPoints above.
        /// </summary>
        public const string MERTotalNum = "MERTotalNum";

        // Marker X readout display property names
        public const string AnalysisSymIndex = "AnalysisSymIndex";
        /// <summary>
        /// Each marker readout key names one X quantity. AnalysisSymIndex, just above, is stored
        /// under its own key beside them.
        /// </summary>
        public const string MarkerXSubCarrier = "MarkerXSubCarrier";
        public const string MarkerXFFTSubCarrier = "MarkerXFFTSubCarrier";
        public const string MarkerXTime = "MarkerXTime";
        public const string MarkerXFreq = "MarkerXFreq";
        public const string MarkerXDateTime = "MarkerXDateTime";
        public const string MarkerXDataCount = "MarkerXDataCount";


        // Normalize display property names
        public const string NormalizeRefLevel = "NormalizeRefLevel";
        public const string NormalizeRefPosition = "NormalizeRefPosition";
        public const string NormalizeState = "NormalizeState";
        public const string RefTraceDisplay = "RefTraceDisplay";
        /// <summary>
        /// The field says Array but the value is CurrentCFRTraceStore, and RefTraceStoreArray below
        /// holds RefCFRTraceStore. Match on the value when reading stored traces by string.
        /// </summary>
        public const string CurrentTraceStoreArray = "CurrentCFRTraceStore";
        public const string RefTraceStoreArray = "RefCFRTraceStore";
        public const string RefTraceExistFlag = "RefTraceExistFlag";
        public const string AdjustNormalizeAmptdYAxisFlag = "AdjustNormalizeAmptdYAxisFlag";
        /// <summary>
        /// NormalizeYRefValueReg is a separate key from the YRefValue keys in the axis groups, so
        /// the two are stored apart.
        /// </summary>
        public const string NormalizeYRefValueReg = "NormalizeYRefValueReg";

        // Adc Dither
        public const string AdcDitherState = "AdcDitherState";
        #endregion
    }
}
