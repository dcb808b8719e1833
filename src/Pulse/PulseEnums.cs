/*
 * Enumerations for pulse-measurement settings, result-table metrics and trace selections. Most
 * members carry two attributes: ScpiName, giving the keyword spelled in SCPI mixed case, and
 * EnumGuiName, giving a key for display text. This lets one enum value stand for both a command
 * keyword and a user-interface label. None of the enums set explicit values, so each member's
 * underlying number is its position, counted from zero. Inserting or reordering members renumbers
 * every later member. The two trace-data enums carry no attributes at all.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// Mode, Median and Mean are numbered 0, 1 and 2.
    /// </summary>
    public enum TopBaseCalculationMethod
    {
        [ScpiName("MODE")]
        [EnumGuiName("PulseTopBaseCalculationMethodMode")]
        Mode,
        /// <summary>
        /// In the SCPI convention the uppercase letters form the short form, so MEDian accepts MED
        /// as well as MEDIAN; an all-uppercase keyword such as MODE has no shorter form.
        /// </summary>
        [ScpiName("MEDian")]
        [EnumGuiName("PulseTopBaseCalculationMethodMedian")]
        Median,
        [ScpiName("MEAN")]
        [EnumGuiName("PulseTopBaseCalculationMethodMean")]
        Mean,
    }

    /// <summary>
    /// Keywords here range from two letters (ON) to seven (FALLing), each written with its
    /// uppercase short form first.
    /// </summary>
    public enum SelectedPulsesPart
    {
        [ScpiName("ENTire")]
        [EnumGuiName("PulseSelectedPulsesPartEntirePulse")]
        EntirePulse,
        [ScpiName("ON")]
        [EnumGuiName("PulseSelectedPulsesPartOn")]
        On,
        [ScpiName("TOP")]
        [EnumGuiName("PulseSelectedPulsesPartTop")]
        Top,
        [ScpiName("RIPPle")]
        [EnumGuiName("PulseSelectedPulsesPartRippleAnalysis")]
        RippleAnalysis,
        /// <summary>
        /// This EnumGuiName overload takes UIUsage and key pairs instead of a single key. It
        /// supplies a full key and a key ending in Short under two different UIUsage values, and
        /// fills the remaining five pairs with zero and null.
        /// </summary>
        [ScpiName("FPHase")]
        [EnumGuiName((UIUsage)8192, "PulseSelectedPulsesPartFrequencyPhaseAnalysis", (UIUsage)4096, "PulseSelectedPulsesPartFrequencyPhaseAnalysisShort", (UIUsage)0, null, (UIUsage)0, null, (UIUsage)0, null, (UIUsage)0, null, (UIUsage)0, null)]
        FrequencyPhaseAnalysis,
        /// <summary>
        /// This member has only a SCPI keyword and no display-text key. Its underlying value is 5,
        /// between FrequencyPhaseAnalysis (4) and RisingEdge (6).
        /// </summary>
        [ScpiName("PTPulse")]
        PulseToPulseAnalysis,
        [ScpiName("RISing")]
        [EnumGuiName("PulseSelectedPulsesPartRisingEdge")]
        RisingEdge,
        [ScpiName("FALLing")]
        [EnumGuiName("PulseSelectedPulsesPartFallingEdge")]
        FallingEdge
    }

    /// <summary>
    /// The member Null is an ordinary enum value with keyword NULL; it is not a null reference, and
    /// its underlying value is 1.
    /// </summary>
    public enum SidelobeKeepOutMode
    {
        [ScpiName("TIME")]
        [EnumGuiName("CommonTime")]
        Time,
        [ScpiName("NULL")]
        [EnumGuiName("CommonNull")]
        Null,
    }

    /// <summary>
    /// Table metrics in declaration order, from PulseNumber (0) to Score (73). Under implicit
    /// numbering the query-only Labels and X that follow become 74 and 75.
    /// </summary>
    public enum TableMetric
    {
        [ScpiName("PNUMber")]
        [EnumGuiName("PulseTableMetricPulseNumber")]
        PulseNumber,
        [ScpiName("SINDex")]
        [EnumGuiName("PulseTableMetricSegmentIndex")]
        SegmentIndex,
        /// <summary>
        /// Level metrics: top, base, their ratio, on, peak and mean, numbered 2 through 7.
        /// </summary>
        [ScpiName("TLEVel")]
        [EnumGuiName("PulseTableMetricTopLevel")]
        TopLevel,
        [ScpiName("BLEVel")]
        [EnumGuiName("PulseTableMetricBaseLevel")]
        BaseLevel,
        [ScpiName("TBRatio")]
        [EnumGuiName("PulseTableMetricTopBaseRatio")]
        TopBaseRatio,
        [ScpiName("OLEVel")]
        [EnumGuiName("PulseTableMetricOnLevel")]
        OnLevel,
        [ScpiName("PLEVel")]
        [EnumGuiName("PulseTableMetricPeakLevel")]
        PeakLevel,
        [ScpiName("MLEVel")]
        [EnumGuiName("PulseTableMetricMeanLevel")]
        MeanLevel,
        [ScpiName("PTARatio")]
        [EnumGuiName("PulseTableMetricPeakToAverage")]
        PeakToAverage,
        /// <summary>
        /// Droop is offered as percent, dB, rate and start and stop points. Overshoot and ripple
        /// each follow in percent and dB.
        /// </summary>
        [ScpiName("DRPercent")]
        [EnumGuiName("PulseTableMetricDroopPercent")]
        DroopPercent,
        [ScpiName("DRDB")]
        [EnumGuiName("PulseTableMetricDroopDb")]
        DroopDb,
        [ScpiName("DRRate")]
        [EnumGuiName("PulseTableMetricDroopRate")]
        DroopRate,
        [ScpiName("DR1")]
        [EnumGuiName("PulseTableMetricDroopStart")]
        DroopStart,
        [ScpiName("DR2")]
        [EnumGuiName("PulseTableMetricDroopStop")]
        DroopStop,
        [ScpiName("OPERcent")]
        [EnumGuiName("PulseTableMetricOvershootPercent")]
        OvershootPercent,
        [ScpiName("ODB")]
        [EnumGuiName("PulseTableMetricOvershootDb")]
        OvershootDb,
        [ScpiName("RPERcent")]
        [EnumGuiName("PulseTableMetricRipplePercent")]
        RipplePercent,
        [ScpiName("RDB")]
        [EnumGuiName("PulseTableMetricRippleDb")]
        RippleDb,
        /// <summary>
        /// Edge timing and repetition metrics run from RiseTime (18) through DutyCycle (26).
        /// </summary>
        [ScpiName("RTIMe")]
        [EnumGuiName("PulseTableMetricRiseTime")]
        RiseTime,
        [ScpiName("REDGe")]
        [EnumGuiName("PulseTableMetricRisingEdge")]
        RisingEdge,
        [ScpiName("FTIMe")]
        [EnumGuiName("PulseTableMetricFallTime")]
        FallTime,
        [ScpiName("FEDGe")]
        [EnumGuiName("PulseTableMetricFallingEdge")]
        FallingEdge,
        [ScpiName("WIDTh")]
        [EnumGuiName("PulseTableMetricPulseWidth")]
        PulseWidth,
        [ScpiName("OFF")]
        [EnumGuiName("PulseTableMetricOffTime")]
        OffTime,
        [ScpiName("PRI")]
        [EnumGuiName("PulseTableMetricPri")]
        Pri,
        [ScpiName("PRF")]
        [EnumGuiName("PulseTableMetricPrf")]
        Prf,
        [ScpiName("DUTY")]
        [EnumGuiName("PulseTableMetricDutyCycle")]
        DutyCycle,
        /// <summary>
        /// Frequency metrics (27 to 32) and phase metrics (33 to 38) use the same six-member
        /// layout: mean, pulse-to-pulse difference, peak-to-peak deviation, error RMS, error peak
        /// and its location. The keywords differ only in the leading F or P.
        /// </summary>
        [ScpiName("FMEan")]
        [EnumGuiName("PulseTableMetricFrequencyMean")]
        FrequencyMean,
        [ScpiName("FDIFference")]
        [EnumGuiName("PulseTableMetricFrequencyPulseToPulseDifference")]
        FrequencyPulseToPulseDifference,
        [ScpiName("FDEViation")]
        [EnumGuiName("PulseTableMetricFrequencyPeakToPeakDeviation")]
        FrequencyPeakToPeakDeviation,
        [ScpiName("FERMs")]
        [EnumGuiName("PulseTableMetricFrequencyErrorRms")]
        FrequencyErrorRms,
        [ScpiName("FEPeak")]
        [EnumGuiName("PulseTableMetricFrequencyErrorPeak")]
        FrequencyErrorPeak,
        [ScpiName("FELocation")]
        [EnumGuiName("PulseTableMetricFrequencyErrorPeakLocation")]
        FrequencyErrorPeakLocation,
        [ScpiName("PMEan")]
        [EnumGuiName("PulseTableMetricPhaseMean")]
        PhaseMean,
        [ScpiName("PDIFference")]
        [EnumGuiName("PulseTableMetricPhasePulseToPulseDifference")]
        PhasePulseToPulseDifference,
        [ScpiName("PDEViation")]
        [EnumGuiName("PulseTableMetricPhasePeakToPeakDeviation")]
        PhasePeakToPeakDeviation,
        [ScpiName("PERMs")]
        [EnumGuiName("PulseTableMetricPhaseErrorRms")]
        PhaseErrorRms,
        [ScpiName("PEPeak")]
        [EnumGuiName("PulseTableMetricPhaseErrorPeak")]
        PhaseErrorPeak,
        [ScpiName("PELocation")]
        [EnumGuiName("PulseTableMetricPhaseErrorPeakLocation")]
        PhaseErrorPeakLocation,
        /// <summary>
        /// Best-fit FM results run from 39 to 44. A second group with keywords ending in 2 (FM21,
        /// FM22, FMS2, FMN2) follows the chip metrics at 51 to 54.
        /// </summary>
        [ScpiName("FMMean")]
        [EnumGuiName("PulseTableMetricBestFitFMMean")]
        BestFitFMMean,
        [ScpiName("FM1")]
        [EnumGuiName("PulseTableMetricBestFitFMStart")]
        BestFitFMStart,
        [ScpiName("FM2")]
        [EnumGuiName("PulseTableMetricBestFitFMStop")]
        BestFitFMStop,
        [ScpiName("FMDeviation")]
        [EnumGuiName("PulseTableMetricBestFitFMPeakToPeakDeviation")]
        BestFitFMPeakToPeakDeviation,
        [ScpiName("FMSLope")]
        [EnumGuiName("PulseTableMetricBestFitFMSlope")]
        BestFitFMSlope,
        [ScpiName("FMNLinearity")]
        [EnumGuiName("PulseTableMetricBestFitFMIntegralNonlinearity")]
        BestFitFMIntegralNonlinearity,
        [ScpiName("MODulation")]
        [EnumGuiName("PulseTableMetricModulation")]
        Modulation,
        /// <summary>
        /// BarkerCode carries a second keyword, MCODe, through ScpiNameAlias, besides its primary
        /// BCODe.
        /// </summary>
        [ScpiName("BCODe"), ScpiNameAlias("MCODe")]
        [EnumGuiName("PulseTableMetricBarkerCode")]
        BarkerCode,
        [ScpiName("CCOunt")]
        [EnumGuiName("PulseTableMetricChipCount")]
        ChipCount,
        [ScpiName("BITS")]
        [EnumGuiName("PulseTableMetricDetectedBits")]
        DetectedBits,
        [ScpiName("CWIDth")]
        [EnumGuiName("PulseTableMetricChipWidth")]
        ChipWidth,
        [ScpiName("COFFset")]
        [EnumGuiName("PulseTableMetricChipOffset")]
        ChipOffset,
        [ScpiName("FM21")]
        [EnumGuiName("PulseTableMetricBestFitFMStart2")]
        BestFitFMStart2,
        [ScpiName("FM22")]
        [EnumGuiName("PulseTableMetricBestFitFMStop2")]
        BestFitFMStop2,
        [ScpiName("FMS2")]
        [EnumGuiName("PulseTableMetricBestFitFMSlope2")]
        BestFitFMSlope2,
        [ScpiName("FMN2")]
        [EnumGuiName("PulseTableMetricBestFitFMIntegralNonlinearity2")]
        BestFitFMIntegralNonlinearity2,
        [ScpiName("FMAFrequency")]
        [EnumGuiName("PulseTableMetricBestFitApexFrequency")]
        BestFitApexFrequency,
        [ScpiName("FMATime")]
        [EnumGuiName("PulseTableMetricBestFitApexOffsetTime")]
        BestFitApexOffsetTime,
        /// <summary>
        /// Eleven nonlinear FM coefficients, COEF0 to COEF10, take underlying values 57 to 67. The
        /// member name adds a NonlinearFM prefix that the display key leaves out.
        /// </summary>
        [ScpiName("COEF0")]
        [EnumGuiName("PulseTableMetricCoef0")]
        NonlinearFMCoef0,
        [ScpiName("COEF1")]
        [EnumGuiName("PulseTableMetricCoef1")]
        NonlinearFMCoef1,
        [ScpiName("COEF2")]
        [EnumGuiName("PulseTableMetricCoef2")]
        NonlinearFMCoef2,
        [ScpiName("COEF3")]
        [EnumGuiName("PulseTableMetricCoef3")]
        NonlinearFMCoef3,
        [ScpiName("COEF4")]
        [EnumGuiName("PulseTableMetricCoef4")]
        NonlinearFMCoef4,
        [ScpiName("COEF5")]
        [EnumGuiName("PulseTableMetricCoef5")]
        NonlinearFMCoef5,
        [ScpiName("COEF6")]
        [EnumGuiName("PulseTableMetricCoef6")]
        NonlinearFMCoef6,
        [ScpiName("COEF7")]
        [EnumGuiName("PulseTableMetricCoef7")]
        NonlinearFMCoef7,
        [ScpiName("COEF8")]
        [EnumGuiName("PulseTableMetricCoef8")]
        NonlinearFMCoef8,
        [ScpiName("COEF9")]
        [EnumGuiName("PulseTableMetricCoef9")]
        NonlinearFMCoef9,
        [ScpiName("COEF10")]
        [EnumGuiName("PulseTableMetricCoef10")]
        NonlinearFMCoef10,
        /// <summary>
        /// Compression-related results (peak rho, sidelobe level and time, compression ratio,
        /// mainlobe width) occupy 68 to 72, and Score ends the column members at 73.
        /// </summary>
        [ScpiName("PRHO")]
        [EnumGuiName("PulseTableMetricPeakRho")]
        PeakRho,
        [ScpiName("PSLLevel")]
        [EnumGuiName("PulseTableMetricPeakSidelobeLevel")]
        PeakSidelobeLevel,
        [ScpiName("PSLTime")]
        [EnumGuiName("PulseTableMetricPeakSidelobeTime")]
        PeakSidelobeTime,
        [ScpiName("CMPRatio")]
        [EnumGuiName("PulseTableMetricPulseCompressionRatio")]
        PulseCompressionRatio,
        [ScpiName("MLWidth")]
        [EnumGuiName("PulseTableMetricMainlobeWidth")]
        MainlobeWidth,
        [ScpiName("SCORe")]
        [EnumGuiName("PulseTableMetricScore")]
        Score,
        /// <summary>
        /// Labels and X follow the NumberOfTableMetrics table columns: query keywords only, with
        /// no column and no display-text key.
        /// </summary>
        [ScpiName("LABels")]
        Labels,
        /// <summary>
        /// X has a one-letter keyword, so it has no distinct short form.
        /// </summary>
        [ScpiName("X")]
        X

    }

    /// <summary>
    /// SpectrumTraceData has no attributes. Its members reuse names from TimeTraceData but with
    /// different numbers: here FMMeas is 1, while in TimeTraceData it is 8. A numeric cast between
    /// the two enums therefore does not preserve the name.
    /// </summary>
    public enum SpectrumTraceData
    {
        Acq,
        FMMeas,
        FMRef,
        FMError,
    }

    public enum TimeTraceData
    {
        Acq,
        /// <summary>
        /// Amplitude, phase and FM each come as a measured, reference and error triple, at 1 to 3,
        /// 4 to 6 and 7 to 9.
        /// </summary>
        AmplitudeMeas,
        AmplitudeRef,
        AmplitudeError,
        PhaseMeas,
        PhaseRef,
        PhaseError,
        FMMeas,
        FMRef,
        FMError,
        /// <summary>
        /// Rho (10) and PowerCorrelation (11) have no counterpart in SpectrumTraceData.
        /// </summary>
        Rho,
        PowerCorrelation
    }

    /// <summary>
    /// Detector members are numbered Rms 0, Sample 1, Maximum 2 and Minimum 3.
    /// </summary>
    public enum SpectrumDetectorType
    {
        [ScpiName("RMS")]
        [EnumGuiName("CommonRms")]
        Rms,
        /// <summary>
        /// Sample takes its display key from a detector-specific name, while the other three
        /// members use shared Common keys.
        /// </summary>
        [ScpiName("SAMPle")]
        [EnumGuiName("DetectorSample")]
        Sample,
        [ScpiName("MAXimum")]
        [EnumGuiName("CommonMaximum")]
        Maximum,
        [ScpiName("MINimum")]
        [EnumGuiName("CommonMinimum")]
        Minimum
    }
}
