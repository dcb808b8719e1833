/*
 * Declares more than three hundred public string constants and nothing else: there are no methods,
 * no instance state and no order in which anything must be called. Because every member is const,
 * each value is fixed at compile time and copied into any code that references it. That same fact
 * lets the values appear wherever C# requires a constant, such as switch case labels and attribute
 * arguments. The identifier is only a source-level handle; the string value is what any comparison
 * or lookup by text sees, and the two often differ.
 */
using System;

namespace BriroDor.Measurements.T2EVMMeasurement
{
     /// <summary>
     /// Holds only const members, so they are reached through the type name and never through an
     /// instance. Since const strings are embedded into each referencing assembly at build time,
     /// editing a value here leaves already-built dependents with the old text until they are
     /// rebuilt.
     /// </summary>
     public class NameStrings
     {
        //  variable states
        public const string IsResultsUpdated = "IsResultsUpdated";
        public const string SamplingFrequency = "SamplingFrequency";
        public const string NeedSaveRawData = "NeedSaveRawData";
        public const string MERDiffLimit = "MERDiffLimit";
        public const string SetupInfoBw = "SetupInfoBw";

        public const string AutoTuneFlag = "Auto Tune Flag";
        public const string S1 = "S1";
        public const string GuardInterval = "GI";         
        public const string FFTSize = "FFTSize";
        public const string CarrierMode = "Carrier Mode";
        public const string PilotPattern = "Pilot Pattern";
        public const string L1PostMod = "L1Post Mod";
        public const string DataSymbols = "Data Symbols";
        public const string PAPR = "PAPR";
        public const string L1PostScrambled = "L1Post Scrambled";
        public const string PLPMod = "PLP Mod";
        public const string PLPRotation = "PLP Rotation";
        public const string PLPCod = "PLP Cod";
        public const string FECType = "FEC Type";
        public const string TimeILLen = "Time IL Len";        
        public const string FECBlockNum = "FEC Block Num";  
        /// <summary>
        /// Each of the three toExport constants here has a shorter twin above with different text.
        /// "Guard Interval" pairs with "GI", "FFT Size" with "FFTSize", and "L1Post Modulation"
        /// with "L1Post Mod".
        /// </summary>
        public const string GuardIntervaltoExport = "Guard Interval";           
        public const string FFTSizetoExport = "FFT Size";                
        public const string L1PostModtoExport = "L1Post Modulation";
        public const string NumSlices = "SubSlices Num";
        public const string SubSlicesIntvl = "SubSlice Interval";
        public const string PLPNum = "PLP Num";
        public const string PLPIDV = "Vector-PLP ID";
        public const string PLPTypeV = "PLP Type Vec";
        public const string PLPStartV = "Vector-PLP Start";
        public const string PLPModV = "PLP Modulation Vec";
        public const string PLPRotationV = "Vector-PLP Rotation";
        public const string PLPCodV = "PLP Code Rate Vec";
        public const string FECTypeV = "FEC Type Vec";
        public const string TimeILLenV = "Vector-Time IL Length";       
        public const string FECBlockNumV = "Vector-FEC Block Num";
        public const string PLPTypeVtoExport = "Vector-PLP Type";
        public const string PLPModVtoExport = "Vector-PLP Modulation";
        public const string PLPCodVtoExport = "Vector-PLP Code Rate";
        public const string FECTypeVtoExport = "Vector-FEC Type";
        public const string ImportFileValid = "Import File Valid";
        public const string SyncTrigFlag = "SyncTrigFlag";
        public const string DecodingState = "DecodingState";
        public const string DecodingStateAutoStart = "DecodingStateAutoStart";
        public const string PLPIDForBER = "PLPIDForBER";
        public const string PLPIndexForBER = "PLPIndexForBER";
        public const string BERCountType = "BERCountType";
        public const string BERBitCount = "BERBitCount";    
        
        public const string MirrorSpecFlag = "MirrorSpecFlag";
        public const string BlindEqualizationFlag = "BlindEqualizationFlag"; 
        public const string SampleRate = "SampleRate";
        public const string SampleRateState = "SampleRateState";
        public const string OutofBandFilteringFlag = "OutofBandFilteringFlag";

        public const string FrameTracking = "FrameTracking";        
        public const string FFTStartPos = "FFTStartPos";     
        public const string MISOMode = "MISOMode";
        /// <summary>
        /// The identifier Profile maps to the value "T2Profile", so a search by identifier name
        /// will not find this text.
        /// </summary>
        public const string Profile = "T2Profile";
        
        public const string NormalizeRefLevel = "NormalizeRefLevel";
        public const string NormalizeRefPosition = "NormalizeRefPosition";
        public const string NormalizeState = "NormalizeState";
        public const string RefTraceDisplay = "RefTraceDisplay";
        /// <summary>
        /// These four identifiers end in "StoreArray", but their values end in "CFRTraceStore". The
        /// Current/Ref pairs and their "2" variants are four separate strings.
        /// </summary>
        public const string CurrentTraceStoreArray = "CurrentCFRTraceStore";
        public const string RefTraceStoreArray = "RefCFRTraceStore";
        public const string CurrentTrace2StoreArray = "CurrentCFRTrace2Store";
        public const string RefTrace2StoreArray = "RefCFRTrace2Store";
        public const string RefTraceExistFlag = "RefTraceExistFlag";
        public const string AdjustNormalizeAmptdYAxisFlag = "AdjustNormalizeAmptdYAxisFlag";
        public const string NormalizeYRefValueReg = "NormalizeYRefValueReg";
        public const string NormalizeYRefValue2Reg = "NormalizeYRefValue2Reg";

        public const string S1_P2Type_B = "S1_P2Type_B";
        public const string S2_FFTSize_B = "S2_FFTSize_B";   
        public const string S2_Mixed_B = "S2_Mixed_B";    
        public const string TxInput_B = "TxInput_B";      
        public const string CarrMode_B = "CarrMode_B";    
        public const string P2Type_B = "P2Type_B";        
        public const string FFTSize_B = "FFTSize_B";      
        public const string Mixed_B = "Mixed_B";          
        public const string GI_B = "GI_B";                
        public const string PAPR_B = "PAPR_B";            
        public const string L1PostMod_B = "L1PostMod_B";  
        public const string L1PostCodeRate_B = "L1PostCodeRate_B";
        public const string L1PostFEC_B = "L1PostFEC_B";  
        public const string L1PostScrambled_B = "L1PostScrambled_B"; 
        public const string PilotPattern_B = "PilotPattern_B";       
        public const string CellID = "CellID";            
        public const string NetworkID = "NetworkID";      
        public const string T2SystemID = "T2SystemID";    
        public const string T2Frames_B = "T2Frames_B";    
        public const string DataSymbols_B = "DataSymbols_B";                    
        public const string L1PostExt_B = "L1PostExt_B";  
        public const string RFNum_B = "RFNum_B";          
        public const string T2Version_B = "T2Version_B";  
        public const string SubSlices_B = "SubSlices_B";  
        public const string SubSliceIntvl_B = "SubSliceIntvl_B";
        public const string PLPNum_B = "PLPNum_B";        
        public const string AuxNum_B = "AuxNum_B";        
        public const string PLPIDV_B = "PLPIDV_B";        
        public const string PLPTypeV_B = "PLPTypeV_B";    
        public const string PLPPayloadTypeV_B = "PLPPayloadTypeV_B"; 
        public const string PLPGroupIDV_B = "PLPGroupIDV_B";         
        public const string PLPCodeRateV_B = "PLPCodeRateV_B";       
        public const string PLPModV_B = "PLPModV_B";                 
        public const string PLPRotationV_B = "PLPRotationV_B";       
        public const string PLPShortFECV_B = "PLPShortFECV_B";       
        public const string TimeILLengthV_B = "TimeILLengthV_B";     
        public const string TimeILTypeV_B = "TimeILTypeV_B";         
        public const string PLPStartV_B = "PLPStartV_B";             
        public const string PLPNumBlocksV_B = "PLPNumBlocksV_B";     
        /// <summary>
        /// PLPStaticFlagV, NP2, L1PostSize and CapturedFrames sit in the same run but carry no "_B"
        /// suffix; their values still equal their identifiers.
        /// </summary>
        public const string PLPStaticFlagV = "PLPStaticFlagV";
        public const string NP2 = "NP2";                             
        public const string L1PostSize = "L1PostSize";               
        public const string CapturedFrames = "CapturedFrames";       

        /// <summary>
        /// These four flag constants are plain identifier-equal strings and have no "_B" or "NAvg"
        /// variants.
        /// </summary>
        public const string L1DecodeErrFlag = "L1DecodeErrFlag";       
        public const string P1CheckFlag = "P1CheckFlag";               
        public const string L1PreCRCCheckFlag = "L1PreCRCCheckFlag";   
        public const string L1PostCRCCheckFlag = "L1PostCRCCheckFlag"; 

        public const string TrigDelay = "TrigDelay";
        public const string TrigDelayNAvg = "TrigDelayNAvg";
        public const string ChannelPower = "ChannelPower";
        public const string ChannelPowerNAvg = "ChannelPowerNAvg";
        public const string MER = "MER";
        public const string MERNAvg = "MERNAvg";
        /// <summary>
        /// The peak entries use different casing: "MERpk" and "EVMpk" are lowercase, while
        /// "MagErrPk" and "PErrPk" use a capital P. Code that builds these names by joining strings
        /// must follow each exact spelling, because ordinal comparison treats "pk" and "Pk" as
        /// different. The peak and PkPos entries have no NAvg companions.
        /// </summary>
        public const string MERpk = "MERpk";
        public const string MERpkPos = "MERpkPos";
        public const string EVM = "EVM";
        public const string EVMNAvg = "EVMNAvg";
        public const string EVMpk = "EVMpk";
        public const string EVMpkPos = "EVMpkPos";
        public const string MagErr = "MagErr";
        public const string MagErrNAvg = "MagErrNAvg";
        public const string MagErrPk = "MagErrPk";
        public const string MagErrPkPos = "MagErrPkPos";
        public const string PErr = "PErr";
        public const string PErrNAvg = "PErrNAvg";
        public const string PErrPk = "PErrPk";
        public const string PErrPkPos = "PErrPkPos";
        public const string FrequencyError = "FrequencyError";
        public const string FrequencyErrorNAvg = "FrequencyErrorNAvg";
        public const string QE = "QE";
        public const string QENAvg = "QENAvg";
        public const string AI = "AI";
        public const string AINAvg = "AINAvg";
        public const string AIdB = "AIdB";
        public const string AIdBNAvg = "AIdBNAvg";
        public const string TimingSkew = "TimingSkew";
        public const string TimingSkewNAvg = "TimingSkewNAvg";
        public const string ClockErr = "ClockErr";
        public const string ClockErrNAvg = "ClockErrNAvg"; 
        /// <summary>
        /// The Data, L1Pre, L1Post, P2Pilot, CP, SP and FCP prefixes each appear once with MER and
        /// once with EVM. Each of those fourteen names also has its NAvg form, so adding a new
        /// prefix means adding all four strings to keep the pattern.
        /// </summary>
        public const string DataMER = "DataMER";
        public const string DataMERNAvg = "DataMERNAvg";
        public const string L1PreMER = "L1PreMER";
        public const string L1PreMERNAvg = "L1PreMERNAvg";
        public const string L1PostMER = "L1PostMER";
        public const string L1PostMERNAvg = "L1PostMERNAvg";
        public const string P2PilotMER = "P2PilotMER";
        public const string P2PilotMERNAvg = "P2PilotMERNAvg";
        public const string CPMER = "CPMER";
        public const string CPMERNAvg = "CPMERNAvg";
        public const string SPMER = "SPMER";
        public const string SPMERNAvg = "SPMERNAvg";
        public const string FCPMER = "FCPMER";
        public const string FCPMERNAvg = "FCPMERNAvg";
        public const string DataEVM = "DataEVM";
        public const string DataEVMNAvg = "DataEVMNAvg";
        public const string L1PreEVM = "L1PreEVM";
        public const string L1PreEVMNAvg = "L1PreEVMNAvg";
        public const string L1PostEVM = "L1PostEVM";
        public const string L1PostEVMNAvg = "L1PostEVMNAvg";
        public const string P2PilotEVM = "P2PilotEVM";
        public const string P2PilotEVMNAvg = "P2PilotEVMNAvg";
        public const string CPEVM = "CPEVM";
        public const string CPEVMNAvg = "CPEVMNAvg";
        public const string SPEVM = "SPEVM";
        public const string SPEVMNAvg = "SPEVMNAvg";
        public const string FCPEVM = "FCPEVM";
        public const string FCPEVMNAvg = "FCPEVMNAvg";

        /// <summary>
        /// The identifiers start with "Res", but the values drop it. For example,
        /// ResPkToPkAmptdVsFreq is "PkToPkAmptdVsFreq".
        /// </summary>
        public const string ResPkToPkAmptdVsFreq = "PkToPkAmptdVsFreq";
        public const string ResPkToPkPhaseVsFreq = "PkToPkPhaseVsFreq";
        public const string ResPkToPkGroupDelayVsFreq = "PkToPkGroupDelayVsFreq";
        public const string ResPkToPkAmptdVsFreq2 = "PkToPkAmptdVsFreq2";
        public const string ResPkToPkPhaseVsFreq2 = "PkToPkPhaseVsFreq2";
        public const string ResPkToPkGroupDelayVsFreq2 = "PkToPkGroupDelayVsFreq2";

        /// <summary>
        /// Four LDPCIterNum variants, with Avg, Curr, Max and Min prefixes, plus separate L1Pre and
        /// L1Post current-count strings. Each is its own constant with no shared root.
        /// </summary>
        public const string AvgLDPCIterNum = "AvgLDPCIterNum";
        public const string CurrLDPCIterNum = "CurrLDPCIterNum";
        public const string MaxLDPCIterNum = "MaxLDPCIterNum";
        public const string MinLDPCIterNum = "MinLDPCIterNum";
        public const string L1PreCurrLDPCIterNum = "L1PreCurrLDPCIterNum";
        public const string L1PostCurrLDPCIterNum = "L1PostCurrLDPCIterNum";

        /// <summary>
        /// Each stage here has three values formed the same way: ErrBits, InfoBits and BER, each
        /// followed by the stage suffix. Examples are "ErrBitsBeforeLDPC", "InfoBitsBeforeLDPC" and
        /// "BERBeforeLDPC".
        /// </summary>
        public const string ErrBitsBeforeLDPC = "ErrBitsBeforeLDPC";
        public const string InfoBitsBeforeLDPC = "InfoBitsBeforeLDPC";
        public const string BERBeforeLDPC = "BERBeforeLDPC";
        public const string ErrBitsBeforeBCH = "ErrBitsBeforeBCH";
        public const string InfoBitsBeforeBCH = "InfoBitsBeforeBCH";
        public const string BERBeforeBCH = "BERBeforeBCH";
        public const string ErrBitsAfterBCH = "ErrBitsAfterBCH";
        public const string InfoBitsAfterBCH = "InfoBitsAfterBCH";
        public const string BERAfterBCH = "BERAfterBCH";

        public const string ErrPackets = "ErrPackets";
        public const string InfoPackets = "InfoPackets";
        public const string PacketErrRate = "PacketErrRate";
        public const string DataEVMV = "DataEVMV";
        public const string DataMERV = "DataMERV";
        public const string DataMagEV = "DataMagEV";
        public const string DataPEV = "DataPEV";
        public const string DataPeakEVMV = "DataPeakEVMV";
        public const string DataPeakMERV = "DataPeakMERV";
        public const string DataPeakMagEV = "DataPeakMagEV";
        public const string DataPeakPEV = "DataPeakPEV";

        /// <summary>
        /// The three Iq names, together with DataType and the Meas/Ref pairs for FEC and L1 data,
        /// are identifier-equal strings. MeasFECData and RefFECData share one FECDataLen constant,
        /// but there is no matching length constant for the L1 pair.
        /// </summary>
        public const string IqRawData = "IqRawData";
        public const string IqSpecialRef = "IqSpecialRef";
        public const string IqRef = "IqRef";
        public const string IqMeas = "IqMeas";
        public const string DataType = "DataType";
        public const string MeasFECData = "MeasFECData";
        public const string RefFECData = "RefFECData";
        public const string FECDataLen = "FECDataLen";
        public const string MeasL1Data = "MeasL1Data";
        public const string RefL1Data = "RefL1Data";

        public const string EVMvsCarrier = "EVMvsCarrier";
        public const string MERvsCarrier = "MERvsCarrier";
        public const string AmpvsCarrier = "AmpvsCarrier"; 
        public const string PhasevsCarrier = "PhasevsCarrier";
        public const string GDvsCarrier = "GDvsCarrier";
        public const string AmpvsTime = "AmpvsTime";
        public const string AmpvsCarrier2 = "AmpvsCarrier2";
        public const string PhasevsCarrier2 = "PhasevsCarrier2";
        public const string GDvsCarrier2 = "GDvsCarrier2";
        public const string AmpvsTime2 = "AmpvsTime2";

        public const string MERvsTime = "MERvsTime";
        public const string MERXTime = "MERXTime";
        public const string MERvsCarrierOneSym = "MERvsCarrierOneSym";

        /// <summary>
        /// The three accumulated values end in "_Accumulated" with an underscore.
        /// MERCountV_Accumulated has no non-accumulated counterpart in this class.
        /// </summary>
        public const string DataMERV_Accumulated = "DataMERV_Accumulated";
        public const string DataPeakMERV_Accumulated = "DataPeakMERV_Accumulated";
        public const string MERCountV_Accumulated = "MERCountV_Accumulated";


        public const string L1PreOriginalBits = "L1PreOriginalBits";
        public const string L1PostOriginalBits = "L1PostOriginalBits";
        
        public const string MeasReadFetch = "MeasReadFetch";
        /// <summary>
        /// Unlike its neighbour, whose value matches its identifier, this value contains slashes
        /// and spaces and does not resemble the identifier text.
        /// </summary>
        public const string MeasReadFetchInvalidResults = "MEAS/READ/FETC Invalid Results";
        
        /// <summary>
        /// Most X-axis views here have a group of four: RefValue, ScaleDiv, RefPosition and
        /// AutoScaling, each followed by the view suffix. XScaleTypeForCirView stands alone, and
        /// MERVsFreq has only RefValue and ScaleDiv.
        /// </summary>
        public const string XScaleType = "XScaleType";
        public const string XScaleTypeForCirView = "XScaleTypeForCirView";
        public const string XRefValueMERVsFreq = "XRefValueMERVsFreq";
        public const string XScaleDivMERVsFreq = "XScaleDivMERVsFreq";          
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

        /// <summary>
        /// AmpVsDistance has only the RefValue and ScaleDiv strings, while MERVsTime below has the
        /// full group of four. Code looping over all four prefixes for a view must skip the ones
        /// that are not defined.
        /// </summary>
        public const string XRefValueAmpVsDistance = "XRefValueAmpVsDistance";
        public const string XScaleDivAmpVsDistance = "XScaleDivAmpVsDistance";
        public const string XRefValueMERVsTime = "XRefValueMERVsTime";          
        public const string XScaleDivMERVsTime = "XScaleDivMERVsTime";          
        public const string XRefPositionMERVsTime = "XRefPositionMERVsTime";    
        public const string XAutoScalingMERVsTime = "XAutoScalingMERVsTime";  

        public const string YScaleType = "YScaleType";
        public const string YRefValueLinEVMVsSubcarr = "YRefValueLinEVMVsSubcarr";
        public const string YScaleDivLinEVMVsSubcarr = "YScaleDivLinEVMVsSubcarr";
        public const string YRefValueLogMERVsSubcarr = "YRefValueLogMERVsSubcarr";
        public const string YScaleDivLogMERVsSubcarr = "YScaleDivLogMERVsSubcarr";
        public const string YRefPositionLogMERVsSubcarr = "YRefPositionLogMERVsSubcarr";
        public const string YAutoScalingLogMERVsSubcarr = "YAutoScalingLogMERVsSubcarr";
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
        public const string YRefValueLogMERVsTime = "YRefValueLogMERVsTime";
        public const string YScaleDivLogMERVsTime = "YScaleDivLogMERVsTime";
        public const string YRefPositionLogMERVsTime = "YRefPositionLogMERVsTime";
        public const string YAutoScalingLogMERVsTime = "YAutoScalingLogMERVsTime";

        /// <summary>
        /// YScalePerDivisionMag and YScalePerDivisionIQ follow neither the RefValue/ScaleDiv naming
        /// nor the Lin/Log pattern above.
        /// </summary>
        public const string YScalePerDivisionMag = "YScalePerDivisionMag";
        public const string YScalePerDivisionIQ = "YScalePerDivisionIQ";          
    
        //Display View
        public const string DispViewType = "DispViewType";
        /// <summary>
        /// DispViewTypeNum is a separate value from DispViewType and is not formed from it by any
        /// shared rule beyond the appended "Num".
        /// </summary>
        public const string DispViewTypeNum = "DispViewTypeNum";
        public const string Aperture = "Aperture";
        /// <summary>
        /// GraticuleOn's value begins with "Evm" and contains spaces, and BarGraphOn's value also
        /// contains spaces. Neither matches its identifier.
        /// </summary>
        public const string GraticuleOn = "Evm Graticule On";
        public const string BarGraphOn = "Bar Graph On";

        /// <summary>
        /// The three WindowFocus values differ only in their suffix after the underscore.
        /// </summary>
        public const string WindowFocus_IQ = "WindowFocus_IQ";
        public const string WindowFocus_FR = "WindowFocus_FR";
        public const string WindowFocus_IR = "WindowFocus_IR";

        public const string LimitTest = "LimitTest";

        /// <summary>
        /// StartCarrNum and StopCarrNum are a matched pair of identifier-equal strings.
        /// </summary>
        public const string StartCarrNum = "StartCarrNum";
        public const string StopCarrNum = "StopCarrNum";

        public const string PLPID = "PLPID";
        public const string PLPIndex = "PLPIndex";
        /// <summary>
        /// There are four constellation flags, one each for the Data, Pilot, L1Pre and L1Post
        /// prefixes, all ending "ConstlnFlag".
        /// </summary>
        public const string DataConstlnFlag = "DataConstlnFlag";
        public const string PilotConstlnFlag = "PilotConstlnFlag";
        public const string L1PreConstlnFlag = "L1PreConstlnFlag";
        public const string L1PostConstlnFlag = "L1PostConstlnFlag";

        public const string MISODispType = "MISODispType";
        public const string TPSOriginalBits = "TPSOriginalBits";

        public const string MERvsTimeState = "MERvsTimeState";
        public const string MERvsTimeInterval = "MERvsTimeInterval";
        public const string MERvsTimePointNumSetup = "MERvsTimePointNumSetup";
        public const string MERvsTimeLimit = "MERvsTimeLimit";
        public const string MERLimitLineState = "MERLimitLineState";
        public const string MERTotalNum = "MERTotalNum";
        public const string MERMonitorTime = "MERMonitorTime";
        public const string MEROverflowFlag = "MEROverflowFlag";
        public const string MERMonitorAutoStart = "MERMonitorAutoStart";
        public const string MaxRawDataFileNum = "MaxRawDataFileNum";
        public const string DeleteAllRawDataFileFlag = "DeleteAllRawDataFileFlag";

        public const string MERTotalTime_D = "MERTotalTime_D";
        public const string MERTotalTime_H = "MERTotalTime_H";
        public const string MERTotalTime_M = "MERTotalTime_M";
        public const string MERTotalTime_S = "MERTotalTime_S";
        public const string MERFailedPoints = "MERFailedPoints";
        public const string MERTotalPoints = "MERTotalPoints";

        /// <summary>
        /// These three Divi values are identifier-equal strings with no NAvg or other variants.
        /// </summary>
        public const string DiviPreVitBer = "DiviPreVitBer";
        public const string DiviPreRsBer = "DiviPreRsBer";
        public const string DiviPostRsBer = "DiviPostRsBer";

        /// <summary>
        /// The three marker constants share the "MarkerX" prefix and differ only in the trailing
        /// word.
        /// </summary>
        public const string MarkerXSubCarrier = "MarkerXSubCarrier";
        public const string MarkerXDateTime = "MarkerXDateTime";
        public const string MarkerXDataCount = "MarkerXDataCount";

        public const string AdcDitherState = "AdcDitherState";

     }
}
