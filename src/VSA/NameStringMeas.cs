/*
 * Central table of the string keys used to name measurement parameters and data items;
 * MeasStateFactoryEx takes its keys from here. Most entries are fixed literals. Second-channel
 * variants append ".InCh2", and a few append ".Idx2". The per-trace families are string arrays
 * produced by NameStringAcp.CreateParameterNames. The static constructor derives three single-key
 * fields from element 0 of their arrays. All members are static readonly rather than const, so
 * other assemblies read these values at run time instead of compiling copies of them.
 */
namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Contains only static members and is never instantiated in the code shown, so it acts as a
    /// namespace of constants.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] //so that VS Designer knows this is not a component
    public class NameStringMeas
    {
        public static readonly string IsGpVsa
            = "IsGpVsa";
        public static readonly string ArbSourceName
            = "ArbSourceName";
        public static readonly string ArbSourceSampling
            = "ArbSourceSampling";
        public static readonly string ArbSourceWindow
            = "ArbSourceWindow";
        /// <summary>
        /// AverageFast, AverageUpdate and AverageUpdateIsCnt are the keys of the three
        /// fast-averaging parameters built by MeasStateFactoryEx. Changing one of these strings
        /// changes the Key that those parameters carry.
        /// </summary>
        public static readonly string AverageFast
            = "AverageFast";
        public static readonly string AverageResetOnContinue
            = "AverageResetOnContinue";
        public static readonly string AverageRestart
            = "AverageRestart";
        public static readonly string AverageType
            = "AverageType";
        public static readonly string AverageUpdate
            = "AverageUpdate";
        public static readonly string AverageUpdateIsCnt
            = "AverageUpdateIsCnt";
        public static readonly string ConfigDemod
            = "ConfigDemod";
        public static readonly string ContinuousSweep
            = "ContinuousSweep";
        public static readonly string CounterOn
            = "CounterOn";
        public static readonly string ChanConfig
            = "ChanConfig";
        /// <summary>
        /// Key of the display-layout enum parameter, which the factory defaults to Stack2 and binds
        /// to the window FORMat command.
        /// </summary>
        public static readonly string DisplayLayout
            = "DisplayLayout";
        public static readonly string EnableProfiling
            = "EnableProfiling";
        public static readonly string EqualizeOn
            = "EqualizeOn";
        /// <summary>
        /// The stored key is "EqualizeFreqRel", not the field name. Any parameter built from this
        /// field carries the string value, so renaming the field leaves the key unchanged.
        /// </summary>
        public static readonly string EqualizeFreqRelative
            = "EqualizeFreqRel";
        public static readonly string EqualizeInvert
            = "EqualizeInvert";
        public static readonly string EqualizeReg
            = "EqualizeReg";
        public static readonly string ExtBW
            = "ExtBW";
        public static readonly string ExtCenterFreq
            = "ExtCenterFreq";
        public static readonly string ExtIF
            = "ExtIF";
        public static readonly string ExtMirror
            = "ExtMirror";
        public static readonly string GateDelay
            = "GateDelay";
        /// <summary>
        /// Second-channel keys are the base key plus ".InCh2". TrcInx finds no ".Trace" in
        /// "GateDelay.InCh2" and returns 1, so channel suffixes never read as a trace number.
        /// </summary>
        public static readonly string GateDelay2
            = "GateDelay.InCh2";
        public static readonly string GateEnable
            = "GateEnable";
        public static readonly string GateLength
            = "GateLength";
        public static readonly string GateWindow
            = "GateWindow";
        public static readonly string GateWindowSameAsMain
            = "GateWindowSameAsMain";
        public static readonly string IFRange
            = "IFRange";
        public static readonly string InpDigCenter
            = "InpDigCenter";
        public static readonly string InpDigDataBus
            = "InpDigDataBus";
        /// <summary>
        /// This family uses ".Idx2" instead of ".InCh2" for its second entry. Only InpDigDataBus
        /// and InpDigDataScale have such a twin.
        /// </summary>
        public static readonly string InpDigDataBusIdx2
            = "InpDigDataBus.Idx2";
        public static readonly string InpDigDataModule
            = "InpDigDataModule";
        public static readonly string InpDigDataPart
            = "InpDigDataPart";
        public static readonly string InpDigDataScale
            = "InpDigDataScale";
        public static readonly string InpDigDataScaleIdx2
            = "InpDigDataScale.Idx2";
        public static readonly string InpDigDataSign
            = "InpDigDataSign";
        public static readonly string InpDigSampleRate
            = "InpDigSampleRate";
        public static readonly string InputBlockSize
            = "InputBlockSize";
        public static readonly string InputCenter
            = "InputCenter";
        public static readonly string InputCenter2
            = "InputCenter.InCh2";
        /// <summary>
        /// A separate key from InputCenter, with its own channel-2 twin. The two are distinct
        /// strings and name different entries.
        /// </summary>
        public static readonly string InputCenterOld
            = "InputCenterOld";
        public static readonly string InputCenterOld2
            = "InputCenterOld.InCh2";
        public static readonly string InputCenterStep
            = "InputCenterStep";
        public static readonly string InputCenterStepAuto
            = "InputCenterStepAuto";
        public static readonly string InputConnector
            = "InputConnector";
        public static readonly string InputConnector2
            = "InputConnector.InCh2";
        public static readonly string InputCouple
            = "InputCouple";
        public static readonly string InputCouple2
            = "InputCouple.InCh2";
        public static readonly string InputImpedance
            = "InputImpedance";
        public static readonly string InputImpedance2
            = "InputImpedance.InCh2";
        public static readonly string InputMixerLevel
            = "InputMixerLevel";
        public static readonly string InputRange
            = "InputRange";
        public static readonly string InputRange2
            = "InputRange.InCh2";
        public static readonly string InputRangeUnit
            = "InputRangeUnit";
        public static readonly string InputRangeUnit2
            = "InputRangeUnit.InCh2";
        public static readonly string InputRefImped
            = "InputRefImped";
        public static readonly string InputRefImped2
            = "InputRefImped.InCh2";
        public static readonly string InputRefImpedanceIsConnector
            = "InputRefImpedanceIsConnector";
        public static readonly string InputRefImpedanceIsConnector2
            = "InputRefImpedanceIsConnector.InCh2";
        public static readonly string InputSpan
            = "InputSpan";
        public static readonly string InputZoom
            = "InputZoom";
        /// <summary>
        /// The Lim, ObwPercent, ObwTestThreshold, ObwTestOn and ObwVisible families are arrays
        /// built from a base name by NameStringAcp. MeasStateFactoryEx reads element i for each
        /// trace up to MAX_NUM_TRACE_COUNT, so each array must be at least that long.
        /// </summary>
        public static readonly string[] LimFromArray =
            NameStringAcp.CreateParameterNames("LimFrom");
        public static readonly string[] LimNameArray =
            NameStringAcp.CreateParameterNames("LimName");
        public static readonly string[] LimVisibleArray =
            NameStringAcp.CreateParameterNames("LimVisible");
        public static readonly string MeasCenter
            = "MeasCenter";
        public static readonly string MeasCenter2
            = "MeasCenter.InCh2";
        public static readonly string MirrorSpectrum
            = "MirrorSpectrum";
        public static readonly string NumberOfAverages
            = "NumberOfAverages";
        public static readonly string[] ObwPercentArray =
            NameStringAcp.CreateParameterNames("ObwPercent");
        /// <summary>
        /// Has no initializer. The static constructor sets it to element 0 of ObwThresholdArray,
        /// the same key trace 1 uses in the factory.
        /// </summary>
        public static readonly string ObwThreshold;
        /// <summary>
        /// The base name passed here is "ObwTestThreshold", not "ObwThreshold", so the generated
        /// keys carry the "ObwTest" spelling. The same applies to "ObwTestOn" for
        /// ObwThresholdOnArray.
        /// </summary>
        public static readonly string[] ObwThresholdArray =
            NameStringAcp.CreateParameterNames("ObwTestThreshold");
        public static readonly string ObwThresholdOn;
        public static readonly string[] ObwThresholdOnArray =
            NameStringAcp.CreateParameterNames("ObwTestOn");
        /// <summary>
        /// Like ObwThreshold and ObwThresholdOn, this field is filled in by the static constructor
        /// from element 0 of its array.
        /// </summary>
        public static readonly string ObwVisible;
        public static readonly string[] ObwVisibleArray =
            NameStringAcp.CreateParameterNames("ObwVisible");
        public static readonly string OverlapAverageMaxPercentage
            = "OverlapAverageMaxPercentage";
        public static readonly string OverlapMaxPercentage
            = "OverlapMaxPercentage";
        public static readonly string PostProcFreq
            = "PostProcFreq";
        public static readonly string RFAttenuation
            = "RFAttenuation";
        public static readonly string RbwType
            = "RbwType";
        public static readonly string ResBW
            = "ResBW";
        public static readonly string ResBWArb
            = "ResBWArb";
        public static readonly string RbwSpanRatio
            = "RbwSpanRatio";
        public static readonly string ResampleMinPoints
            = "ResampleMinPoints";
        public static readonly string SigTrk
            = "SigTrk";
        public static readonly string SigTrkChan
            = "SigTrkChan";
        public static readonly string SourceAmplitude
            = "SourceAmplitude";
        public static readonly string SourceEnabled
            = "SourceEnabled";
        public static readonly string SourceFreq
            = "SourceFreq";
        public static readonly string SourceFreqOffset
            = "SourceFreqOffset";
        public static readonly string SourceFreqStep
            = "SourceFreqStep";
        public static readonly string SourceFreqStepAuto
            = "SourceFreqStepAuto";
        public static readonly string SourceFreqTrack
            = "SourceFreqTrack";
        public static readonly string SourceStyle
            = "SourceStyle";
        public static readonly string TimeCorrectionsOff
            = "TimeCorrectionsOff";
        public static readonly string TimeMainLength
            = "TimeMainLength";
        public static readonly string TimeResolutionAuto
            = "TimeResolutionAuto";
        /// <summary>
        /// Among the trigger keys, TriggerDelay is the only one with an ".InCh2" twin. The trigger
        /// reference-line key used by the factory lives in NameStringNewMeas instead.
        /// </summary>
        public static readonly string TriggerChannel
            = "TriggerChannel";
        public static readonly string TriggerDelay
            = "TriggerDelay";
        public static readonly string TriggerDelay2
            = "TriggerDelay.InCh2";
        public static readonly string TriggerExtLevel
            = "TriggerExtLevel";
        public static readonly string TriggerHoldoff
            = "TriggerHoldoff";
        public static readonly string TriggerHoldoffType
            = "TriggerHoldoffType";
        public static readonly string TriggerLevel
            = "TriggerLevel";
        public static readonly string TriggerMagLevel
            = "TriggerMagLevel";
        public static readonly string TriggerPeriodicPeriod
            = "TriggerPeriodicPeriod";
        public static readonly string TriggerPeriodicSyncOffset
            = "TriggerPeriodicSyncOffset";
        public static readonly string TriggerPeriodicSyncSrc
            = "TriggerPeriodicSyncSrc";
        public static readonly string TriggerSlope
            = "TriggerSlope";
        public static readonly string TriggerType
            = "TriggerType";
        /// <summary>
        /// Every User key from here down has an ".InCh2" twin except UserRestart, which has a
        /// single key.
        /// </summary>
        public static readonly string UserCalConstsOn
            = "UserCalConstsOn";
        public static readonly string UserCalConstsOn2
            = "UserCalConstsOn.InCh2";
        public static readonly string UserDcOffset
            = "UserDcOffset";
        public static readonly string UserDcOffset2
            = "UserDcOffset.InCh2";
        public static readonly string UserDelay
            = "UserDelay";
        public static readonly string UserDelay2
            = "UserDelay.InCh2";
        public static readonly string UserGain
            = "UserGain";
        public static readonly string UserGain2
            = "UserGain.InCh2";
        public static readonly string UserIfCalFile
            = "UserIfCalFile";
        public static readonly string UserIfCalFile2
            = "UserIfCalFile.InCh2";
        public static readonly string UserIfCalOn
            = "UserIfCalOn";
        public static readonly string UserIfCalOn2
            = "UserIfCalOn.InCh2";
        public static readonly string UserRestart
            = "UserRestart";
        public static readonly string UserRfCalFile
            = "UserRfCalFile";
        public static readonly string UserRfCalFile2
            = "UserRfCalFile.InCh2";
        public static readonly string UserRfCalOn
            = "UserRfCalOn";
        public static readonly string UserRfCalOn2
            = "UserRfCalOn.InCh2";
        public static readonly string UsingExtConv
            = "UsingExtConv";
        public static readonly string WindowType
            = "WindowType";
        /// <summary>
        /// Key of the frequency-annotation enum parameter, which the factory defaults to CenterSpan
        /// and binds to ":FANNotation".
        /// </summary>
        public static readonly string XCenterFreq
            = "XCenterFreq";

        /// <summary>
        /// C# runs every static field initializer, in textual order, before this body runs,
        /// including those declared after it. The arrays it indexes are therefore already built. If
        /// any of those arrays were empty, [0] would throw, and every later use of NameStringMeas
        /// would fail with TypeInitializationException.
        /// </summary>
        static NameStringMeas()
        {
            ObwThreshold = ObwThresholdArray[0];
            ObwThresholdOn = ObwThresholdOnArray[0];
            ObwVisible = ObwVisibleArray[0];
        }
        /// <summary>
        /// These entries come after the static constructor in the source, but they are still
        /// initialized before its body runs. Their position does not affect ordering.
        /// </summary>
        public static readonly string AliasedData
            = "AliasedData";
        public static readonly string Avg2DType
            = "Avg2DType";
        public static readonly string DataLabelIdxs
            = "DataLabelIdxs";
        public static readonly string DataXferFunc
            = "DataXferFunc";
        public static readonly string DemodAttrib
            = "DemodAttrib";
        public static readonly string DemodLTEXAxisSubframeTraces
            = "DemodLTEXAxisSubframeTraces";
        public static readonly string DemodOutPtsPerSym
            = "DemodOutPtsPerSym";
        public static readonly string FreqValidMax
            = "FreqValidMax";
        public static readonly string FreqValidMin
            = "FreqValidMin";
        public static readonly string InputZCorrection
            = "InputZCorrection";
        public static readonly string MeasData
            = "MeasData";
        public static readonly string PowerData
            = "PowerData";
        public static readonly string SummaryValueIdxs
            = "SummaryValueIdxs";
        public static readonly string SummaryValueNames
            = "SummaryValueNames";
        public static readonly string SummaryValueUnits
            = "SummaryValueUnits";
        public static readonly string TraceHintYCoord
            = "TraceHintYCoord";
        public static readonly string TraceHintYMax
            = "TraceHintYMax";
        public static readonly string TraceHintYMin
            = "TraceHintYMin";
        public static readonly string TraceHintYOnlySyms
            = "TraceHintYOnlySyms";
        public static readonly string TraceHintYRefPos
            = "TraceHintYRefPos";
        public static readonly string XCenterHackDisable
            = "XCenterHackDisable";
        public static readonly string XDelta
            = "XDelta";
        public static readonly string XDomain
            = "XDomain";
        public static readonly string XStart
            = "XStart";
        public static readonly string XUnit
            = "XUnit";
        public static readonly string YUnit
            = "YUnit";
        public static readonly string ZeroPadding
            = "ZeroPadding";
        /// <summary>
        /// The field name is shortened, but the stored key is the full
        /// "NumComponentCarriersAtSetup".
        /// </summary>
        public static readonly string NumCCsAtSetup
            = "NumComponentCarriersAtSetup";
    }
}
