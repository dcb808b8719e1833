/*
 * Defines one class of public string constants that supply fixed text identifiers for the
 * measurement's parameters, result values, column headers, traces, signals, peak-reference labels
 * and DepInfo entries. There are no methods, instances or mutable state, and no call order to
 * respect. Referring to these fields instead of repeating the literals keeps each text in a single
 * place. Most values equal their field names letter for letter, but a few carry spaces, prefixes,
 * suffixes or a dropped underscore, and any code that compares text sees the value, not the name.
 * Being const, every value is compiled into each assembly that references it, so a changed value
 * reaches that assembly only when it is rebuilt.
 */
namespace BriroDor.Measurements.Sem
{
	/// <summary>
	/// Contains only const string fields, so every member is read through the type, as
	/// SemNameStrings.MeasType, and nothing here depends on another member or on when it is read.
	/// </summary>
	public class SemNameStrings
	{
        //----------------------------------
        // Measurement parameters
        //----------------------------------
        public const string SemAverageState             = "SemAverageState";
        /// <summary>
        /// Each value in this first group repeats its field name exactly. A text met at run time,
        /// such as "SemAverageNumber", therefore maps straight back to the field of the same name;
        /// the first exceptions come with the fail-mask texts a few entries down.
        /// </summary>
        public const string SemAverageNumber            = "SemAverageNumber";
        public const string SemAverageCounter           = "SemAverageCounter";
        public const string SemAveragePercentage        = "SemAveragePercentage";
        /// <summary>
        /// Averaging type is split into a Ref identifier and an Offset identifier. The DepInfo
        /// section carries the same split through its RefCh and Offset suffixes and its
        /// RefAverageTypeDepInfo and OffsetAverageTypeDepInfo entries.
        /// </summary>
        public const string RefAverageType              = "RefAverageType";
        public const string OffsetAverageType           = "OffsetAverageType";
        public const string MeasType                    = "MeasType";
        public const string OffsetSelection             = "OffsetSelection";
        public const string RrcFilter                   = "RrcFilter";
        public const string FilterAlpha                 = "FilterAlpha";
        /// <summary>
        /// FailMask is followed by four texts. Absolute and Relative hold values equal to their
        /// names, while the two combined forms hold spaced values that differ from their field
        /// names.
        /// </summary>
        public const string FailMask                    = "FailMask";
        public const string Absolute                    = "Absolute";
        public const string Relative                    = "Relative";
        /// <summary>
        /// The value is "Abs AND Rel", with spaces and an uppercase AND. A comparison against the
        /// bare text "AbsANDRel" would not match it.
        /// </summary>
        public const string AbsANDRel                   = "Abs AND Rel";
        /// <summary>
        /// Same pattern: the field AbsORRel holds "Abs OR Rel". The first four characters, "Abs ",
        /// are the same in both combined values, so only a comparison past the fourth character
        /// tells them apart.
        /// </summary>
        public const string AbsORRel                    = "Abs OR Rel";
		/// <summary>
		/// Channel and offset detectors each have three identifiers: the detector, its state and
		/// its preset value. That makes six here, and each of the two detectors also has a DepInfo
		/// and an AutoDepInfo entry further down.
		/// </summary>
		public const string ChannelDetector				= "ChannelDetector";
        public const string OffsetDetector              = "OffsetDetector";
        public const string ChannelDetectorState        = "ChannelDetectorState";
        public const string OffsetDetectorState         = "OffsetDetectorState";
        public const string ChannelDetectorPresetValue  = "ChannelDetectorPresetValue";
        public const string OffsetDetectorPresetValue   = "OffsetDetectorPresetValue";
        public const string SweepTypeRule               = "SweepTypeRule";
        public const string ViewSelection               = "ViewSelection";
        public const string ViewNumSelection            = "ViewNumSelection";
        /// <summary>
        /// Of the four XScale identifiers, only RefPos and Auto have DepInfo partners in this class
        /// (XScaleRefPosDepInfo and XScaleAutoDepInfo). RefFreq and PerDiv have none.
        /// </summary>
        public const string XScaleRefFreq               = "XScaleRefFreq";
        public const string XScalePerDiv                = "XScalePerDiv";
        public const string XScaleRefPos                = "XScaleRefPos";
        public const string XScaleAuto                  = "XScaleAuto";
        public const string ViewCenterFreq              = "ViewCenterFreq";
        public const string ViewSpan                    = "ViewSpan";
        public const string LimitLine                   = "LimitLine";
        public const string FrequencyExpression         = "FrequencyExpression";
        public const string YAmplitudeUnit              = "YAmplitudeUnit";
		public const string GateViewYRefValue			= "GateViewYRefValue";
        public const string YAutoScaling                = "YAutoScaling";
        /// <summary>
        /// There are three trace-data identifiers, one for the average and one for each limit kind.
        /// They follow the same absolute/relative split as the fail-mask texts above.
        /// </summary>
        public const string AverageTraceData            = "AverageTraceData";
        public const string AbsoluteLimitTraceData      = "AbsoluteLimitTraceData";
        public const string RelativeLimitTraceData      = "RelativeLimitTraceData";
        public const string MechAttenStepSizeEnum       = "MechAttenStepSizeEnum";

        /// <summary>
        /// The Chan group names single values for the channel. Their offset counterparts below come
        /// as BTS and MS pairs, usually with a ListArray identifier as well, instead of one value
        /// each.
        /// </summary>
        public const string ChanIntegBW                 = "ChanIntegBW";
        public const string ChanSpan                    = "ChanSpan";
        public const string ChanSweepTime               = "ChanSweepTime";
        /// <summary>
        /// Sweep-time limit, FFT-time limit and estimated FFT time are three separate identifiers.
        /// The offsets repeat the same trio per side (OffsetSweepTimeLimitBTS,
        /// OffsetFftTimeLimitBTS, OffsetEstimatedFftTimeBTS and their MS forms), and none of the
        /// three has a ListArray form.
        /// </summary>
        public const string ChanSweepTimeLimit          = "ChanSweepTimeLimit";
        public const string ChanFftTimeLimit            = "ChanFftTimeLimit";
        public const string ChanEstimatedFftTime        = "ChanEstimatedFftTime";
        /// <summary>
        /// Each bandwidth, ratio or sweep value is paired with an Auto flag under its own name:
        /// ChanResBW with ChanResBWAuto, ChanVideoBW with ChanVideoBWAuto, and so on. The flag and
        /// the value are therefore two entries, not one.
        /// </summary>
        public const string ChanSweepTimeAuto           = "ChanSweepTimeAuto";
        public const string ChanResBW                   = "ChanResBW";
        public const string ChanResBWAuto               = "ChanResBWAuto";
        public const string ChanFilterType              = "ChanFilterType";
        public const string ChanVideoBW                 = "ChanVideoBW";
        public const string ChanVideoBWAuto             = "ChanVideoBWAuto";
        public const string ChanVbwRbwRatio             = "ChanVbwRbwRatio";
        public const string ChanVbwRbwRatioAuto         = "ChanVbwRbwRatioAuto";
        public const string ChanSweepTypeAuto           = "ChanSweepTypeAuto";
        /// <summary>
        /// There are two RBW shape identifiers, one for the plain view and one for the gate view.
        /// </summary>
        public const string SemRbwShape                 = "SemRbwShape";
        public const string SemGateViewRbwShape         = "SemGateViewRbwShape";
        /// <summary>
        /// NonContiguousMeasRegion has a DepInfo partner of the same stem,
        /// NonContiguousMeasRegionDepInfo, in the DepInfo section.
        /// </summary>
        public const string NonContiguousMeasRegion     = "NonContiguousMeasRegion";
        /// <summary>
        /// ChanLOMode and ChanLOModeFft are separate identifiers. The offsets carry the same pair
        /// as per-side arrays (OffsetLOModeArrayBTS, OffsetLOModeFftArrayBTS and their MS forms),
        /// with no ListArray entry.
        /// </summary>
        public const string ChanLOMode					= "ChanLOMode";
        public const string ChanLOModeFft               = "ChanLOModeFft";

        public const string LimitState                  = "LimitState";
        /// <summary>
        /// LimitStateDepInfo sits among the settings rather than in the DepInfo section, yet
        /// follows the same name-plus-DepInfo pattern as LimitState.
        /// </summary>
        public const string LimitStateDepInfo           = "LimitStateDepInfo";
        public const string IsMeasRestart               = "IsMeasRestart";

        /// <summary>
        /// Two segments each get a power identifier and a PSD identifier, numbered 1 and 2 in both
        /// name and value.
        /// </summary>
        public const string WlanTwo80MChanPowerSegment1 = "WlanTwo80MChanPowerSegment1";
        public const string WlanTwo80MChanPsdSegment1   = "WlanTwo80MChanPsdSegment1";   
        public const string WlanTwo80MChanPowerSegment2 = "WlanTwo80MChanPowerSegment2";
        public const string WlanTwo80MChanPsdSegment2   = "WlanTwo80MChanPsdSegment2"; 
        /// <summary>
        /// The field is Two80MHzMask, but its value is "Two80MHzMaskState", with a State suffix.
        /// Code that matches on text must use the suffixed form.
        /// </summary>
        public const string Two80MHzMask = "Two80MHzMaskState";
        public const string LimitStandard = "LimitStandard";

		/// <summary>
		/// The auto-level identifiers mix naming styles: some end in ForAutoLevel, others start
		/// with Is or Estimate. A search for "AutoLevel" finds only part of the group.
		/// </summary>
		public const string HoldOffPointForAutoLevel = "HoldOffPointForAutoLevel";
		public const string SymbolOrChipNumberForAutoLevel = "SymbolOrChipNumberForAutoLevel";
		public const string EstimateTriggerLevel = "EstimateTriggerLevel";
        public const string IsAutoLevelingRequired      = "IsAutoLevelingRequired";
        public const string PeakLevelForAutoLevel       = "PeakLevelForAutoLevel";
        public const string EstimateBurstLength         = "EstimateBurstLength";
        public const string IsDialogBoxPopUpDuringLeveling = "IsDialogBoxPopUpDuringLeveling";
        public const string IsDigitalVideoSemMeasRestart  = "IsDigitalVideoSemMeasRestart";

        /// <summary>
        /// PowerReference, PSDReference and PeakReference are compact identifiers. The spaced texts
        /// under Peak info, such as "Total Power Ref" and "PSD Ref", are separate strings, so the
        /// two sets never compare equal.
        /// </summary>
        public const string PowerReference              = "PowerReference";
        public const string PSDReference                = "PSDReference";
        public const string PeakReference               = "PeakReference";
        public const string ChanPwrRefAuto              = "ChanPwrRefAuto";

        /// <summary>
        /// OffsetState is the first offset setting in the BTS, MS and ListArray shape that the
        /// following groups repeat.
        /// </summary>
        public const string OffsetStateBTS              = "OffsetStateBTS";  
        public const string OffsetStateMS               = "OffsetStateMS";   
        /// <summary>
        /// Unlike every other ListArray field, this value carries an "m_" prefix.
        /// OffsetStateListArray holds "m_OffsetStateListArray", so its text and its name differ by
        /// those two characters.
        /// </summary>
        public const string OffsetStateListArray        = "m_OffsetStateListArray";            

        /// <summary>
        /// The offset settings from here on follow one pattern: a BTS identifier, an MS identifier
        /// and usually a ListArray identifier for the same setting. For start frequency that is
        /// OffsetStartFrequencyBTS, OffsetStartFrequencyMS and OffsetStartFrequencyListArray, and a
        /// new setting in the same shape adds all three.
        /// </summary>
        public const string OffsetStartFrequencyBTS     = "OffsetStartFrequencyBTS";  
        public const string OffsetStartFrequencyMS      = "OffsetStartFrequencyMS";   
        public const string OffsetStartFrequencyListArray = "OffsetStartFrequencyListArray"; 
        public const string OffsetStopFrequencyBTS      = "OffsetStopFrequencyBTS";   
        public const string OffsetStopFrequencyMS       = "OffsetStopFrequencyMS";    
        public const string OffsetStopFrequencyListArray= "OffsetStopFrequencyListArray";     
        /// <summary>
        /// StartAndStopOffsetFreq is a single identifier with no side suffix and no ListArray form,
        /// unlike the start and stop entries around it.
        /// </summary>
        public const string StartAndStopOffsetFreq      = "StartAndStopOffsetFreq";

        public const string OffsetRelativeAttenuationBTS   = "OffsetRelativeAttenuationBTS";  
        public const string OffsetRelativeAttenuationMS    = "OffsetRelativeAttenuationMS";   
        public const string OffsetRelativeAttenuationListArray= "OffsetRelativeAttenuationListArray";   
        public const string OffsetSideBTS               = "OffsetSideBTS"; 
        public const string OffsetSideMS                = "OffsetSideMS"; 
        public const string OffsetSideListArray         = "OffsetSideListArray";
      
        public const string OffsetSweepTimeBTS          = "OffsetSweepTimeBTS";  
        public const string OffsetSweepTimeMS           = "OffsetSweepTimeMS";   
        public const string OffsetSweepTimeListArray    = "OffsetSweepTimeListArray";   
        public const string OffsetSweepTimeLimitBTS     = "OffsetSweepTimeLimitBTS";  
        public const string OffsetSweepTimeLimitMS      = "OffsetSweepTimeLimitMS";   
        public const string OffsetFftTimeLimitBTS       = "OffsetFftTimeLimitBTS";  
        public const string OffsetFftTimeLimitMS        = "OffsetFftTimeLimitMS";   
        public const string OffsetEstimatedFftTimeBTS   = "OffsetEstimatedFftTimeBTS";  
        public const string OffsetEstimatedFftTimeMS    = "OffsetEstimatedFftTimeMS";   
        /// <summary>
        /// The sweep-time Auto flag follows the full triple pattern, while the limit and
        /// estimated-time entries above it stop at BTS and MS.
        /// </summary>
        public const string OffsetSweepTimeAutoBTS      = "OffsetSweepTimeAutoBTS";  
        public const string OffsetSweepTimeAutoMS       = "OffsetSweepTimeAutoMS";   
        public const string OffsetSweepTimeAutoListArray= "OffsetSweepTimeAutoListArray";  

        public const string OffsetResolutionBWBTS       = "OffsetResolutionBWBTS";   
        public const string OffsetResolutionBWMS        = "OffsetResolutionBWMS";    
        public const string OffsetResolutionBWListArray = "OffsetResolutionBWListArray";    
        public const string OffsetResolutionBWAutoBTS   = "OffsetResolutionBWAutoBTS";   
        public const string OffsetResolutionBWAutoMS    = "OffsetResolutionBWAutoMS";    
        public const string OffsetResolutionBWAutoListArray= "OffsetResolutionBWAutoListArray";   
        /// <summary>
        /// The RBW filter type has BTS and MS forms but no ListArray form.
        /// OffsetResolutionBWFilterTypeAutoSenseToGaussian is a single identifier with no side
        /// suffix at all.
        /// </summary>
        public const string OffsetResolutionBWFilterTypeBTS = "OffsetResolutionBWFilterTypeBTS";  
        public const string OffsetResolutionBWFilterTypeMS = "OffsetResolutionBWFilterTypeMS";  
        public const string OffsetResolutionBWFilterTypeAutoSenseToGaussian = "OffsetResolutionBWFilterTypeAutoSenseToGaussian";        

        /// <summary>
        /// Sweep type and its Auto flag come only as BTS and MS pairs, with no ListArray
        /// identifier.
        /// </summary>
        public const string OffsetSweepTypeBTS          = "OffsetSweepTypeBTS";  
        public const string OffsetSweepTypeMS           = "OffsetSweepTypeMS";   
        public const string OffsetSweepTypeAutoBTS      = "OffsetSweepTypeAutoBTS";  
        public const string OffsetSweepTypeAutoMS       = "OffsetSweepTypeAutoMS"; 

        /// <summary>
        /// Measurement bandwidth, video bandwidth and the VBW/RBW ratio each have a full triple.
        /// Video bandwidth and the ratio also have an Auto triple.
        /// </summary>
        public const string OffsetMeasBWBTS             = "OffsetMeasBWBTS";   
        public const string OffsetMeasBWMS              = "OffsetMeasBWMS";    
        public const string OffsetMeasBWListArray       = "OffsetMeasBWListArray";   

        public const string OffsetVideoBWBTS            = "OffsetVideoBWBTS";   
        public const string OffsetVideoBWMS             = "OffsetVideoBWMS";    
        public const string OffsetVideoBWListArray      = "OffsetVideoBWListArray";   
        public const string OffsetVideoBWAutoBTS        = "OffsetVideoBWAutoBTS";   
        public const string OffsetVideoBWAutoMS         = "OffsetVideoBWAutoMS";    
        public const string OffsetVideoBWAutoListArray  = "OffsetVideoBWAutoListArray"; 

        public const string OffsetVbwRbwRatioBTS        = "OffsetVbwRbwRatioBTS";   
        public const string OffsetVbwRbwRatioMS         = "OffsetVbwRbwRatioMS";    
        public const string OffsetVbwRbwRatioListArray  = "OffsetVbwRbwRatioListArray";   
        public const string OffsetVbwRbwRatioAutoBTS    = "OffsetVbwRbwRatioAutoBTS";   
        public const string OffsetVbwRbwRatioAutoMS     = "OffsetVbwRbwRatioAutoMS";    
        public const string OffsetVbwRbwRatioAutoListArray  = "OffsetVbwRbwRatioAutoListArray"; 

        public const string OffsetLOModeArrayBTS  = "OffsetLOModeArrayBTS";
        public const string OffsetLOModeArrayMS   = "OffsetLOModeArrayMS";
        public const string OffsetLOModeFftArrayBTS = "OffsetLOModeFftArrayBTS";
        public const string OffsetLOModeFftArrayMS  = "OffsetLOModeFftArrayMS";

        /// <summary>
        /// Limit identifiers split into absolute and relative. Each has a start, a stop and a stop
        /// Auto flag, every one in BTS, MS and ListArray form, and there is no Auto flag for the
        /// start.
        /// </summary>
        public const string OffsetLimitAbsStartBTS      = "OffsetLimitAbsStartBTS";   
        public const string OffsetLimitAbsStartMS       = "OffsetLimitAbsStartMS";  
        public const string OffsetLimitAbsStartListArray= "OffsetLimitAbsStartListArray";  
        public const string OffsetLimitAbsStopBTS       = "OffsetLimitAbsStopBTS";   
        public const string OffsetLimitAbsStopMS        = "OffsetLimitAbsStopMS";  
        public const string OffsetLimitAbsStopListArray = "OffsetLimitAbsStopListArray";   
        public const string OffsetLimitAbsStopAutoBTS   = "OffsetLimitAbsStopAutoBTS";    
        public const string OffsetLimitAbsStopAutoMS    = "OffsetLimitAbsStopAutoMS";  
        public const string OffsetLimitAbsStopAutoListArray = "OffsetLimitAbsStopAutoListArray";   
        public const string OffsetLimitRelStartBTS      = "OffsetLimitRelStartBTS";   
        public const string OffsetLimitRelStartMS       = "OffsetLimitRelStartMS";   
        public const string OffsetLimitRelStartListArray= "OffsetLimitRelStartListArray";   
        public const string OffsetLimitRelStopBTS       = "OffsetLimitRelStopBTS";   
        public const string OffsetLimitRelStopMS        = "OffsetLimitRelStopMS";    
        public const string OffsetLimitRelStopListArray = "OffsetLimitRelStopListArray";   
        public const string OffsetLimitRelStopAutoBTS   = "OffsetLimitRelStopAutoBTS";   
        public const string OffsetLimitRelStopAutoMS    = "OffsetLimitRelStopAutoMS";    
        public const string OffsetLimitRelStopAutoListArray = "OffsetLimitRelStopAutoListArray";       
        /// <summary>
        /// The limit fail mask has the full triple, like the limit values above it.
        /// </summary>
        public const string OffsetLimitFailMaskBTS      = "OffsetLimitFailMaskBTS";   
        public const string OffsetLimitFailMaskMS       = "OffsetLimitFailMaskMS";    
        public const string OffsetLimitFailMaskListArray= "OffsetLimitFailMaskListArray"; 
        /// <summary>
        /// OffsetFreqDefineArray is a single identifier for both sides; its DepInfo partner
        /// OffsetFreqDefineArrayDepInfo is also unsided.
        /// </summary>
        public const string OffsetFreqDefineArray       = "OffsetFreqDefineArray";      
        /// <summary>
        /// The uncal entries are named as arrays per side, like the LO-mode arrays, and have no
        /// ListArray form.
        /// </summary>
        public const string OffsetMeasUncalArrayBTS     = "OffsetMeasUncalArrayBTS";   
        public const string OffsetMeasUncalArrayMS      = "OffsetMeasUncalArrayMS";   
        
        // Measurements IDS
        public const string InnerPrefix                 = "Inner";
        /// <summary>
        /// InnerPrefix, just above, holds "Inner". That is also how InnerCumulateMaskEnable and
        /// InnerCumulateMaskStopFreq begin, along with their DepInfo entries, so a StartsWith check
        /// on "Inner" also matches those four texts.
        /// </summary>
        public const string CarrierTotalPwrRefLevel     = "CarrierTotalPwrRefLevel";        
        public const string CarrierTotalPwrRefSumLevel  = "CarrierTotalPwrRefSumLevel";        
        /// <summary>
        /// The min-margin identifiers share the OffsetMinMargin stem. A StartsWith check on
        /// "OffsetMinMargin" matches all four of them, and one on "OffsetMinMarginLevel" matches
        /// both the level and the level-ratio texts.
        /// </summary>
        public const string OffsetMinMargin             = "OffsetMinMargin";        
        public const string OffsetMinMarginLevel        = "OffsetMinMarginLevel";        
        public const string OffsetMinMarginLevelRatio   = "OffsetMinMarginLevelRatio";        
        public const string OffsetMinMarginFrequency    = "OffsetMinMarginFrequency";         
        public const string OffsetPassFail              = "OffsetPassFail";        
        /// <summary>
        /// Among these result identifiers, only the integration bandwidth has BTS and MS forms. The
        /// other offset results are one identifier each.
        /// </summary>
        public const string OffsetIntegBWBTS            = "OffsetIntegBWBTS";        
        public const string OffsetIntegBWMS             = "OffsetIntegBWMS";        
        public const string OffsetIntegLevel            = "OffsetIntegLevel";        
        public const string OffsetPSD                   = "OffsetPSD";        
        public const string OffsetPeakRatio             = "OffsetPeakRatio";        
        public const string OffsetIntegRatio            = "OffsetIntegRatio";        
        public const string OffsetPSDRatio              = "OffsetPSDRatio";        
        /// <summary>
        /// There are three pass/fail identifiers, one for status, one for SCPI and one for the
        /// total, alongside the per-offset OffsetPassFail above.
        /// </summary>
        public const string PassFailStatus              = "PassFailStatus";    
        public const string PassFailSCPI                = "PassFailSCPI";    
        public const string PassFailTotal               = "PassFailTotal";        

        //Data Exchange ID string
        public const string ColumnHeader1           = "ColumnHeader1";
        /// <summary>
        /// ColumnHeader1 through ColumnHeader5 differ only in their final digit. A header text
        /// built as "ColumnHeader" plus an index matches one of these values only for indices 1 to
        /// 5.
        /// </summary>
        public const string ColumnHeader2           = "ColumnHeader2";
        public const string ColumnHeader3           = "ColumnHeader3";
        public const string ColumnHeader4           = "ColumnHeader4"; 
        public const string ColumnHeader5           = "ColumnHeader5";
        
        //----------------------------------
        // Measurement result data
        //---------------------------------- 
        public const string XIndexTraceArray      = "XIndexTraceArray";
        /// <summary>
        /// The zero-span traces come as a data trace, a sync trace and an x-index trace, next to
        /// the XIndexTraceArray just above them.
        /// </summary>
        public const string ZeroSpanTrace         = "ZeroSpanTrace";
        public const string ZeroSpanSyncTrace     = "ZeroSpanSyncTrace";
        public const string ZeroSpanXIndexTrace   = "ZeroSpanXIndexTrace";


        //----------------------------------
        // Measurement signals
        //----------------------------------  
        public const string ResultDataReady         = "ResultDataReady";
        /// <summary>
        /// These signal identifiers name flags and states by text; their values equal their field
        /// names, like most of the class.
        /// </summary>
        public const string PartialUpdateNeeded     = "PartialUpdateNeeded";
        public const string YRefUpdateNeeded        = "YRefUpdateNeeded";
        public const string NeedDisplayUpdate       = "NeedDisplayUpdate";
        public const string MeasUncalState          = "MeasUncalState";
        public const string UnitConversionForYAxisUnit="UnitConversionForYAxisUnit";
        //----------------------------------
        //public constants
        //----------------------------------                                                 
        public const string MeasMode                = "MeasMode";
		/// <summary>
		/// RadioDeviceIndex has a DepInfo partner, RadioDeviceIndexDepInfo. The separate
		/// RadioDeviceDepInfo has no plain RadioDevice setting in this class.
		/// </summary>
		public const string RadioDeviceIndex		= "RadioDeviceIndex";

		public const string CoptMsToBts				= "CoptMsToBts";
		/// <summary>
		/// Both auto-attenuation identifiers carry a "SEMask_" prefix in their values that the
		/// field names lack. EnforceAutoAtten holds "SEMask_EnforceAutoAtten", so its text differs
		/// from the bare stem "EnforceAutoAtten".
		/// </summary>
		public const string EnforceAutoAtten		= "SEMask_EnforceAutoAtten";
		public const string IsAutoAttenEnabled		= "SEMask_IsAutoAttenEnabled";

		public const string ResultTraceArray		= "ResultTraceArray";

        /// <summary>
        /// MaxSpanUpperSide has no lower-side counterpart here, while the active stop frequency has
        /// both a lower-side and an upper-side identifier.
        /// </summary>
        public const string MaxSpanUpperSide                = "MaxSpanUpperSide";
        public const string MaxActiveStopFreqInLowerSide    = "MaxActiveStopFreqInLowerSide";
        public const string MaxActiveStopFreqInUpperSide    = "MaxActiveStopFreqInUpperSide";



		/// <summary>
		/// These end in mixed-case Bts and Ms, matching the DepInfo names, rather than the
		/// uppercase BTS and MS used by the offset settings.
		/// </summary>
		public const string SweepPointsBts          = "SweepPointsBts";
		public const string SweepPointsMs           = "SweepPointsMs";

        /// <summary>
        /// The gate-delay reference has one channel identifier and two offset identifiers. The
        /// base-side one ends in BS, not the BTS used elsewhere in the class.
        /// </summary>
        public const string GateDelayReferenceChannel="GateDelayReferenceChannel";
        public const string GateDelayReferenceOffsetBS="GateDelayReferenceOffsetBS";
        public const string GateDelayReferenceOffsetMS="GateDelayReferenceOffsetMS";



        //----------------------------------
        // Peak info
        //----------------------------------
        public const string TotalPowerRef           = "Total Power Ref";    
        /// <summary>
        /// These values contain spaces and are not the field names. SpectrumPeakRef ("Spectrum Peak
        /// Ref") and SpectrumPkRef ("Spectrum Pk Ref") differ only in Peak versus Pk, so the two
        /// spellings exist as separate texts.
        /// </summary>
        public const string PSDRef                  = "PSD Ref";    
        public const string SpectrumPeakRef         = "Spectrum Peak Ref";    
        public const string SpectrumPkRef           = "Spectrum Pk Ref";    
        /// <summary>
        /// These are the same labels without the Ref suffix, and Ref on its own is a separate
        /// entry.
        /// </summary>
        public const string TotalPower              = "Total Power";    
        public const string PSD                     = "PSD";    
        public const string SpectrumPeak            = "Spectrum Peak";    
        public const string Ref                     = "Ref";    


        //----------------------------------
        // DepInfo
        //----------------------------------  
        public const string MeasTypeDepInfo                     = "MeasTypeDepInfo";
        /// <summary>
        /// Most DepInfo identifiers pair with a setting above through the DepInfo suffix, for
        /// example MeasType with MeasTypeDepInfo. In this section the value still equals the field
        /// name except where noted.
        /// </summary>
        public const string RrcFilterDepInfo                    = "RrcFilterDepInfo";
        public const string FilterAlphaDepInfo                  = "FilterAlphaDepInfo";
        /// <summary>
        /// TotalSpanDepInfo has no plain TotalSpan setting in this class.
        /// </summary>
        public const string TotalSpanDepInfo                    = "TotalSpanDepInfo";
		public const string RadioDeviceIndexDepInfo				= "RadioDeviceIndexDepInfo";
		public const string RadioDeviceDepInfo					= "RadioDeviceDepInfo";
        public const string SweepTypeRuleDepInfo                = "SweepTypeRuleDepInfo";
        public const string AverageNumberDepInfo                = "AverageNumberDepInfo";
        public const string AverageStateDepInfo                 = "AverageStateDepInfo";
        public const string RefAverageTypeDepInfo               = "RefAverageTypeDepInfo";
        public const string OffsetAverageTypeDepInfo            = "OffsetAverageTypeDepInfo";
        /// <summary>
        /// Of these four stems, only ChanPwrRefAuto also occurs as a setting (ChanPwrRefAuto).
        /// ChanPwrRef, ChanPSDRef and ChanPeakRef do not appear without the DepInfo suffix here.
        /// </summary>
        public const string ChanPwrRefDepInfo                   = "ChanPwrRefDepInfo";
        public const string ChanPSDRefDepInfo                   = "ChanPSDRefDepInfo";
        public const string ChanPeakRefDepInfo                  = "ChanPeakRefDepInfo";
        public const string ChanPwrRefAutoDepInfo               = "ChanPwrRefAutoDepInfo";
		public const string ChannelDetectorDepInfo				= "ChannelDetectorDepInfo";
        /// <summary>
        /// There is no ChannelDetectorAuto or OffsetDetectorAuto setting in this class. The Auto
        /// forms exist only as DepInfo texts.
        /// </summary>
        public const string ChannelDetectorAutoDepInfo          = "ChannelDetectorAutoDepInfo";
        public const string OffsetDetectorDepInfo               = "OffsetDetectorDepInfo";
        public const string OffsetDetectorAutoDepInfo           = "OffsetDetectorAutoDepInfo";
        /// <summary>
        /// The RBW, VBW, ratio, acquisition-span, sweep-time, sweep-point and sweep-type DepInfo
        /// identifiers come in sets of four: Bts or Ms crossed with RefCh or Offset.
        /// RbwDepInfo_BtsRefCh, _BtsOffset, _MsRefCh and _MsOffset form one such set, and each set
        /// keeps all four members.
        /// </summary>
        public const string RbwDepInfo_BtsRefCh                 = "RbwDepInfo_BtsRefCh";
        public const string RbwDepInfo_BtsOffset                = "RbwDepInfo_BtsOffset";
        public const string RbwDepInfo_MsRefCh                  = "RbwDepInfo_MsRefCh";
        public const string RbwDepInfo_MsOffset                 = "RbwDepInfo_MsOffset";
        public const string RbwAutoDepInfo_BtsRefCh             = "RbwAutoDepInfo_BtsRefCh";
        public const string RbwAutoDepInfo_BtsOffset            = "RbwAutoDepInfo_BtsOffset";
        public const string RbwAutoDepInfo_MsRefCh              = "RbwAutoDepInfo_MsRefCh";
        public const string RbwAutoDepInfo_MsOffset             = "RbwAutoDepInfo_MsOffset";
        public const string VbwDepInfo_BtsRefCh                 = "VbwDepInfo_BtsRefCh";
        public const string VbwDepInfo_BtsOffset                = "VbwDepInfo_BtsOffset";
        public const string VbwDepInfo_MsRefCh                  = "VbwDepInfo_MsRefCh";
        public const string VbwDepInfo_MsOffset                 = "VbwDepInfo_MsOffset";
        public const string VbwAutoDepInfo_BtsRefCh             = "VbwAutoDepInfo_BtsRefCh";
        public const string VbwAutoDepInfo_BtsOffset            = "VbwAutoDepInfo_BtsOffset";
        public const string VbwAutoDepInfo_MsRefCh              = "VbwAutoDepInfo_MsRefCh";
        public const string VbwAutoDepInfo_MsOffset             = "VbwAutoDepInfo_MsOffset";
        public const string VbwRbwRatioDepInfo_BtsRefCh         = "VbwRbwRatioDepInfo_BtsRefCh";
        public const string VbwRbwRatioDepInfo_BtsOffset        = "VbwRbwRatioDepInfo_BtsOffset";
        public const string VbwRbwRatioDepInfo_MsRefCh          = "VbwRbwRatioDepInfo_MsRefCh";
        public const string VbwRbwRatioDepInfo_MsOffset         = "VbwRbwRatioDepInfo_MsOffset";
        public const string VbwRbwRatioAutoDepInfo_BtsRefCh     = "VbwRbwRatioAutoDepInfo_BtsRefCh";
        public const string VbwRbwRatioAutoDepInfo_BtsOffset    = "VbwRbwRatioAutoDepInfo_BtsOffset";
        public const string VbwRbwRatioAutoDepInfo_MsRefCh      = "VbwRbwRatioAutoDepInfo_MsRefCh";
        public const string VbwRbwRatioAutoDepInfo_MsOffset     = "VbwRbwRatioAutoDepInfo_MsOffset";
        /// <summary>
        /// ChanRbwFilterTypeDepInfo_BTS holds "ChanRbwFilterTypeDepInfoBTS", without the
        /// underscore, and the MS field likewise. For these two, the field name and the text are
        /// not interchangeable.
        /// </summary>
        public const string ChanRbwFilterTypeDepInfo_BTS        = "ChanRbwFilterTypeDepInfoBTS";
        public const string ChanRbwFilterTypeDepInfo_MS         = "ChanRbwFilterTypeDepInfoMS";
        /// <summary>
        /// These put the side inside the stem (ChanIntegBWBTSDepInfo) instead of at the end after
        /// an underscore, as most DepInfo names do.
        /// </summary>
        public const string ChanIntegBWBTSDepInfo               = "ChanIntegBWBTSDepInfo";
        public const string ChanIntegBWMSDepInfo                = "ChanIntegBWMSDepInfo";
        public const string AcquisitionSpanDepInfo_BtsRefCh     = "AcquisitionSpanDepInfo_BtsRefCh";
        public const string AcquisitionSpanDepInfo_BtsOffset    = "AcquisitionSpanDepInfo_BtsOffset";
        public const string AcquisitionSpanDepInfo_MsRefCh      = "AcquisitionSpanDepInfo_MsRefCh";
        public const string AcquisitionSpanDepInfo_MsOffset     = "AcquisitionSpanDepInfo_MsOffset";
        public const string XScaleRefPosDepInfo                 = "XScaleRefPosDepInfo";
        public const string XScaleAutoDepInfo                   = "XScaleAutoDepInfo";
		public const string NonContiguousMeasRegionDepInfo		= "NonContiguousMeasRegionDepInfo";

		/// <summary>
		/// InnerCumulateMaskEnable and InnerCumulateMaskStopFreq are settings placed inside the
		/// DepInfo section. Their DepInfo partners appear at the end of the class.
		/// </summary>
		public const string InnerCumulateMaskEnable				= "InnerCumulateMaskEnable";
		public const string InnerCumulateMaskStopFreq			= "InnerCumulateMaskStopFreq";

        /// <summary>
        /// MeasAllRefCarriers and its DepInfo form a pair of the usual kind, placed together here.
        /// </summary>
        public const string MeasAllRefCarriers                  ="MeasAllRefCarriers";
		public const string MeasAllRefCarriersDepInfo			= "MeasAllRefCarriersDepInfo";

        public const string OffsetStartFreqDepInfo_BTS          = "OffsetStartFreqDepInfo_BTS";
        public const string OffsetStartFreqDepInfo_MS           = "OffsetStartFreqDepInfo_MS";
        /// <summary>
        /// The ListParam variants sit next to the per-side DepInfo entries, matching the ListArray
        /// settings above, and here they are themselves split into BTS and MS.
        /// </summary>
        public const string OffsetStartFreqListParamDepInfo_BTS = "OffsetStartFreqListParamDepInfo_BTS";
        public const string OffsetStartFreqListParamDepInfo_MS  = "OffsetStartFreqListParamDepInfo_MS";
        /// <summary>
        /// OffsetStopFreqDepInfo_BTS and _MS spell out Frequency in their values, as in
        /// "OffsetStopFrequencyDepInfo_BTS". The start-frequency DepInfo values and the
        /// stop-frequency ListParam values keep Freq.
        /// </summary>
        public const string OffsetStopFreqDepInfo_BTS           = "OffsetStopFrequencyDepInfo_BTS";
        public const string OffsetStopFreqDepInfo_MS            = "OffsetStopFrequencyDepInfo_MS";
        public const string OffsetStopFreqListParamDepInfo_BTS  = "OffsetStopFreqListParamDepInfo_BTS";
        public const string OffsetStopFreqListParamDepInfo_MS   = "OffsetStopFreqListParamDepInfo_MS";

        public const string VariousSpanChangeDepInfo_BTS        = "VariousSpanChangeDepInfo_BTS";
        public const string VariousSpanChangeDepInfo_MS         = "VariousSpanChangeDepInfo_MS";

        public const string OffsetStateDepInfo_BTS              = "OffsetStateDepInfo_BTS";
        public const string OffsetStateDepInfo_MS               = "OffsetStateDepInfo_MS";
        /// <summary>
        /// The state and side ListParamArray DepInfo entries have no BTS or MS suffix, while the
        /// bandwidth and ratio ones below come as _BTS and _MS pairs.
        /// </summary>
        public const string OffsetStateListParamArrayDepInfo    = "OffsetStateListParamArrayDepInfo";
        public const string OffsetSideDepInfo_BTS               = "OffsetSideDepInfo_BTS";
        public const string OffsetSideDepInfo_MS                = "OffsetSideDepInfo_MS";
        public const string OffsetSideListParamArrayDepInfo     = "OffsetSideListParamArrayDepInfo";
        public const string OffsetFreqDefineArrayDepInfo        = "OffsetFreqDefineArrayDepInfo";

        public const string OffsetResBwListParamArrayDepInfo_BTS= "OffsetResBwListParamArrayDepInfo_BTS";
        public const string OffsetResBwListParamArrayDepInfo_MS = "OffsetResBwListParamArrayDepInfo_MS";
	    public const string OffsetResBwAutoListParamArrayDepInfo_BTS   = "OffsetResBwAutoListParamArrayDepInfo_BTS";
	    public const string OffsetResBwAutoListParamArrayDepInfo_MS    = "OffsetResBwAutoListParamArrayDepInfo_MS";
	    public const string OffsetVideoBwListParamArrayDepInfo_BTS     = "OffsetVideoBwListParamArrayDepInfo_BTS";
	    public const string OffsetVideoBwListParamArrayDepInfo_MS      = "OffsetVideoBwListParamArrayDepInfo_MS";
        public const string OffsetVideoBwAutoListParamArrayDepInfo_BTS = "OffsetVideoBwAutoListParamArrayDepInfo_BTS";
        public const string OffsetVideoBwAutoListParamArrayDepInfo_MS  = "OffsetVideoBwAutoListParamArrayDepInfo_MS";
	    public const string OffsetVbwRbwRatioListParamArrayDepInfo_BTS = "OffsetVbwRbwRatioListParamArrayDepInfo_BTS";
	    public const string OffsetVbwRbwRatioListParamArrayDepInfo_MS  = "OffsetVbwRbwRatioListParamArrayDepInfo_MS";
        public const string OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS = "OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS";
        public const string OffsetVbwRbwRatioAutoListParamArrayDepInfo_MS = "OffsetVbwRbwRatioAutoListParamArrayDepInfo_MS";

        public const string OffsetMeasBwDepInfo_BTS            = "OffsetMeasBwDepInfo_BTS";
        public const string OffsetMeasBwDepInfo_MS             = "OffsetMeasBwDepInfo_MS";
        /// <summary>
        /// The measurement-bandwidth ListParamArray DepInfo is unsided, unlike the per-side entries
        /// just above it.
        /// </summary>
        public const string OffsetMeasBwListParamArrayDepInfo  = "OffsetMeasBwListParamArrayDepInfo";
 
        public const string SweepTimeDepInfo_BtsRefCh            = "SweepTimeDepInfo_BtsRefCh";
        public const string SweepTimeDepInfo_BtsOffset           = "SweepTimeDepInfo_BtsOffset";
        public const string SweepTimeDepInfo_MsRefCh             = "SweepTimeDepInfo_MsRefCh";
        public const string SweepTimeDepInfo_MsOffset            = "SweepTimeDepInfo_MsOffset";

        public const string SweepTimeAutoDepInfo_BtsRefCh        = "SweepTimeAutoDepInfo_BtsRefCh";
        public const string SweepTimeAutoDepInfo_BtsOffset       = "SweepTimeAutoDepInfo_BtsOffset";
        public const string SweepTimeAutoDepInfo_MsRefCh         = "SweepTimeAutoDepInfo_MsRefCh";
        public const string SweepTimeAutoDepInfo_MsOffset        = "SweepTimeAutoDepInfo_MsOffset";

        /// <summary>
        /// Sweep-time limit, FFT-time limit and sweep points follow the same four-way Bts/Ms by
        /// RefCh/Offset set as the bandwidth entries.
        /// </summary>
        public const string SweepTimeLimitDepInfo_BtsRefCh         = "SweepTimeLimitDepInfo_BtsRefCh";
        public const string SweepTimeLimitDepInfo_BtsOffset        = "SweepTimeLimitDepInfo_BtsOffset";
        public const string SweepTimeLimitDepInfo_MsRefCh          = "SweepTimeLimitDepInfo_MsRefCh";
        public const string SweepTimeLimitDepInfo_MsOffset         = "SweepTimeLimitDepInfo_MsOffset";
        public const string FftTimeLimitDepInfo_BtsRefCh           = "FftTimeLimitDepInfo_BtsRefCh";
        public const string FftTimeLimitDepInfo_BtsOffset          = "FftTimeLimitDepInfo_BtsOffset";
        public const string FftTimeLimitDepInfo_MsRefCh            = "FftTimeLimitDepInfo_MsRefCh";
        public const string FftTimeLimitDepInfo_MsOffset           = "FftTimeLimitDepInfo_MsOffset";
        public const string SweepPointsDepInfo_BtsRefCh          = "SweepPointsDepInfo_BtsRefCh";
        public const string SweepPointsDepInfo_BtsOffset         = "SweepPointsDepInfo_BtsOffset";
        public const string SweepPointsDepInfo_MsRefCh           = "SweepPointsDepInfo_MsRefCh";
        public const string SweepPointsDepInfo_MsOffset          = "SweepPointsDepInfo_MsOffset";

        public const string SweepTypeDepInfo_BtsRefCh            = "SweepTypeDepInfo_BtsRefCh";
        public const string SweepTypeDepInfo_BtsOffset           = "SweepTypeDepInfo_BtsOffset";
        public const string SweepTypeDepInfo_MsRefCh             = "SweepTypeDepInfo_MsRefCh";
        public const string SweepTypeDepInfo_MsOffset            = "SweepTypeDepInfo_MsOffset";
        public const string SweepTypeAutoDepInfo_BtsRefCh        = "SweepTypeAutoDepInfo_BtsRefCh";
        public const string SweepTypeAutoDepInfo_BtsOffset       = "SweepTypeAutoDepInfo_BtsOffset";
        public const string SweepTypeAutoDepInfo_MsRefCh         = "SweepTypeAutoDepInfo_MsRefCh";        
        public const string SweepTypeAutoDepInfo_MsOffset        = "SweepTypeAutoDepInfo_MsOffset";
        
        /// <summary>
        /// Attenuation has an unsided ListParamArray DepInfo, while sweep time and its Auto flag
        /// have _BTS and _MS ListParamArray forms.
        /// </summary>
        public const string OffsetRelativeAttenDepInfo_BTS           = "OffsetRelativeAttenDepInfo_BTS";
        public const string OffsetRelativeAttenDepInfo_MS            = "OffsetRelativeAttenDepInfo_MS";
        public const string OffsetRelativeAttenListParamArrayDepInfo = "OffsetRelativeAttenListParamArrayDepInfo";
        public const string OffsetSweepTimeListParamArrayDepInfo_BTS = "OffsetSweepTimeListParamArrayDepInfo_BTS";
        public const string OffsetSweepTimeListParamArrayDepInfo_MS  = "OffsetSweepTimeListParamArrayDepInfo_MS";
        public const string OffsetSweepTimeAutoListParamArrayDepInfo_BTS = "OffsetSweepTimeAutoListParamArrayDepInfo_BTS";
        public const string OffsetSweepTimeAutoListParamArrayDepInfo_MS  = "OffsetSweepTimeAutoListParamArrayDepInfo_MS";
        public const string OffsetRbwFilterTypeDepInfo_BTS           = "OffsetRbwFilterTypeDepInfo_BTS";    
        public const string OffsetRbwFilterTypeDepInfo_MS            = "OffsetRbwFilterTypeDepInfo_MS";    
        /// <summary>
        /// The limit DepInfo names drop the Offset prefix that the settings use, as in
        /// LimitAbsStartDepInfo_BTS against OffsetLimitAbsStartBTS. They add Coupling entries that
        /// have no setting of that name here, and have no entry for the stop Auto flags.
        /// </summary>
        public const string LimitAbsStartDepInfo_BTS                 = "LimitAbsStartDepInfo_BTS";         
        public const string LimitAbsStartDepInfo_MS                  = "LimitAbsStartDepInfo_MS";          
        public const string LimitAbsStartListParamArrayDepInfo       = "LimitAbsStartListParamArrayDepInfo";    
        public const string LimitAbsStopDepInfo_BTS                  = "LimitAbsStopDepInfo_BTS";          
        public const string LimitAbsStopDepInfo_MS                   = "LimitAbsStopDepInfo_MS";           
        public const string LimitAbsStopListParamArrayDepInfo        = "LimitAbsStopListParamArrayDepInfo";     
        public const string LimitAbsCouplingDepInfo_BTS              = "LimitAbsCouplingDepInfo_BTS";      
        public const string LimitAbsCouplingDepInfo_MS               = "LimitAbsCouplingDepInfo_MS";       
        public const string LimitAbsCouplingListParamArrayDepInfo    = "LimitAbsCouplingListParamArrayDepInfo"; 
        public const string LimitRelStartDepInfo_BTS                 = "LimitRelStartDepInfo_BTS";         
        public const string LimitRelStartDepInfo_MS                  = "LimitRelStartDepInfo_MS";          
        public const string LimitRelStartListParamArrayDepInfo       = "LimitRelStartListParamArrayDepInfo";    
        public const string LimitRelStopDepInfo_BTS                  = "LimitRelStopDepInfo_BTS";          
        public const string LimitRelStopDepInfo_MS                   = "LimitRelStopDepInfo_MS";           
        public const string LimitRelStopListParamArrayDepInfo        = "LimitRelStopListParamArrayDepInfo";   
        public const string LimitRelCouplingDepInfo_BTS              = "LimitRelCouplingDepInfo_BTS";      
        public const string LimitRelCouplingDepInfo_MS               = "LimitRelCouplingDepInfo_MS";       
        public const string LimitRelCouplingListParamArrayDepInfo    = "LimitRelCouplingListParamArrayDepInfo"; 
        /// <summary>
        /// The fail-mask DepInfo names say Array in the per-side forms, while the matching settings
        /// say only BTS and MS.
        /// </summary>
        public const string LimitFailMaskArrayDepInfo_BTS            = "LimitFailMaskArrayDepInfo_BTS";    
        public const string LimitFailMaskArrayDepInfo_MS             = "LimitFailMaskArrayDepInfo_MS";     
        public const string LimitFailMaskListParamArrayDepInfo       = "LimitFailMaskListParamArrayDepInfo";     

        /// <summary>
        /// This entry sits in the DepInfo section, but neither its name nor its value has a DepInfo
        /// suffix.
        /// </summary>
        public const string LimitTypeForDigitalVideo                 = "LimitTypeForDigitalVideo"; 

		/// <summary>
		/// These are the DepInfo partners of InnerCumulateMaskEnable and InnerCumulateMaskStopFreq.
		/// Both values also begin with the InnerPrefix text "Inner".
		/// </summary>
		public const string InnerCumulateMaskEnableDepInfo			 = "InnerCumulateMaskEnableDepInfo";
		public const string InnerCumulateMaskStopFreqDepInfo		 = "InnerCumulateMaskStopFreqDepInfo";
    }
}
