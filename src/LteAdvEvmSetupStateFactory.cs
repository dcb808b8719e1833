/*
 * Builds the setup parameters for an LTE EVM demodulation measurement and binds most of them to
 * SCPI command headers. All the work happens in the constructor. It creates each parameter through
 * static helpers on LteCevmSetupStateFactory, adjusts display and numeric details on a few, and
 * then registers headers through the inherited SetScpiCommand, plus SetScpiCommandAlias once.
 * Every header starts with one prefix built from the scpiRoot argument, so a single instance
 * serves exactly one SCPI subtree. The parameters live only in private fields, and the only public
 * member besides the constructor is the inherited SCPI extender.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.VSA;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// An empty DesignerCategory attribute stops the Visual Studio designer from opening this class
    /// in design view; without it, a double-click on the file would try to load a designer surface.
    /// </summary>
    [DesignerCategory("")]
    public class LteAdvEvmSetupStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Double parameter for the time scale factor. It is the only parameter here with custom
        /// step, knob and accuracy settings.
        /// </summary>
        private IDoubleParameter _TimeScaleFactor;
        private IBooleanParameter _CpLengthModeAuto;
        private IBooleanParameter _ReportEvmInDb;
        private IBooleanParameter _ReportPowerInDb;
        /// <summary>
        /// Together with _UersWeightsDisplayMode, this controls how UE-specific reference signal
        /// weights are shown: as real and imaginary parts or not, and per user by default.
        /// </summary>
        private IBooleanParameter _UersWeightsInRealImag;
        private IEnumParameter _UersWeightsDisplayMode;
        private static FixedAccuracy m_FixedAccuracy3 = AccuracyFactory.Fixed(3);

        /// <summary>
        /// User selector for uplink. It shares its display name "User" with the two downlink index
        /// parameters below, so the three look the same in the UI.
        /// </summary>
        private IIntParameter _ULUserIndex;

        private IIntParameter _DLAutoDecodedUserIndex;
        private IIntParameter _DLUserIndex;
        private IIntParameter _DLAutoUserCount;
        /// <summary>
        /// Settings for the three predefined auto-detected downlink users, U1 to U3, one set per
        /// modulation. U1 (QPSK) has only a name and two codeword modulation types. U2 and U3 also
        /// carry precoding, layer, codeword, CDD and codebook settings.
        /// </summary>
        private IStringParameter _QPSKName;
        private IStringParameter _QAM16Name;
        private IStringParameter _QAM64Name;
        private IEnumParameter _QPSKModType;
        private IEnumParameter _QAM16ModType;
        private IEnumParameter _QAM64ModType;
        private IEnumParameter _QPSKCW1ModType;
        private IEnumParameter _QAM16CW1ModType;
        private IEnumParameter _QAM64CW1ModType;
        private IEnumParameter _QAM16Precoding;
        private IEnumParameter _QAM64Precoding;
        private IIntParameter _QAM16NumLayers;
        private IIntParameter _QAM64NumLayers;
        private IIntParameter _QAM16NumCodeWords;
        private IIntParameter _QAM64NumCodeWords;
        private IEnumParameter _QAM16CyclicDelayDiversity;
        private IEnumParameter _QAM64CyclicDelayDiversity;
        private IIntParameter _QAM16CodeBookIndex;
        private IIntParameter _QAM64CodeBookIndex;

        /// <summary>
        /// The fourth predefined auto-detected downlink user, U4, named after QAM256. It holds the
        /// same full set of settings as U2 and U3.
        /// </summary>
        private IStringParameter _QAM256Name;
        private IEnumParameter _QAM256ModType;
        private IEnumParameter _QAM256CW1ModType;
        private IEnumParameter _QAM256Precoding;
        private IIntParameter _QAM256NumLayers;
        private IIntParameter _QAM256NumCodeWords;
        private IEnumParameter _QAM256CyclicDelayDiversity;
        private IIntParameter _QAM256CodeBookIndex;
        
        /// <summary>
        /// Bit-mask style integer plus one enum per transmission mode TM1 to TM9. The enums get no
        /// SCPI header in the constructor, while the integer does.
        /// </summary>
        private IIntParameter _TransmissionModeInclude;
        private IEnumParameter _ULBWForDciDecoding;
        private IEnumParameter _DciFormat1Format1ADetect;
        private IEnumParameter _ShowMapping;
        private IEnumParameter _TM1Include;
        private IEnumParameter _TM2Include;
        private IEnumParameter _TM3Include;
        private IEnumParameter _TM4Include;
        private IEnumParameter _TM5Include;
        private IEnumParameter _TM6Include;
        private IEnumParameter _TM7Include;
        private IEnumParameter _TM8Include;
        private IEnumParameter _TM9Include;
        /// <summary>
        /// Decode selections and decoder inputs for downlink channels (PBCH, PCFICH, PDCCH, PDSCH)
        /// and uplink channels (PUSCH, PUCCH). Each is bound to a header under ":DLINk:DECode" or
        /// ":ULINk:DECode".
        /// </summary>
        private IEnumParameter _DLPBCHDecodeType;
        private IEnumParameter _DLPCFICHDecodeType;
        private IEnumParameter _DLPDCCHDecodeType;
        private IEnumParameter _DLPDSCHDecodeType;
        private IIntParameter _DLDecRaRntiRangeMinVal;
        private IIntParameter _DLDecRaRntiRangeMaxVal;
        private IIntParameter _DLDecTpcRntiRangeMinVal;
        private IIntParameter _DLDecTpcRntiRangeMaxVal;
        private IEnumParameter _DLDCIFormatDetectInclude;
        private IIntParameter _DLDciFmt2PuschPmiReport1Layer;
        private IIntParameter _DLDciFmt2PuschPmiReport2Layer;
        private IIntParameter _DLDciFmt2PuschPmiReport3Layer;
        private IIntParameter _DLDciFmt2PuschPmiReport4Layer;
        private IEnumParameter _ULPUSCHDecodeType;
        private IEnumParameter _ULPUCCHDecodeType;
        private IIntParameter _ULPuschHarqAckInfoSize;
        private IBooleanParameter _ULPuschHarqAckInfoSizeAuto;
        private IIntParameter _ULPuschHarqAckOffsetIndex;
        private IIntParameter _ULPuschRiInfoSize;
        private IBooleanParameter _ULPuschRiInfoSizeAuto;
        private IIntParameter _ULPuschRiOffsetIndex;
        private IIntParameter _ULPuschCqiPmiInfoSize;
        private IBooleanParameter _ULPuschCqiPmiInfoSizeAuto;
        private IIntParameter _ULPuschCqiPmiOffsetIndex;
        private IIntParameter _ULPucchHarqAckInfoSize;
        private IBooleanParameter _ULPucchHarqAckInfoSizeAuto;
        private IIntParameter _ULPucchCqiPmiInfoSize;
        private IBooleanParameter _ULPucchCqiPmiInfoSizeAuto;
        private IEnumParameter _TddAckNackFeedbackMode;

        /// <summary>
        /// Read-only access to the inherited _scpiExtender field. This class never assigns it; it
        /// only calls the base SetScpiCommand methods.
        /// </summary>
        public ScpiExtender ScpiExtender
        {
            get { return _scpiExtender; }
        }

        /// <summary>
        /// Creates every parameter in a fixed order, then binds headers. The meas argument is
        /// optional and is not read here. The base constructor receives the fixed name
        /// "LteAdvEvmSetupStateFactory" whatever scpiRoot is given.
        /// </summary>
        public LteAdvEvmSetupStateFactory(string scpiRoot, IMeasurement meas = null)
            : base("LteAdvEvmSetupStateFactory")
        {
            // In SCPI, a bracketed node is optional, so every header below accepts the command
            // with or without ":SENSe". With scpiRoot "EVM", the time scale header is
            // "[:SENSe]:EVM:TIME:SCALe:FACTor". It matches both ":SENSE:EVM:TIME:SCAL:FACT" and
            // ":EVM:TIME:SCAL:FACT", because uppercase letters mark the short form.
            string labelPart = "[:SENSe]:" + scpiRoot;

            // The three numbers 0.0625, 16 and 1.0 are passed as given. Note that 0.0625 is 1/16,
            // so the two bounds are reciprocals around 1.0. The helper returns a DoubleParameter,
            // which is cast to the interface stored in the field.
            _TimeScaleFactor = (IDoubleParameter)LteCevmSetupStateFactory.CreateDoubleParam<DoubleParameter>("DemodLTETimeScaleFactor", LteResources.TimeScaleFactor, 0.0625, 16, 1.0);
            _TimeScaleFactor.DisplayName = LteResources.TimeScaleFactor;
            // "{0:F4}" always shows four decimals: 1.0 displays as "1.0000" and 0.0625 as
            // "0.0625". Fixed(4) accuracy below keeps the same four places.
            _TimeScaleFactor.FormatString = "{0:F4}";
            // Step keys move the value by 0.001, while each knob tick moves it by 0.0001, ten
            // times finer. At 12 ticks per revolution, one full turn covers 0.0012.
            _TimeScaleFactor.StepProvider = new AdditiveStepProvider(1.0 / 1000);
            _TimeScaleFactor.RpgProvider = new AdditiveStepProvider(1.0 / 10000);
            _TimeScaleFactor.RpgTicksPerRevolution = 12;
            // The cast to Accuracy is needed because AccuracyFactory.Fixed returns a
            // FixedAccuracy, as the static field above shows.
            _TimeScaleFactor.Accuracy = (Accuracy)AccuracyFactory.Fixed(4);
            SetScpiCommand(_TimeScaleFactor, labelPart + ":TIME:SCALe:FACTor");
            // One boolean serves both link directions. The DLINk header is primary, and the ULINk
            // header is registered as an alias that reaches the same parameter object.
            _CpLengthModeAuto = LteCevmSetupStateFactory.CreateBooleanParam("CpLengthModeAutoLocal", "CpLengthModeAutoLocal", true);
            SetScpiCommand(_CpLengthModeAuto, labelPart + ":DLINk:SYNC:CPLength:AUTO");
            SetScpiCommandAlias(_CpLengthModeAuto, labelPart + ":ULINk:SYNC:CPLength:AUTO");
            // The report flags default differently: EVM is not reported in dB (false), while power
            // is reported relative (true).
            _ReportEvmInDb = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEReportEvmInDb", "CpLengthModeAutoLocal", false);
            SetScpiCommand(_ReportEvmInDb, labelPart + ":REPort:DB");
            _ReportPowerInDb = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEUseRelPowerLvls", "CpLengthModeAutoLocal", true);
            SetScpiCommand(_ReportPowerInDb, labelPart + ":REPort:POWer:RELative");
            _UersWeightsInRealImag = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEUERSWeightsInRealImag", "DemodLTEUERSWeightsInRealImag", false);
            SetScpiCommand(_UersWeightsInRealImag, labelPart + ":DLINk:UERS:WEIGhts:RIFormat");
            // Default display is PerUser. The header ":DLINk:UERS:WEIGhts:DISPlay" selects it
            // remotely, next to the RIFormat flag above.
            _UersWeightsDisplayMode = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEUERSWeightsDispMode", "DemodLTEUERSWeightsDispMode", LteUersWeightsDisplayModeType.PerUser);
            SetScpiCommand(_UersWeightsDisplayMode, labelPart + ":DLINk:UERS:WEIGhts:DISPlay");

            // Six-argument integer helper, here with 1, 50, 1, 1. The user index parameters get a
            // display name but no SCPI header in this constructor.
            _ULUserIndex = LteCevmSetupStateFactory.CreateIntParam("UplinkUserIndex", "UplinkUserIndex", 1, 50, 1, 1);
            _ULUserIndex.DisplayName = "User";
            _DLAutoUserCount = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_Count", "DemodLTE_Auto_DL_Count", 3, 3, 3, 1);
            _DLUserIndex = LteCevmSetupStateFactory.CreateIntParam("DownlinkUserIndex", "UplinkUserIndex", 1, 50, 1, 1);
            _DLUserIndex.DisplayName = "User";
            _DLAutoDecodedUserIndex = LteCevmSetupStateFactory.CreateIntParam("DownlinkDecodedUserIndex", "DownlinkDecodedUserIndex", 1, 50, 1, 1);
            _DLAutoDecodedUserIndex.DisplayName = "User";
            // Only this parameter has an explicit save/recall type, RunToRecall.Default. The other
            // parameters keep whatever the helpers assign.
            _DLAutoDecodedUserIndex.SaveRecallType = BriroDor.Types.RunToRecall.Default;

            // The names of U1 to U4 default to their modulation labels, "QPSK", "QAM16", "QAM64"
            // and "QAM256". Each user's CW1 modulation type defaults to the same modulation as its
            // main one.
            _QPSKName = LteCevmSetupStateFactory.CreateStringParam("DemodLTE_Auto_DL_U1_Name", "DemodLTE_Auto_DL_U1_Name", "QPSK");
            _QAM16Name = LteCevmSetupStateFactory.CreateStringParam("DemodLTE_Auto_DL_U2_Name", "DemodLTE_Auto_DL_U2_Name", "QAM16");
            _QAM64Name = LteCevmSetupStateFactory.CreateStringParam("DemodLTE_Auto_DL_U3_Name", "DemodLTE_Auto_DL_U3_Name", "QAM64");
            _QPSKModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U1_ModType", "DemodLTE_Auto_DL_U1_ModType", LteModFmt.QPSK);
            _QAM16ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U2_ModType", "DemodLTE_Auto_DL_U2_ModType", LteModFmt.QAM16);
            _QAM64ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U3_ModType", "DemodLTE_Auto_DL_U3_ModType", LteModFmt.QAM64);
            _QPSKCW1ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U1_CW1_ModType", "DemodLTE_Auto_DL_U1_CW1_ModType", LteModFmt.QPSK);
            _QAM16CW1ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U2_CW1_ModType", "DemodLTE_Auto_DL_U2_CW1_ModType", LteModFmt.QAM16);
            _QAM64CW1ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U3_CW1_ModType", "DemodLTE_Auto_DL_U3_CW1_ModType", LteModFmt.QAM64);
            // Precoding starts Off for U2 and U3. The layer, codeword, CDD and codebook settings
            // that follow exist only for U2, U3 and U4.
            _QAM16Precoding = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U2_Precoding", "DemodLTE_Auto_DL_U2_Precoding", LteUserPrecodingType.Off);
            _QAM64Precoding = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U3_Precoding", "DemodLTE_Auto_DL_U3_Precoding", LteUserPrecodingType.Off);
            _QAM16NumLayers = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U2_NumLayers", "DemodLTE_Auto_DL_U2_NumLayers", 1, 4, 1, 1);
            _QAM64NumLayers = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U3_NumLayers", "DemodLTE_Auto_DL_U3_NumLayers", 1, 4, 1, 1);
            _QAM16NumCodeWords = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U2_NumCodewords", "DemodLTE_Auto_DL_U2_NumCodewords", 1, 2, 1, 1);
            _QAM64NumCodeWords = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U3_NumCodewords", "DemodLTE_Auto_DL_U3_NumCodewords", 1, 2, 1, 1);
            _QAM16CyclicDelayDiversity = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U2_CDD", "DemodLTE_Auto_DL_U2_CDD", LteCyclicDelayDiversity.WithoutCDD);
            _QAM64CyclicDelayDiversity = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U3_CDD", "DemodLTE_Auto_DL_U3_CDD", LteCyclicDelayDiversity.WithoutCDD);
            // Codebook indices use 0 to 15. The same range appears later for the four DCI format 2
            // PUSCH PMI report parameters.
            _QAM16CodeBookIndex = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U2_CodebookIdx", "DemodLTE_Auto_DL_U2_CodebookIdx", 0, 15, 0, 1);
            _QAM64CodeBookIndex = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U3_CodebookIdx", "DemodLTE_Auto_DL_U3_CodebookIdx", 0, 15, 0, 1);
            // U4 is set up the same way as U2 and U3, created as a block after them. Its CW0 and
            // CW1 types both default to QAM256.
            _QAM256Name = LteCevmSetupStateFactory.CreateStringParam("DemodLTE_Auto_DL_U4_Name", "DemodLTE_Auto_DL_U4_Name", "QAM256");
            _QAM256ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U4_ModType", "DemodLTE_Auto_DL_U4_ModType", LteModFmt.QAM256);
            _QAM256CW1ModType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U4_CW1_ModType", "DemodLTE_Auto_DL_U4_CW1_ModType", LteModFmt.QAM256);
            _QAM256Precoding = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U4_Precoding", "DemodLTE_Auto_DL_U4_Precoding", LteUserPrecodingType.Off);
            _QAM256NumLayers = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U4_NumLayers", "DemodLTE_Auto_DL_U4_NumLayers", 1, 4, 1, 1);
            _QAM256NumCodeWords = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U4_NumCodewords", "DemodLTE_Auto_DL_U4_NumCodewords", 1, 2, 1, 1);
            _QAM256CyclicDelayDiversity = LteCevmSetupStateFactory.CreateEnumParam("DemodLTE_Auto_DL_U4_CDD", "DemodLTE_Auto_DL_U4_CDD", LteCyclicDelayDiversity.WithoutCDD);
            _QAM256CodeBookIndex = LteCevmSetupStateFactory.CreateIntParam("DemodLTE_Auto_DL_U4_CodebookIdx", "DemodLTE_Auto_DL_U3_CodebookIdx", 0, 15, 0, 1);
            
            // Mapping display starts at Frame0. Its header ends in an optional "[:SELect]" node,
            // so ":PROFile:SMAPping" alone also works.
            _ShowMapping = LteCevmSetupStateFactory.CreateEnumParam("ShowMapping", "ShowMapping", LteFrameIndexNum.Frame0);
            SetScpiCommand(_ShowMapping, labelPart + ":PROFile:SMAPping[:SELect]");
            // All six channel decode selections, four downlink and two uplink, start at their None
            // value. Their headers are bound together further down.
            _DLPBCHDecodeType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPBCHBitVectorSelect", "DemodLTEPBCHBitVectorSelect", LtePBCHDecodeType.None);
            _DLPCFICHDecodeType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPCFICHBitVectorSelect", "DemodLTEPCFICHBitVectorSelect", LtePCFICHDecodeType.None);
            _DLPDCCHDecodeType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPDCCHBitVectorSelect", "DemodLTEPDCCHBitVectorSelect", LtePDCCHDecodeType.None);
            _DLPDSCHDecodeType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPDSCHBitVectorSelect", "DemodLTEPDSCHBitVectorSelect", LtePDSCHDecodeType.None);
            // The RA and TPC RNTI ranges are each two independent integers, a minimum and a
            // maximum, with identical bounds. No code here keeps the minimum at or below the
            // maximum, so remote settings can cross them.
            _DLDecRaRntiRangeMinVal = LteCevmSetupStateFactory.CreateIntParam("DemodLTERaRntiRangeMinVal", "DemodLTERaRntiRangeMinVal", 0, 60, 0, 1);
            _DLDecRaRntiRangeMaxVal = LteCevmSetupStateFactory.CreateIntParam("DemodLTERaRntiRangeMaxVal", "DemodLTERaRntiRangeMaxVal", 0, 60, 0, 1);
            _DLDecTpcRntiRangeMinVal = LteCevmSetupStateFactory.CreateIntParam("DemodLTETpcRntiRangeMinVal", "DemodLTETpcRntiRangeMinVal", 0, 65523, 0, 1);
            _DLDecTpcRntiRangeMaxVal = LteCevmSetupStateFactory.CreateIntParam("DemodLTETpcRntiRangeMaxVal", "DemodLTETpcRntiRangeMaxVal", 0, 65523, 0, 1);
            // DCI format detection starts at Fmt1And1B. It is a separate setting from the
            // Format1/Format1A choice made further down.
            _DLDCIFormatDetectInclude = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEDciDetectInclude", "DemodLTEDciDetectInclude", LteDciDetectInclude.Fmt1And1B);
            _DLDciFmt2PuschPmiReport1Layer = LteCevmSetupStateFactory.CreateIntParam("DemodLTEDciFmt2PuschPmiReport1Layer", "DemodLTEDciFmt2PuschPmiReport1Layer", 0, 15, 0, 1);
            _DLDciFmt2PuschPmiReport2Layer = LteCevmSetupStateFactory.CreateIntParam("DemodLTEDciFmt2PuschPmiReport2Layer", "DemodLTEDciFmt2PuschPmiReport2Layer", 0, 15, 0, 1);
            _DLDciFmt2PuschPmiReport3Layer = LteCevmSetupStateFactory.CreateIntParam("DemodLTEDciFmt2PuschPmiReport3Layer", "DemodLTEDciFmt2PuschPmiReport3Layer", 0, 15, 0, 1);
            _DLDciFmt2PuschPmiReport4Layer = LteCevmSetupStateFactory.CreateIntParam("DemodLTEDciFmt2PuschPmiReport4Layer", "DemodLTEDciFmt2PuschPmiReport4Layer", 0, 15, 0, 1);
            // TDD ACK/NACK feedback starts in Multiplexing mode and is bound to
            // ":ULINk:DECode:ANFMode".
            _TddAckNackFeedbackMode = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPUXCHTddAckNackFbackMode", "DemodLTEPUXCHTddAckNackFbackMode", LteTddAckNackFeedbackModeType.Multiplexing);
            _ULPUSCHDecodeType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPUSCHBitVectorSelect", "DemodLTEPUSCHBitVectorSelect", LtePUSCHDecodeType.None);
            _ULPUCCHDecodeType = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEPUCCHBitVectorSelect", "DemodLTEPUCCHBitVectorSelect", LtePUCCHDecodeType.None);
            // Each PUSCH/PUCCH information size has an Auto boolean that defaults to true. Its
            // header is the size header plus ":AUTO", as in ":PUSCh:HARQ:ISIZe" and
            // ":PUSCh:HARQ:ISIZe:AUTO".
            _ULPuschHarqAckInfoSize = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPuschHarqAckInfoSize", "DemodLTEPuschHarqAckInfoSize", 0, 11, 0, 1);
            _ULPuschHarqAckInfoSizeAuto = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEPuschHarqAckInfoSizeAuto", "DemodLTEPuschHarqAckInfoSizeAuto", true);
            _ULPuschHarqAckOffsetIndex = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPuschHarqAckOffsetIndex", "DemodLTEPuschHarqAckOffsetIndex", 0, 14, 0, 1);
            _ULPuschRiInfoSize = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPuschRiInfoSize", "DemodLTEPuschRiInfoSize", 0, 2, 0, 1);
            _ULPuschRiInfoSizeAuto = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEPuschRiInfoSizeAuto", "DemodLTEPuschRiInfoSizeAuto", true);
            _ULPuschRiOffsetIndex = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPuschRiOffsetIndex", "DemodLTEPuschRiOffsetIndex", 0, 12, 0, 1);
            _ULPuschCqiPmiInfoSize = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPuschCqiPmiInfoSize", "DemodLTEPuschCqiPmiInfoSize", 0, 128, 0, 1);
            _ULPuschCqiPmiInfoSizeAuto = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEPuschCqiPmiInfoSizeAuto", "DemodLTEPuschCqiPmiInfoSizeAuto", true);
            // In this group, the CQI/PMI offset index is the only integer whose numbers start at
            // 2. Every other offset and size here starts at 0.
            _ULPuschCqiPmiOffsetIndex = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPuschCqiPmiOffsetIndex", "DemodLTEPuschCqiPmiOffsetIndex", 2, 15, 2, 1);
            _ULPucchHarqAckInfoSize = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPucchHarqAckInfoSize", "DemodLTEPucchHarqAckInfoSize", 0, 2, 0, 1);
            _ULPucchHarqAckInfoSizeAuto = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEPucchHarqAckInfoSizeAuto", "DemodLTEPucchHarqAckInfoSizeAuto", true);
            _ULPucchCqiPmiInfoSize = LteCevmSetupStateFactory.CreateIntParam("DemodLTEPucchCqiPmiInfoSize", "DemodLTEPucchCqiPmiInfoSize", 0, 11, 0, 1);
            _ULPucchCqiPmiInfoSizeAuto = LteCevmSetupStateFactory.CreateBooleanParam("DemodLTEPucchCqiPmiInfoSizeAuto", "DemodLTEPucchCqiPmiInfoSizeAuto", true);
            // 511 is nine bits all set, one per TM1 to TM9. The value 235 is binary 011101011.
            // Reading bit 0 as TM1, its set bits are TM1, TM2, TM4, TM6, TM7 and TM8, exactly the
            // modes whose TMnInclude enums below default to Include. The enums and this integer
            // are separate parameters.
            _TransmissionModeInclude = LteCevmSetupStateFactory.CreateIntParam("DemodLTETransmissionModeInclude", "TransmissionMode Include", 0, 511, 235, 1);
            _DciFormat1Format1ADetect = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEDciFormat1Format1ADetect", "Dci Format1 Format1A Detect", LteDciFmt1Fmt1ADetect.Fmt1); 
            // The bandwidth default is an integer cast to LteBWType, not a named member.
            _ULBWForDciDecoding = LteCevmSetupStateFactory.CreateEnumParam("DemodLTEULBWForDciDecoding", "UL BW For Dci Decoding", (LteBWType)3);
            // TM3, TM5 and TM9 default to Exclude, and the other six to Include. This matches the
            // bits of the 235 value above.
            _TM1Include = LteCevmSetupStateFactory.CreateEnumParam("TM1Include", "TM1Include", LteInclude.Include); 
            _TM2Include = LteCevmSetupStateFactory.CreateEnumParam("TM2Include", "TM2Include", LteInclude.Include); 
            _TM3Include = LteCevmSetupStateFactory.CreateEnumParam("TM3Include", "TM3Include", LteInclude.Exclude); 
            _TM4Include = LteCevmSetupStateFactory.CreateEnumParam("TM4Include", "TM4Include", LteInclude.Include); 
            _TM5Include = LteCevmSetupStateFactory.CreateEnumParam("TM5Include", "TM5Include", LteInclude.Exclude); 
            _TM6Include = LteCevmSetupStateFactory.CreateEnumParam("TM6Include", "TM6Include", LteInclude.Include); 
            _TM7Include = LteCevmSetupStateFactory.CreateEnumParam("TM7Include", "TM7Include", LteInclude.Include); 
            _TM8Include = LteCevmSetupStateFactory.CreateEnumParam("TM8Include", "TM8Include", LteInclude.Include); 
            _TM9Include = LteCevmSetupStateFactory.CreateEnumParam("TM9Include", "TM9Include", LteInclude.Exclude); 
            // Every call passes a field assigned above, so this block must stay after the
            // creations. Moving a binding before its parameter is created would pass null.
            SetScpiCommand(_DLPBCHDecodeType, labelPart + ":DLINk:DECode:PBCH");
            SetScpiCommand(_DLPCFICHDecodeType, labelPart + ":DLINk:DECode:PCFich");
            SetScpiCommand(_DLPDCCHDecodeType, labelPart + ":DLINk:DECode:PDCCh");
            SetScpiCommand(_DLPDSCHDecodeType, labelPart + ":DLINk:DECode:PDSCh");
            SetScpiCommand(_ULPUSCHDecodeType, labelPart + ":ULINk:DECode:PUSCh");
            SetScpiCommand(_ULPUCCHDecodeType, labelPart + ":ULINk:DECode:PUCCh");
            SetScpiCommand(_DLDecRaRntiRangeMinVal, labelPart + ":DLINk:DECode:RNTI:MINimum:RA");
            SetScpiCommand(_DLDecRaRntiRangeMaxVal, labelPart + ":DLINk:DECode:RNTI:MAXimum:RA");
            SetScpiCommand(_DLDecTpcRntiRangeMinVal, labelPart + ":DLINk:DECode:RNTI:MINimum:TPC");
            SetScpiCommand(_DLDecTpcRntiRangeMaxVal, labelPart + ":DLINk:DECode:RNTI:MAXimum:TPC");
            SetScpiCommand(_DLDCIFormatDetectInclude, labelPart + ":DLINk:DECode:DFINclude");
            SetScpiCommand(_DLDciFmt2PuschPmiReport1Layer, labelPart + ":DLINk:DECode:DFTWo:PRONe");
            SetScpiCommand(_DLDciFmt2PuschPmiReport2Layer, labelPart + ":DLINk:DECode:DFTWo:PRTWo");
            SetScpiCommand(_DLDciFmt2PuschPmiReport3Layer, labelPart + ":DLINk:DECode:DFTWo:PRTHree");
            SetScpiCommand(_DLDciFmt2PuschPmiReport4Layer, labelPart + ":DLINk:DECode:DFTWo:PRFour");
            // For PUSCH, HARQ-ACK, RI and CQI each get three headers: ISIZe, ISIZe:AUTO and
            // OFFSet. PUCCH gets only ISIZe and its AUTO form for HARQ and CQI, with no offset.
            SetScpiCommand(_ULPuschHarqAckInfoSize, labelPart + ":ULINk:DECode:PUSCh:HARQ:ISIZe");
            SetScpiCommand(_ULPuschHarqAckInfoSizeAuto, labelPart + ":ULINk:DECode:PUSCh:HARQ:ISIZe:AUTO");
            SetScpiCommand(_ULPuschHarqAckOffsetIndex, labelPart + ":ULINk:DECode:PUSCh:HARQ:OFFSet");
            SetScpiCommand(_ULPuschRiInfoSize, labelPart + ":ULINk:DECode:PUSCh:RI:ISIZe");
            SetScpiCommand(_ULPuschRiInfoSizeAuto, labelPart + ":ULINk:DECode:PUSCh:RI:ISIZe:AUTO");
            SetScpiCommand(_ULPuschRiOffsetIndex, labelPart + ":ULINk:DECode:PUSCh:RI:OFFSet");
            SetScpiCommand(_ULPuschCqiPmiInfoSize, labelPart + ":ULINk:DECode:PUSCh:CQI:ISIZe");
            SetScpiCommand(_ULPuschCqiPmiInfoSizeAuto, labelPart + ":ULINk:DECode:PUSCh:CQI:ISIZe:AUTO");
            SetScpiCommand(_ULPuschCqiPmiOffsetIndex, labelPart + ":ULINk:DECode:PUSCh:CQI:OFFSet");
            SetScpiCommand(_ULPucchHarqAckInfoSize, labelPart + ":ULINk:DECode:PUCCh:HARQ:ISIZe");
            SetScpiCommand(_ULPucchHarqAckInfoSizeAuto, labelPart + ":ULINk:DECode:PUCCh:HARQ:ISIZe:AUTO");
            SetScpiCommand(_ULPucchCqiPmiInfoSize, labelPart + ":ULINk:DECode:PUCCh:CQI:ISIZe");
            SetScpiCommand(_ULPucchCqiPmiInfoSizeAuto, labelPart + ":ULINk:DECode:PUCCh:CQI:ISIZe:AUTO");
            SetScpiCommand(_TddAckNackFeedbackMode, labelPart + ":ULINk:DECode:ANFMode");
            // The last three bindings cover parameters created just before the TM enums: the
            // transmission mode mask, the Format1/Format1A detection choice and the uplink
            // bandwidth used for DCI decoding.
            SetScpiCommand(_TransmissionModeInclude, labelPart + ":DLINk:DECode:TMINclude");
            SetScpiCommand(_DciFormat1Format1ADetect, labelPart + ":DLINk:DECode:DF1A:INCLude");
            SetScpiCommand(_ULBWForDciDecoding, labelPart + ":DLINk:DECode:ULBW");
        }
        
    }
}
