using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using BriroDor.Measurements.CodeDomainWcdma;
using BriroDor.InstInterfaces; 
using BriroDor.Measurements;    
using BriroDor.Data;
using BriroDor.MAC;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.MacUtilities;
using BriroDor.Utility;


namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Class to house constant string that refers to BAF parameters.
    /// The strings are used to reference DataObjects in the measurements setup file.  
    /// If the strings are changed in the DataObject Constructor, 
    /// they also need to be changed in the constant here.
    /// There should be no logical business in this file.
    /// No setup class definition should be defined here.  
    /// This class defines constants only.
    /// </summary>
    public class NameStrings
    {
        /// <summary>dataobject "CdpIfBw" 
        ///   Data Has BAF </summary>
        public static readonly string IfBw  = "CdpIfBw";
        /// <summary>dataobject "SampleRate" 
        ///   Data Has BAF </summary>
        public static readonly string SampleRate  = "SampleRate";
        /// <summary>dataobject "CdpViewSwitch" 
        ///   Data Has BAF </summary>
        public static readonly string ViewSwitch  = "CdpViewSwitch";
        /// <summary>dataobject "CdpViewSwitchNum" 
        ///   Data Has BAF </summary>
        public static readonly string ViewSwitchNum  = "CdpViewSwitchNum";
        /// <summary>dataobject "Meas Type" 
        ///   Data Has BAF </summary>
        public static readonly string MeasType  = "Meas Type";
        /// <summary>dataobject "Symbol Rate" 
        ///   Data Has BAF </summary>
        public static readonly string SymbolRate  = "Symbol Rate";
        /// <summary>dataobject "Code Number" 
        ///   Data Has BAF </summary>
        public static readonly string CodeNumber  = "Code Number";
        /// <summary>dataobject "Mod Scheme" 
        ///   Data Has BAF </summary>
        public static readonly string ModScheme  = "Mod Scheme";
        /// <summary>dataobject "I/Q Branch" 
        ///   Data Has BAF </summary>
        public static readonly string IqBranch  = "I/Q Branch";
        /// <summary>dataobject "Meas Interval" 
        ///   Data Has BAF </summary>
        public static readonly string MeasInterval  = "Meas Interval";
        /// <summary>dataobject "Meas Offset" 
        ///   Data Has BAF </summary>
        public static readonly string MeasOffset  = "Meas Offset";
        /// <summary>dataobject "Sync Type for BTS" 
        ///   Data Has BAF </summary>
        public static readonly string SyncTypeBs  = "Sync Type for BTS";
        /// <summary>dataobject "Sync Type for MS" 
        ///   Data Has BAF </summary>
        public static readonly string SyncTypeMs  = "Sync Type for MS";
        /// <summary>dataobject "Synchronization Symbol Rate" 
        ///   Data Has BAF </summary>
        public static readonly string SyncSymbolRate  = "Synchronization Symbol Rate";
        /// <summary>dataobject "Synchronization Code Number" 
        ///   Data Has BAF </summary>
        public static readonly string SyncCodeNumber  = "Synchronization Code Number";
        /// <summary>dataobject "Slot Format" 
        ///   Data Has BAF </summary>
        public static readonly string SlotFormat  = "Slot Format";
        /// <summary>dataobject "Preamble Signature" 
        ///   Data Has BAF </summary>
        public static readonly string PrachPreambleSignature  = "Preamble Signature";
        /// <summary>dataobject "Preamble Signature Auto" 
        ///   Data Has BAF </summary>
        public static readonly string PrachPreambleSignatureAuto  = "Preamble Signature Auto";
        /// <summary>dataobject "Preamble Signature Result" 
        ///   Data Has BAF </summary>
        public static readonly string PrachPreambleSignatureResult  = "Preamble Signature Result";
        /// <summary>dataobject "Primary Scramble Code" 
        ///   Data Has BAF </summary>
        public static readonly string PrimaryScrambleCode  = "Primary Scramble Code";
        /// <summary>dataobject "Primary Scramble Code Auto" 
        ///   Data Has BAF </summary>
        public static readonly string PrimaryScrambleCodeAuto  = "Primary Scramble Code Auto";
        /// <summary>dataobject "Scramble Code Offset" 
        ///   Data Has BAF </summary>
        public static readonly string ScrambleCodeOffset  = "Scramble Code Offset";
        /// <summary>dataobject "Scramble Code Type" 
        ///   Data Has BAF </summary>
        public static readonly string ScrambleCodeType  = "Scramble Code Type";
        /// <summary>dataobject "Frame Capture Interval" 
        ///   Data Has BAF </summary>
        public static readonly string CaptureIntervalScpi  = "Frame Capture Interval";
        /// <summary>dataobject "Spectrum Inversion" 
        ///   Data Has BAF </summary>
        public static readonly string Spectrum  = "Spectrum Inversion";
        /// <summary>dataobject "Active Set Threshold" 
        ///   Data Has BAF </summary>
        public static readonly string ActiveSetThreshold  = "Active Set Threshold";
        /// <summary>dataobject "Active Set Threshold Auto" 
        ///   Data Has BAF </summary>
        public static readonly string ActiveSetThresholdAuto  = "Active Set Threshold Auto";
        /// <summary>dataobject "DTX/Burst Detect" 
        ///   Data Has BAF </summary>
        public static readonly string DtxBurstDetect  = "DTX/Burst Detect";
        /// <summary>dataobject "Tx Diversity I/Q Axis Rotation Enum" 
        ///   Data Has BAF </summary>
        public static readonly string TxDiversityIqAxisRotationFp  = "Tx Diversity I/Q Axis Rotation Enum";
        /// <summary>
        /// This key pairs with TxDiversityIqAxisRotationFp and names the remote-command form of the
        /// same setting.
        /// </summary>
        public static readonly string TxDiversityIqAxisRotationScpi = "Tx Diversity I/Q Axis Rotation";
        /// <summary>dataobject "Chip Rate" 
        ///   Data Has BAF </summary>
        public static readonly string ChipRate  = "Chip Rate";
        /// <summary>dataobject "PICH Code Number" 
        ///   Data Has BAF </summary>
        public static readonly string PichCodeNumber  = "PICH Code Number";
        /// <summary>dataobject "Frequency Compensation" 
        ///   Data Has BAF </summary>
        public static readonly string FrequencyCompensation  = "Frequency Compensation";
        /// <summary>dataobject "Phase Compensation" 
        ///   Data Has BAF </summary>
        public static readonly string PhaseCompensation  = "Phase Compensation";
        /// <summary>dataobject "Frequency Error Tolerance Range" 
        ///   Data Has BAF </summary>
        public static readonly string FrequencyErrorToleranceRange  = "Frequency Error Tolerance Range";
        /// <summary>dataobject "SCH Suppression" 
        ///   Data Has BAF </summary>
        public static readonly string SchSuppression  = "SCH Suppression";
        /// <summary>dataobject "Multi Channel Estimator" 
        ///   Data Has BAF </summary>
        public static readonly string MultiChannelEstimator  = "Multi Channel Estimator";
        /// <summary>dataobject "Timing Estimation" 
        ///   Data Has BAF </summary>
        public static readonly string TimingEstimation  = "Timing Estimation";
        /// <summary>dataobject "tDPCH" 
        ///   Data Has BAF </summary>
        public static readonly string TDpch  = "tDPCH";
        /// <summary>dataobject "tDPCH Auto" 
        ///   Data Has BAF </summary>
        public static readonly string TDpchAuto  = "tDPCH Auto";
        /// <summary>dataobject "tDPCH Result" 
        ///   Data Has BAF </summary>
        public static readonly string TDpchResult  = "tDPCH Result";
        /// <summary>dataobject "Packed Mode" 
        ///   Data Has BAF </summary>
        public static readonly string PackedMode  = "Packed Mode";
        /// <summary>dataobject "Demod Bit Format" 
        ///   Data Has BAF </summary>
        public static readonly string DemodBitsFormat  = "Demod Bit Format";        
        /// <summary>dataobject "Sync Start Slot" 
        ///   Data Has BAF </summary>
        public static readonly string SyncStartSlot  = "Sync Start Slot";
        /// <summary>dataobject "Sync Start Slot State" 
        ///   Data Has BAF </summary>
        public static readonly string SyncStartSlotEnable  = "Sync Start Slot State";
        /// <summary>dataobject "tHS-DPCCH" 
        ///   Data Has BAF </summary>
        public static readonly string THsDpcch  = "tHS-DPCCH";
        /// <summary>dataobject "MICH Code Number" 
        ///   Data Has BAF </summary>
        public static readonly string MichCodeNumber  = "MICH Code Number";
        /// <summary>dataobject "MICH Code Number State" 
        ///   Data Has BAF </summary>
        public static readonly string MichCodeNumberEnable  = "MICH Code Number State";
        /// <summary>dataobject "DPCH/E-DPCH Configuration" 
        ///   Data Has BAF </summary>
        public static readonly string ULDpchConfig  = "DPCH/E-DPCH Configuration";

        /// <summary>dataobject "MarkerXPosition" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerXPosition  = "MarkerXPosition";
        /// <summary>dataobject "MarkerAbsXPosition" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerAbsXPosition  = "MarkerAbsXPosition";
        /// <summary>dataobject "MarkerXIndex" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerXIndex  = "MarkerXIndex";
        /// <summary>dataobject "MarkerYPosition" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerYPosition  = "MarkerYPosition";
        /// <summary>dataobject "MarkerState" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerState  = "MarkerState";
        /// <summary>dataobject "MarkerType" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerType  = "MarkerType";
        /// <summary>dataobject "MarkerTrace" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerTrace  = "MarkerTrace";
        /// <summary>dataobject "MarkerRefTrace" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerRefTrace  = "MarkerRefTrace";
        /// <summary>dataobject "MarkerCoupling" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerCoupling  = "MarkerCoupling";
        /// <summary>dataobject "MarkerAOff" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerAOff  = "MarkerAOff";
        /// <summary>dataobject "MarkerInSymbol" 
        ///   Data Has BAF </summary>
        public static readonly string MarkerInSymbol  = "MarkerInSymbol";
        /// <summary>dataobject "IsAnyMarkerOn" 
        ///   Data Has BAF </summary>
        public static readonly string IsAnyMarkerOn  = "IsAnyMarkerOn";
        /// <summary>dataobject "IsMarkerFctnOn" 
        ///   Data Has BAF </summary>
        public static readonly string IsMarkerFctnOn  = "IsMarkerFctnOn";
        /// <summary>dataobject "FakeCenterFreq" 
        ///   Data Has BAF </summary>
        public static readonly string FakeCenterFreq  = "FakeCenterFreq";
        /// <summary>dataobject "FakeSpan" 
        ///   Data Has BAF </summary>
        public static readonly string FakeSpan  = "FakeSpan";
        /// <summary>dataobject "FakeMarkerTrace" 
        ///   Data Has BAF </summary>
        public static readonly string FakeMarkerTrace  = "FakeMarkerTrace";
        /// <summary>dataobject "ContinuousPeakSearch" 
        ///   Data Has BAF </summary>
        public static readonly string ContinuousPeakSearch  = "ContinuousPeakSearch";

        /// <summary>dataobject "TraceArray" 
        ///   Data Has BAF </summary>
        public static readonly string TraceArray  = "TraceArray";
        /// <summary>dataobject "Trace11" 
        ///   Data Has BAF </summary>
        public static readonly string Trace11  = "Trace11";
        /// <summary>dataobject "Trace12" 
        ///   Data Has BAF </summary>
        public static readonly string Trace12  = "Trace12";
        
        /// <summary>dataobject "TraceSymbolWidth" 
        ///   Data Has BAF </summary>
        public static readonly string TraceSymbolWidth  = "TraceSymbolWidth";
        /// <summary>dataobject "TraceDemodBits" 
        ///   Data Has BAF </summary>
        public static readonly string TraceDemodBits  = "TraceDemodBits";
        /// <summary>dataobject "TraceSlotHArqCqi" 
        ///   Data Has BAF </summary>
        public static readonly string TraceSlotHArqCqi  = "TraceSlotHArqCqi";
        
        /// <summary>dataobject "SresSymbolEvmRms" 
        ///   Data Has BAF </summary>
        public static readonly string SresSymbolEvmRms  = "SresSymbolEvmRms";
        /// <summary>dataobject "SresSymbolMagError" 
        ///   Data Has BAF </summary>
        public static readonly string SresSymbolMagError  = "SresSymbolMagError";
        /// <summary>dataobject "SresSymbolPhaseError" 
        ///   Data Has BAF </summary>
        public static readonly string SresSymbolPhaseError  = "SresSymbolPhaseError";
        // Used when composite is false and for spec verification
        /// <summary>dataobject "SresSymbolEvmPeak" 
        ///   Data Has BAF </summary>
        public static readonly string SresSymbolEvmPeak  = "SresSymbolEvmPeak";
        /// <summary>
        /// Used when composite is false
        /// </summary>
        public static readonly string SresTotalPowerByChip = "SresTotalPowerByChip";
        /// <summary>
        /// Used when composite is false and for spec verification
        /// </summary>
        public static readonly string SresAvgChannelPower = "SresAvgChannelPower";
        /// <summary>
        /// Used when composite is false
        /// </summary>
        public static readonly string SresTDpch = "SresTDpch";

        //dependent results for Spaging
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresTotalPowerByCdp = "SresTotalPowerByCdp";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresTotalActivePower = "SresTotalActivePower";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresPilotPower = "SresPilotPower";
        //dependent results for HsScch
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresMaxActivePower = "SresMaxActivePower";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresAvgActivePower = "SresAvgActivePower";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresMaxInactivePower = "SresMaxInactivePower";
        /// <summary>
        /// This key is used when composite is true, like its neighbours.
        /// </summary>
        public static readonly string SresAvgInactivePower = "SresAvgInactivePower";
        public static readonly string SresNumOfActiveChannel = "SresNumOfActiveChannel";
       
        //dependent results for Sccpch
        /// <summary>dataobject "SresPSchPower" 
        ///   Data Has BAF </summary>
        public static readonly string SresPSchPower  = "SresPSchPower";
        /// <summary>dataobject "SresSSchPower" 
        ///   Data Has BAF </summary>
        public static readonly string SresSSchPower  = "SresSSchPower";

        //dependent results for Dpcch
        /// <summary>dataobject "SresDpcchPower" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpcchPower  = "SresDpcchPower";
        /// <summary>dataobject "SresDpcchBetaNominal" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpcchBetaNominal  = "SresDpcchBetaNominal";
        /// <summary>dataobject "SresDpcchBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpcchBetaMeasured  = "SresDpcchBetaMeasured";

        //dependent results for Dpdch
        /// <summary>dataobject "SresDpdchBetaNominal" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBetaNominal  = "SresDpdchBetaNominal";
        /// <summary>dataobject "SresDpdchBeta1Measured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBeta1Measured  = "SresDpdchBeta1Measured";
        /// <summary>dataobject "SresDpdchBeta2Measured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBeta2Measured  = "SresDpdchBeta2Measured";
        /// <summary>dataobject "SresDpdchBeta3Measured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBeta3Measured  = "SresDpdchBeta3Measured";
        /// <summary>dataobject "SresDpdchBeta4Measured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBeta4Measured  = "SresDpdchBeta4Measured";
        /// <summary>dataobject "SresDpdchBeta5Measured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBeta5Measured  = "SresDpdchBeta5Measured";
        /// <summary>dataobject "SresDpdchBeta6Measured" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpdchBeta6Measured  = "SresDpdchBeta6Measured";

        /// <summary>dataobject "SresIChanAvgActivePower" 
        ///   Data Has BAF </summary>
        public static readonly string SresIChanAvgActivePower  = "SresIChanAvgActivePower";
        /// <summary>dataobject "SresIChanMaxInactivePower" 
        ///   Data Has BAF </summary>
        public static readonly string SresIChanMaxInactivePower  = "SresIChanMaxInactivePower";
        /// <summary>dataobject "SresQChanAvgActivePower" 
        ///   Data Has BAF </summary>
        public static readonly string SresQChanAvgActivePower  = "SresQChanAvgActivePower";
        /// <summary>dataobject "SresQChanMaxInactivePower" 
        ///   Data Has BAF </summary>
        public static readonly string SresQChanMaxInactivePower  = "SresQChanMaxInactivePower";

        //dependent results for HsDpcch
        /// <summary>dataobject "SresHsDpcchBetaNominal" 
        ///   Data Has BAF </summary>
        public static readonly string SresHsDpcchBetaNominal  = "SresHsDpcchBetaNominal";
        /// <summary>dataobject "SresHsDpcchBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresHsDpcchBetaMeasured  = "SresHsDpcchBetaMeasured";

        //dependent results for Prach
        /// <summary>dataobject "SresModScheme" 
        ///   Data Has BAF </summary>
        public static readonly string SresModScheme  = "SresModScheme";
        /// <summary>dataobject "SresFirstSlotNumber" 
        ///   Data Has BAF </summary>
        public static readonly string SresFirstSlotNumber  = "SresFirstSlotNumber";
        /// <summary>dataobject "SresChannelCde" 
        ///   Data Has BAF </summary>
        public static readonly string SresChannelCde  = "SresChannelCde";

        //dependent results for UlCccpch
        /// <summary>dataobject "SresDpcchSlotFormat" 
        ///   Data Has BAF </summary>
        public static readonly string SresDpcchSlotFormat  = "SresDpcchSlotFormat";
        /// <summary>dataobject "SresPrachPreambleSignature" 
        ///   Data Has BAF </summary>
        public static readonly string SresPrachPreambleSignature  = "SresPrachPreambleSignature";

        //dependent results for E-Dpdch
        /// <summary>dataobject "SresEDpcchBetaNominal" 
        ///   Data Has BAF </summary>
        public static readonly string SresEDpcchBetaNominal  = "SresEDpcchBetaNominal";
        /// <summary>dataobject "SresEDpcchBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresEDpcchBetaMeasured  = "SresEDpcchBetaMeasured";
        /// <summary>dataobject "SresEDpdch1IBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresEDpdch1IBetaMeasured  = "SresEDpdch1IBetaMeasured";
        /// <summary>dataobject "SresEDpdch1QBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresEDpdch1QBetaMeasured  = "SresEDpdch1QBetaMeasured";
        /// <summary>dataobject "SresEDpdch2IBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresEDpdch2IBetaMeasured  = "SresEDpdch2IBetaMeasured";
        /// <summary>dataobject "SresEDpdch2QBetaMeasured" 
        ///   Data Has BAF </summary>
        public static readonly string SresEDpdch2QBetaMeasured  = "SresEDpdch2QBetaMeasured";

        //dependent results for OcnsBts
        /// <summary>dataobject "SresDetectedPscrambleCode" 
        ///   Data Has BAF </summary>
        public static readonly string SresDetectedPscrambleCode  = "SresDetectedPscrambleCode";
        
        //dependent results for HsSccch
        /// <summary>dataobject "SresHsDpcchCodeLevel" 
        ///   Data Has BAF </summary>
        public static readonly string SresHsDpcchCodeLevel  = "SresHsDpcchCodeLevel";
        /// <summary>dataobject "SresHsDpcchCodeIndex" 
        ///   Data Has BAF </summary>
        public static readonly string SresHsDpcchCodeIndex  = "SresHsDpcchCodeIndex";
        /// <summary>dataobject "SresHsDpcchCodeIqPhase" 
        ///   Data Has BAF </summary>
        public static readonly string SresHsDpcchCodeIqPhase  = "SresHsDpcchCodeIqPhase";

        //dependent results for TestModel
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresMeasOffsetSlotIndex = "SresMeasOffsetSlotIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresUplinkDpcchSlotFormatStr = "SresUplinkDpcchSlotFormatStr";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresIChanAvgInactivePower  = "SresIChanAvgInactivePower";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresQChanAvgInactivePower  = "SresQChanAvgInactivePower";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch1CodeLevel = "SresDpdch1CodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch1CodeIndex = "SresDpdch1CodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch2CodeLevel = "SresDpdch2CodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch2CodeIndex = "SresDpdch2CodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch3CodeLevel = "SresDpdch3CodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch3CodeIndex = "SresDpdch3CodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch4CodeLevel = "SresDpdch4CodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch4CodeIndex = "SresDpdch4CodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch5CodeLevel = "SresDpdch5CodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch5CodeIndex = "SresDpdch5CodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch6CodeLevel = "SresDpdch6CodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresDpdch6CodeIndex = "SresDpdch6CodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch1ICodeLevel = "SresEDpdch1ICodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch1ICodeIndex = "SresEDpdch1ICodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch1QCodeLevel = "SresEDpdch1QCodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch1QCodeIndex = "SresEDpdch1QCodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch2ICodeLevel = "SresEDpdch2ICodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch2ICodeIndex = "SresEDpdch2ICodeIndex";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch2QCodeLevel = "SresEDpdch2QCodeLevel";
        /// <summary>
        /// Used when composite is true
        /// </summary>
        public static readonly string SresEDpdch2QCodeIndex = "SresEDpdch2QCodeIndex";

        /// <summary>dataobject "SresFirstSlotNumberCh" 
        ///   Data Has BAF </summary>
        public static readonly string SresFirstSlotNumberCh  = "SresFirstSlotNumberCh";
        /// <summary>dataobject "SresNumPilotBits" 
        ///   Data Has BAF </summary>
        public static readonly string SresNumPilotBits  = "SresNumPilotBits";
        /// <summary>dataobject "SresChannelType" 
        ///   Data Has BAF </summary>
        public static readonly string SresChannelType  = "SresChannelType";
        /// <summary>dataobject "SresPreambleSignature" 
        ///   Data Has BAF </summary>
        public static readonly string SresPreambleSignature  = "SresPreambleSignature";
        /// <summary>dataobject "SresSampleRate" 
        ///   Data Has BAF </summary>
        public static readonly string SresSampleRate  = "SresSampleRate";
        /// <summary>dataobject "SresCodeLevel" 
        ///   Data Has BAF </summary>
        public static readonly string SresCodeLevel  = "SresCodeLevel";
        /// <summary>dataobject "SresCodeNumber" 
        ///   Data Has BAF </summary>
        public static readonly string SresCodeNumber  = "SresCodeNumber";
        /// <summary>dataobject "SresIqPart" 
        ///   Data Has BAF </summary>
        public static readonly string SresIqPart  = "SresIqPart";
        /// <summary>dataobject "SresMeasOffset" 
        ///   Data Has BAF </summary>
        public static readonly string SresMeasOffset  = "SresMeasOffset";
        /// <summary>dataobject "SresMeasInterval" 
        ///   Data Has BAF </summary>
        public static readonly string SresMeasInterval  = "SresMeasInterval";

        /// <summary>
        /// These keys are for the composite code-domain results and their symbol rate.
        /// </summary>
        public static readonly string SresCodeDomainComposite = "SresCodeDomainComposite";
        public static readonly string SresCodeDomainCompositeSymbolRate = "SresCodeDomainCompositeSymbolRate";

        /// <summary>dataobject "GraphCodeDomainPower" 
        ///   Data Has BAF </summary>
        public static readonly string GraphCodeDomainPower  = "GraphCodeDomainPower";
        /// <summary>dataobject "GraphCodeDomainMetrics" 
        ///   Data Has BAF </summary>
        public static readonly string GraphCodeDomainMetrics  = "GraphCodeDomainMetrics";
        /// <summary>dataobject "GraphCodeDomainError" 
        ///   Data Has BAF </summary>
        public static readonly string GraphCodeDomainError  = "GraphCodeDomainError";
        /// <summary>dataobject "GraphSymbolMagError" 
        ///   Data Has BAF </summary>
        public static readonly string GraphSymbolMagError  = "GraphSymbolMagError";
        /// <summary>dataobject "GraphSymbolPhaseError" 
        ///   Data Has BAF </summary>
        public static readonly string GraphSymbolPhaseError  = "GraphSymbolPhaseError";
        /// <summary>dataobject "GraphSymbolEvm" 
        ///   Data Has BAF </summary>
        public static readonly string GraphSymbolEvm  = "GraphSymbolEvm";
        /// <summary>dataobject "GraphSymbolMetrics" 
        ///   Data Has BAF </summary>
        public static readonly string GraphSymbolMetrics  = "GraphSymbolMetrics";
        /// <summary>dataobject "GraphSymbolPower" 
        ///   Data Has BAF </summary>
        public static readonly string GraphSymbolPower  = "GraphSymbolPower";
        /// <summary>dataobject "GraphIqPolar" 
        ///   Data Has BAF </summary>
        public static readonly string GraphIqPolar  = "GraphIqPolar";
        /// <summary>dataobject "GraphDemodBits" 
        ///   Data Has BAF </summary>
        public static readonly string GraphDemodBits  = "GraphDemodBits";

        /// <summary>
        /// These are the keys for the trigger step and its level.
        /// </summary>
        public const string TriggerStep   = "TriggerStep";
        public const string TriggerStepLevel = "TriggerStepLevel";

        /// <summary>
        /// These are the keys for the S-CCPCH sync symbol rate and code number; they are
        /// compile-time constants, unlike the readonly fields above.
        /// </summary>
        public const string SccpchSyncSymbolRate = "S-CCPCH Sync Symbol Rate";
        public const string SccpchSyncCodeNumber = "S-CCPCH Sync Code Number";
    }

    /// <summary>
    /// The availability of the electronic attenuator is a root of the attenuator chain; enable and
    /// pre-adjust both follow from it.
    /// </summary>
    public class ElecAttenAvailableDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ElecAttenAvailableDepInfo(IBooleanParameter elecAttenAvailable) :
            base(elecAttenAvailable)
        {
        }

    }

    public class ElecAttenEnableDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter _elecAttenOn;
        private IBooleanParameter _elecAttenAvailable;

        public ElecAttenEnableDepInfo(IBooleanParameter elecAttenAvailable, IBooleanParameter elecAttenOn) :
            base(elecAttenOn, typeof(ElecAttenAvailableDepInfo))
        {
            _elecAttenAvailable = elecAttenAvailable;
            _elecAttenOn = elecAttenOn;
        }

        public override void FirstChange()
        {
            // With no electronic attenuator available, it is forced off both on the first change
            // and on each later pass.
            if (!_elecAttenAvailable.Value)
                _elecAttenOn.Value = false;
        }

        public override void Adjust()
        {
            if (!_elecAttenAvailable.Value)
                _elecAttenOn.Value = false;
        }

    }

    public class PreAdjustAttenDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter _elecAttenOn;
        private IEnumParameter _preAdjustAtten;

        /// <summary>
        /// This rule depends on ElecAttenEnableDepInfo, so the on flag has already been forced off
        /// for an unavailable attenuator before it is read here.
        /// </summary>
        public PreAdjustAttenDepInfo(IBooleanParameter elecAttenOn, IEnumParameter preAdjustAtten) :
            base(preAdjustAtten, new Type[] { typeof(ElecAttenEnableDepInfo) })
        {
            _elecAttenOn = elecAttenOn;
            _preAdjustAtten = preAdjustAtten;
        }

        public override void FirstChange()
        {
            // Pre-adjust attenuation needs the electronic attenuator; while that is off the method
            // is held at Off.
            if (!_elecAttenOn.Value)
                _preAdjustAtten.Value = PreAdjustAttenMethod.Off;
        }

        public override void Adjust()
        {
            if (!_elecAttenOn.Value)
                _preAdjustAtten.Value = PreAdjustAttenMethod.Off;
        }

    }

    /// <summary>
    /// This is the base for auto flags that must drop to manual when their paired value is entered
    /// directly.
    /// </summary>
    public class BafParameterAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_isAuto;
        private Type m_superior;

        public BafParameterAutoDepInfo(IBooleanParameter isAuto, Type superior) :
            base (isAuto, superior)
        {
            m_isAuto = isAuto;
            m_superior = superior;
        }

        /// <summary>
        /// The auto flag is cleared only when the rule named as superior started this pass, meaning
        /// the user entered the value by hand. Changes that come from elsewhere leave auto as it
        /// is.
        /// </summary>
        public override void Adjust()
        {
            bool adjustByMyself = false;
            if (null != _dependencyResolver.Instigator)
            {
                // Superior and instigator are matched by type name, not by type identity.
                adjustByMyself |= _dependencyResolver.Instigator.Name == m_superior.Name;
            }

            if (adjustByMyself)
                m_isAuto.Value = false;
        }
    }

    /// <summary>
    /// This clears the active-set threshold auto flag when the threshold itself is set.
    /// </summary>
    public class ActiveSetThresholdBafAutoDepInfo : BafParameterAutoDepInfo
    {
        public ActiveSetThresholdBafAutoDepInfo(IBooleanParameter isAuto, IDoubleParameter activeSetThreshold) :
            base(isAuto, typeof(ActiveSetThresholdBafDepInfo))
        {
        }
    }

    public class ActiveSetThresholdBafDepInfo : global::Common.DR.DataObjDepInfo
    {

        public ActiveSetThresholdBafDepInfo(IDoubleParameter activeSetThreshold) :
            base(activeSetThreshold)
        {
        }
    }

    public class TDpchBafAutoDepInfo : BafParameterAutoDepInfo
    {
        public TDpchBafAutoDepInfo(IBooleanParameter isAuto, IIntParameter tDpch) :
            base(isAuto, typeof(TDpchBafDepInfo))
        {
        }
    }

    /// <summary>
    /// This keeps tDPCH tied to the measured result while auto is off.
    /// </summary>
    public class TDpchBafDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter m_tDpch;
        private IBooleanParameter m_tDpchAuto;
        private IIntParameter m_tDpchResult;

        public TDpchBafDepInfo(IIntParameter tDpch, IBooleanParameter tDpchAuto, IIntParameter tDpchResult) :
            base(tDpch, typeof(TDpchBafAutoDepInfo))
        {
            m_tDpch = tDpch;
            m_tDpchAuto = tDpchAuto;
            m_tDpchResult = tDpchResult;
        }

        public override void Adjust()
        {
            // When auto is off, tDPCH is overwritten with the result value. When auto is on, the
            // entered value is kept.
            if (!m_tDpchAuto.Value)
                m_tDpch.Value = m_tDpchResult.Value;
        }
    }

    /// <summary>
    /// This Class defines a DataObjDepInfo for ifBw.
    /// </summary>
    public class IfbwMaxAndStepDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The IF bandwidth ceiling is recomputed whenever the signal input port or the baseband IQ
        /// input changes.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo) };

        private IFrequencyParameter _ifBW;
        protected bool _isPresettingFlag= false;
        double _maxIFBW;
        Hashtable _platform;

        public IfbwMaxAndStepDepInfo(IDataDictionary data) :
            base(data.SafeGet<IFrequencyParameter>(NameStrings.IfBw), data, _superiors)
        {
            _ifBW = data.SafeGet<IFrequencyParameter>(NameStrings.IfBw);
            _platform = (Hashtable)data["PlatformDatabase"];
            // The platform database is read once here; Adjust rereads the maximum after changing
            // the IF bandwidth limit for the platform.
            _maxIFBW = InfoBwUtils.GetMaxInfoBW(_platform);
        }

        public override void Adjust()
        {
            // The maximum is refreshed after the adjust, so the cached field matches the limit
            // just applied.
            InfoBwUtils.AdjustMaxValue(_ifBW, _platform);
            _maxIFBW = InfoBwUtils.GetMaxInfoBW(_platform);
        }

    }

    /// <summary>
    /// This bounds meas offset and meas interval by the number of slots in the capture.
    /// </summary>
    public class CaptureIntervalScpiDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Number of slots in one W-CDMA frame. CaptureIntervalScpiDepInfo, MeasIntervalDepInfo and
        /// MeasOffsetDepInfo each declare this value, and all three must agree.
        /// </summary>
        public const int NUM_SLOTS_IN_FRAME = 15;
        private IDoubleParameter _captureIntervalScpi;
        private IIntParameter _measInterval;
        private IIntParameter _measOffset;

        public CaptureIntervalScpiDepInfo(IDoubleParameter captureIntervalScpi, IIntParameter measInterval, IIntParameter measOffset) :
            base(captureIntervalScpi, new Type[] { typeof(MeasIntervalDepInfo), typeof(MeasOffsetDepInfo)} )
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        /// <summary>
        /// On the first change both ceilings are set at once, so offset and interval are bounded
        /// even before any later Adjust pass.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            
            AdjustMaxValues();
        }

        public override void Adjust()
        {
            AdjustMaxValues();
        }
        /// <summary>
        /// Only each value on its own is bounded here; that offset plus interval fits the capture
        /// is left to MeasIntervalDepInfo and MeasOffsetDepInfo.
        /// </summary>
        private void AdjustMaxValues()
        {
            //correct meas offset and meas interval,if need
            int maxSlotCount = (int)(_captureIntervalScpi.Value* NUM_SLOTS_IN_FRAME);

            // The value is clamped before MaxValue is lowered, so the parameter never holds a
            // value above its own new maximum.
            if (_measOffset.Value > (maxSlotCount - 1))
            {
                _measOffset.Value = maxSlotCount - 1;
            }
            // Offset is a zero-based slot index, so its ceiling is one less than the slot count.
            _measOffset.MaxValue = maxSlotCount - 1;

            // Interval is a count of slots, so it may equal the full slot count when the offset is
            // zero.
            if (_measInterval.Value > maxSlotCount)
            {
                _measInterval.Value = maxSlotCount;
            }
            _measInterval.MaxValue = maxSlotCount;
        }
    }

    /// <summary>
    /// This switches the capture length when the view enters or leaves the long-capture demod-bits
    /// mode.
    /// </summary>
    public class CaptureIntervalAndViewEnumDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter _captureIntervalScpi;
        private IEnumParameter _viewSwitchData;
        
        public CaptureIntervalAndViewEnumDepInfo(IDoubleParameter captureIntervalScpi, IEnumParameter viewSwitchData) :
            base(captureIntervalScpi, new Type[] { typeof(ViewSwitchDepInfo) })
        {
            _captureIntervalScpi = captureIntervalScpi;
            _viewSwitchData = viewSwitchData;
        }

        public override void Adjust()
        {
            // Leaving the long-capture demod-bits view puts the capture back to 1 frame, and
            // entering it sets 4 frames. The check on the previous value comes first, so leaving
            // the view wins when both values match.
            if (((object)_viewSwitchData.PreviousValue).Equals(ViewSelect.DemodBitsLongCaptureView))
            {
                _captureIntervalScpi.Value = 1;
            }
            else if (((object)_viewSwitchData.Value).Equals(ViewSelect.DemodBitsLongCaptureView))
            {
                _captureIntervalScpi.Value = 4;
            }
        }
    }

    public class MeasIntervalDepInfo : global::Common.DR.DataObjDepInfo
    {
        public const int NUM_SLOTS_IN_FRAME = 15;
        private IDoubleParameter _captureIntervalScpi;
        private IIntParameter _measInterval;
        private IIntParameter _measOffset;
        public MeasIntervalDepInfo(IIntParameter measInterval, IIntParameter measOffset, IDoubleParameter captureIntervalScpi)
            : base(measInterval, new Type[] { typeof(CaptureIntervalScpiDepInfo), typeof(MeasOffsetDepInfo) })
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        public override void Adjust()
        {
            // When the capture interval started this pass, its own rule has already clamped both
            // values, so the sum check is skipped.
            global::Common.DR.DependencyInfo dependency = _dependencyResolver.Instigator;

            //correct meas interval and meas offset, if need
            if (!(dependency is CaptureIntervalScpiDepInfo))
            {
                int maxSlotCount = (int)(_captureIntervalScpi.Value * NUM_SLOTS_IN_FRAME);
                int wkOffset = _measOffset.Value;
                int wkInterval = _measInterval.Value;
                // When the measured range runs past the end of the capture, the interval is
                // shortened and the offset is kept. Example: 30 slots, offset 20, interval 15
                // gives an interval of 10.
                if ((wkOffset + wkInterval) > maxSlotCount)
                {
                    _measInterval.Value = maxSlotCount - wkOffset;
                }
            }
        }
    }

    public class MeasOffsetDepInfo : global::Common.DR.DataObjDepInfo
    {		
    	public const int NUM_SLOTS_IN_FRAME = 15;
        private IDoubleParameter _captureIntervalScpi;
        private IIntParameter _measInterval;
        private IIntParameter _measOffset;
        public MeasOffsetDepInfo(IIntParameter measInterval, IIntParameter measOffset, IDoubleParameter captureIntervalScpi)
            : base(measOffset, new Type[] { typeof(CaptureIntervalScpiDepInfo), typeof(MeasIntervalDepInfo)})
        {
            _captureIntervalScpi = captureIntervalScpi;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        /// <summary>
        /// Unlike MeasIntervalDepInfo, this rule runs whatever started the pass, and it moves the
        /// offset rather than the interval.
        /// </summary>
        public override void Adjust()
        {
            //correct meas interval and meas offset, if need

            int maxSlotCount = (int)(_captureIntervalScpi.Value * NUM_SLOTS_IN_FRAME);
            int wkOffset = _measOffset.Value;
            int wkInterval = _measInterval.Value;
            // When the range runs past the end, the offset is pulled back so that the interval
            // still fits. Example: 30 slots, interval 15, offset 20 gives an offset of 15.
            if ((wkOffset + wkInterval) > maxSlotCount)
            {
		        _measOffset.Value = maxSlotCount - wkInterval;
            }
        }
    }

    public class SyncTypeBsDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter _captureIntervalScpi;
        private IEnumParameter _syncTypeBs;

        public SyncTypeBsDepInfo(IEnumParameter syncTypeBs, IDoubleParameter captureIntervalScpi) :
            base(syncTypeBs, typeof(CaptureIntervalScpiDepInfo))
        {
            _captureIntervalScpi = captureIntervalScpi;
            _syncTypeBs = syncTypeBs;
        }

        public override void Adjust()
        {
            // With a capture longer than 3 frames, the TSTD SCH sync types are replaced by CPICH;
            // other sync types are left as they are.
            if (_captureIntervalScpi.Value > 3)
            {
                if ((DemodSyncTypeBs)_syncTypeBs.Value == DemodSyncTypeBs.TSTD_SCH_A1 ||
                    (DemodSyncTypeBs)_syncTypeBs.Value == DemodSyncTypeBs.TSTD_SCH_A2)
                {
                    _syncTypeBs.Value = DemodSyncTypeBs.CPICH;
                }
            }
        }
    }

    public class ChipPowerCompositeDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter _captureIntervalScpi;
        private IBooleanParameter _chipPowerComposite;

        public ChipPowerCompositeDepInfo(IBooleanParameter chipPowerComposite, IDoubleParameter captureIntervalScpi) :
            base(chipPowerComposite, typeof(CaptureIntervalScpiDepInfo))
        {
            _captureIntervalScpi = captureIntervalScpi;
            _chipPowerComposite = chipPowerComposite;
        }

        public override void Adjust()
        {
            // The composite flag follows the capture length: off above 3 frames and on otherwise,
            // so any manual setting is overwritten whenever this rule runs.
            if (_captureIntervalScpi.Value > 3)
                _chipPowerComposite.Value = false;
            else
                _chipPowerComposite.Value = true;
        }
    }

    public class DataSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        public DataSourceDepInfo (IEnumParameter dataSource) :
            base(dataSource)
        {
        }
    }

    /// <summary>
    /// This Class defines a BAF DataObject for Symbol Rate.
    /// </summary>
    public class SymbolRateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Parameter for deviceSelection
        /// </summary>
        private IEnumParameter _deviceSelection;
        /// <summary>
        /// Parameter for hsdpaEnable
        /// </summary>
        private IBooleanParameter _hsdpaEnable;
        /// <summary>
        /// Parameter for symbolRate
        /// </summary>
        private IIntParameter _symbolRate;
        /// <summary>
        /// Constructor of SymbolRateDepInfo
        /// </summary>
        public SymbolRateDepInfo(IIntParameter symbolRate, IEnumParameter deviceSelection, IBooleanParameter hsdpaEnable) :
            base(symbolRate, new Type[] { typeof(DeviceSelectionDepInfo), typeof(BriroDor.Measurements.WcdmaDeps.HsdpaEnableDepInfo)})
        {
            _deviceSelection = deviceSelection;
            _hsdpaEnable = hsdpaEnable;
            _symbolRate = symbolRate;
        }

        /// <summary>
        /// Adjust min value and max value of symbolRate
        /// </summary>
        public override void Adjust()
        {
            // BTS allows 7.5 to 960 ksps. Only the upper end is clamped here; a value below the
            // new minimum is not raised.
            if ((RadioDevice)_deviceSelection.Value == RadioDevice.BTS)
            {
                if (_symbolRate.Value > 960000)
                    _symbolRate.Value = 960000;
                //For now the max is not equal to 480ksps for 4-channel CDP noise floor measurement.
                _symbolRate.MaxValue = 960000;
                _symbolRate.MinValue = 7500;
            }
            else
            {
                // With HSDPA on, the ceiling rises to 1920 ksps and the current value is kept.
                // With HSDPA off, values are clamped to 960 ksps.
                if (_hsdpaEnable.Value)
                {
                    _symbolRate.MaxValue = 1920000;
                }
                else
                {
                    if (_symbolRate.Value > 960000)
                        _symbolRate.Value = 960000;
                    //For now the max is not equal to 480ksps for 4-channel CDP noise floor measurement.
                    _symbolRate.MaxValue = 960000;
                }
                
                // For non-BTS devices the lower bound of 15 ksps is enforced on the value as well
                // as on MinValue.
                if (_symbolRate.Value < 15000)
                    _symbolRate.Value = 15000;

                _symbolRate.MinValue = 15000;
            }
        }

    }

    /// <summary>
    /// This Class defines a BAF DataObject for Code Number.
    /// </summary>
    public class CodeNumberDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Parameter for symbolRate
        /// </summary>
        private IIntParameter _symbolRate;
        /// <summary>
        /// Parameter for codeNumber
        /// </summary>
        private IIntParameter _codeNumber;
        /// <summary>
        /// Constructor of CodeNumberDepInfo
        /// </summary>
        public CodeNumberDepInfo(IIntParameter symbolRate, IIntParameter codeNumber) :
            base(codeNumber, typeof(SymbolRateDepInfo))
        {
            _symbolRate = symbolRate;
            _codeNumber = codeNumber;
        }

        /// <summary>
        /// Adjust max value of codeNumber
        /// </summary>
        public override void Adjust()
        {
            // Codes at a level run from 0 to 2^level - 1. The level comes from the symbol rate, so
            // lowering the rate can pull the code number down. Example: level 7 allows codes 0 to
            // 127.
            int codeLevel = WcdmaDemodCommon.GetCodeLevel(_symbolRate.Value);
            int codeNumber = _codeNumber.Value;
            int maxCodeNumber =  (int)Math.Pow (2, codeLevel);
            // The value is clamped before the new maximum is set, so it always stays within range.
            if (codeNumber >= maxCodeNumber)
                _codeNumber.Value = maxCodeNumber - 1;
            _codeNumber.MaxValue = maxCodeNumber - 1;
        }
    }

}
