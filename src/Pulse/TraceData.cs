/*
 * Lists the pulse measurement's result kinds as one enumeration and pairs each member with two
 * strings through attributes: a ScpiName token and an EnumGuiName key. The first members cover
 * amplitude, phase and FM traces, each in measured, reference and error forms. Raw time, spectrum,
 * spectrogram, density and PDF results follow. Then come matched trend-line and histogram
 * families, two scatter results, power correlation and two pulse-table items. Nothing here runs.
 * The strings are only attribute data, so they can be read by reflection from a member.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

/// <summary> 
/// Trace Data names
/// </summary>
namespace BriroDor.Measurements.Pulse
{
   /// <summary>
   /// No explicit values are given, so members number from 0 in declaration order:
   /// AmplitudeMeasTime is 0, AmplitudeRefTime is 1, and so on. Inserting, removing or reordering a
   /// member shifts every later value, which matters to any code that casts, stores or indexes by
   /// the integer. Appending at the end keeps existing values stable. The underlying type is the
   /// default int.
   /// </summary>
   public enum TraceData
   {
      /// <summary>
      /// The first nine members form a three-by-three grid of amplitude, phase and FM, each with
      /// Meas, Ref and Error variants over time. Each token is the quantity letter, then M, R or E,
      /// then Time, as in AMTime, PRTime and FETime.
      /// </summary>
      [ScpiName("AMTime"), EnumGuiName("PulseTraceDataAmplitudeMeasTime")] AmplitudeMeasTime,
      [ScpiName("ARTime"), EnumGuiName("PulseTraceDataAmplitudeRefTime")] AmplitudeRefTime,
      [ScpiName("AETime"), EnumGuiName("PulseTraceDataAmplitudeErrorTime")] AmplitudeErrorTime,
      [ScpiName("PMTime"), EnumGuiName("PulseTraceDataPhaseMeasTime")] PhaseMeasTime,
      [ScpiName("PRTime"), EnumGuiName("PulseTraceDataPhaseRefTime")] PhaseRefTime,
      [ScpiName("PETime"), EnumGuiName("PulseTraceDataPhaseErrorTime")] PhaseErrorTime,
      [ScpiName("FMTime"), EnumGuiName("PulseTraceDataFMMeasTime")] FMMeasTime,
      [ScpiName("FRTime"), EnumGuiName("PulseTraceDataFMRefTime")] FMRefTime,
      [ScpiName("FETime"), EnumGuiName("PulseTraceDataFMErrorTime")] FMErrorTime,
      /// <summary>
      /// Only FM also has spectrum variants. These tokens swap Time for SPectrum and keep the same
      /// M, R or E letter, so FMSPectrum pairs with FMTime.
      /// </summary>
      [ScpiName("FMSPectrum"), EnumGuiName("PulseTraceDataFMMeasSpectrum")] FMMeasSpectrum,
      [ScpiName("FRSPectrum"), EnumGuiName("PulseTraceDataFMRefSpectrum")] FMRefSpectrum,
      [ScpiName("FESPectrum"), EnumGuiName("PulseTraceDataFMErrorSpectrum")] FMErrorSpectrum,
      [ScpiName("PRESidual"), EnumGuiName("PulseTraceDataPhaseResidual")] PhaseResidual,
      /// <summary>
      /// From RawTime on, GUI keys start with PulseResultData instead of the PulseTraceData used by
      /// the members above, though all share the one enum type.
      /// </summary>
      [ScpiName("RTIMe"), EnumGuiName("PulseResultDataRawTime")] RawTime,
      /// <summary>
      /// Tokens are written in the SCPI mixed-case style, where the capital letters form the short
      /// form, so SPECtrum stands for SPEC or SPECTRUM.
      /// </summary>
      [ScpiName("SPECtrum"), EnumGuiName("PulseResultDataSpectrum")] Spectrum,
      [ScpiName("SGRam"), EnumGuiName("PulseResultDataSpectrogram")] Spectrogram,
      [ScpiName("SDENsity"), EnumGuiName("PulseResultDataSpectrumDensity")] SpectrumDensity,
      /// <summary>
      /// PDF is all capitals, so in that style its short and long forms are the same.
      /// </summary>
      [ScpiName("PDF"), EnumGuiName("PulseResultDataPdf")] Pdf,
      /// <summary>
      /// Trend-line members start here, with tokens beginning in T. Each has a histogram twin
      /// further down whose token swaps the leading T for H and keeps the rest, as in TBLEVel and
      /// HBLEVel, or TWIDTh and HWIDTh. Its GUI key swaps TrendLine for Histogram.
      /// </summary>
      [ScpiName("TBLEVel"), EnumGuiName("PulseResultDataTrendLineBaseLevel")] TrendLineBaseLevel,
      [ScpiName("TDRRate"), EnumGuiName("PulseResultDataTrendLineDroopRate")] TrendLineDroopRate,
      [ScpiName("TDRDB"), EnumGuiName("PulseResultDataTrendLineDroopDb")] TrendLineDroopDb,
      [ScpiName("TDRPercent"), EnumGuiName("PulseResultDataTrendLineDroopPercent")] TrendLineDroopPercent,
      /// <summary>
      /// TDR1 and TDR2 are the droop start and stop, with the digit naming the endpoint. The
      /// best-fit FM members use the same scheme with TFM1 and TFM2.
      /// </summary>
      [ScpiName("TDR1"), EnumGuiName("PulseResultDataTrendLineDroopStart")] TrendLineDroopStart,
      [ScpiName("TDR2"), EnumGuiName("PulseResultDataTrendLineDroopStop")] TrendLineDroopStop,
      [ScpiName("TDUTY"), EnumGuiName("PulseResultDataTrendLineDutyCycle")] TrendLineDutyCycle,
      [ScpiName("TFTIMe"), EnumGuiName("PulseResultDataTrendLineFallTime")] TrendLineFallTime,
      [ScpiName("TFEDGe"), EnumGuiName("PulseResultDataTrendLineFallingEdge")] TrendLineFallingEdge,
      [ScpiName("TFDEViation"), EnumGuiName("PulseResultDataTrendLineFrequencyPeakToPeakDeviation")] TrendLineFrequencyPeakToPeakDeviation,
      [ScpiName("TFDIFference"), EnumGuiName("PulseResultDataTrendLineFrequencyPulseToPulseDifference")] TrendLineFrequencyPulseToPulseDifference,
      [ScpiName("TFMean"), EnumGuiName("PulseResultDataTrendLineFrequencyMean")] TrendLineFrequencyMean,
      [ScpiName("TFELocation"), EnumGuiName("PulseResultDataTrendLineFrequencyErrorPeakLocation")] TrendLineFrequencyErrorPeakLocation,
      [ScpiName("TFEPeak"), EnumGuiName("PulseResultDataTrendLineFrequencyErrorPeak")] TrendLineFrequencyErrorPeak,
      [ScpiName("TPELocation"), EnumGuiName("PulseResultDataTrendLinePhaseErrorPeakLocation")] TrendLinePhaseErrorPeakLocation,
      [ScpiName("TPEPeak"), EnumGuiName("PulseResultDataTrendLinePhaseErrorPeak")] TrendLinePhaseErrorPeak,
      [ScpiName("TMLEVel"), EnumGuiName("PulseResultDataTrendLineMeanLevel")] TrendLineMeanLevel,
      [ScpiName("TOFF"), EnumGuiName("PulseResultDataTrendLineOffTime")] TrendLineOffTime,
      [ScpiName("TOLEVel"), EnumGuiName("PulseResultDataTrendLineOnLevel")] TrendLineOnLevel,
      [ScpiName("TODB"), EnumGuiName("PulseResultDataTrendLineOvershootDb")] TrendLineOvershootDb,
      [ScpiName("TOPERcent"), EnumGuiName("PulseResultDataTrendLineOvershootPercent")] TrendLineOvershootPercent,
      [ScpiName("TPLEVel"), EnumGuiName("PulseResultDataTrendLinePeakLevel")] TrendLinePeakLevel,
      [ScpiName("TPTARatio"), EnumGuiName("PulseResultDataTrendLinePeakToAverage")] TrendLinePeakToAvereage,
      [ScpiName("TPDEViation"), EnumGuiName("PulseResultDataTrendLinePhasePeakToPeakDeviation")] TrendLinePhasePeakToPeakDeviation,
      [ScpiName("TPDIFference"), EnumGuiName("PulseResultDataTrendLinePhasePulseToPulseDifference")] TrendLinePhasePulseToPulseDifference,
      [ScpiName("TPMean"), EnumGuiName("PulseResultDataTrendLinePhaseMean")] TrendLinePhaseMean,
      [ScpiName("TPRF"), EnumGuiName("PulseResultDataTrendLinePrf")] TrendLinePrf,
      [ScpiName("TPRI"), EnumGuiName("PulseResultDataTrendLinePri")] TrendLinePri,
      [ScpiName("TRDB"), EnumGuiName("PulseResultDataTrendLineRippleDb")] TrendLineRippleDb,
      [ScpiName("TRPERcent"), EnumGuiName("PulseResultDataTrendLineRipplePercent")] TrendLineRipplePercent,
      [ScpiName("TRTIMe"), EnumGuiName("PulseResultDataTrendLineRiseTime")] TrendLineRiseTime,
      [ScpiName("TREDGe"), EnumGuiName("PulseResultDataTrendLineRisingEdge")] TrendLineRisingEdge,
      [ScpiName("TFERMs"), EnumGuiName("PulseResultDataTrendLineFrequencyErrorRms")] TrendLineFrequencyErrorRms,
      [ScpiName("TPERMs"), EnumGuiName("PulseResultDataTrendLinePhaseErrorRms")] TrendLinePhaseErrorRms,
      [ScpiName("TTBRatio"), EnumGuiName("PulseResultDataTrendLineTopBaseRatio")] TrendLineTopBaseRatio,
      [ScpiName("TTLEVel"), EnumGuiName("PulseResultDataTrendLineTopLevel")] TrendLineTopLevel,
      [ScpiName("TWIDTh"), EnumGuiName("PulseResultDataTrendLinePulseWidth")] TrendLinePulseWidth,
      /// <summary>
      /// The best-fit FM members share the TFM prefix, followed by Mean, 1, 2, Deviation, SLope or
      /// NL for mean, start, stop, peak-to-peak deviation, slope and integral nonlinearity.
      /// </summary>
      [ScpiName("TFMMean"), EnumGuiName("PulseResultDataTrendLineBestFitFMMean")] TrendLineBestFitFMMean,
      [ScpiName("TFM1"), EnumGuiName("PulseResultDataTrendLineBestFitFMStart")] TrendLineBestFitFMStart,
      [ScpiName("TFM2"), EnumGuiName("PulseResultDataTrendLineBestFitFMStop")] TrendLineBestFitFMStop,
      [ScpiName("TFMDeviation"), EnumGuiName("PulseResultDataTrendLineBestFitFMPeakToPeakDeviation")] TrendLineBestFitFMPeakToPeakDeviation,
      [ScpiName("TFMSLope"), EnumGuiName("PulseResultDataTrendLineBestFitFMSlope")] TrendLineBestFitFMSlope,
      [ScpiName("TFMNL"), EnumGuiName("PulseResultDataTrendLineBestFitFMIntegralNonlinearity")] TrendLineBestFitFMIntegralNonlinearity,
      /// <summary>
      /// The histogram block mirrors the trend-line block member for member and in the same order,
      /// from HBLEVel down to HFMNL. A measurement added to one family needs its twin added at the
      /// matching place in the other to keep the two lists aligned.
      /// </summary>
      [ScpiName("HBLEVel"), EnumGuiName("PulseResultDataHistogramBaseLevel")] HistogramBaseLevel,
      [ScpiName("HDRRate"), EnumGuiName("PulseResultDataHistogramDroopRate")] HistogramDroopRate,
      [ScpiName("HDRDB"), EnumGuiName("PulseResultDataHistogramDroopDb")] HistogramDroopDb,
      [ScpiName("HDRPercent"), EnumGuiName("PulseResultDataHistogramDroopPercent")] HistogramDroopPercent,
      [ScpiName("HDR1"), EnumGuiName("PulseResultDataHistogramDroopStart")] HistogramDroopStart,
      [ScpiName("HDR2"), EnumGuiName("PulseResultDataHistogramDroopStop")] HistogramDroopStop,
      [ScpiName("HDUTY"), EnumGuiName("PulseResultDataHistogramDutyCycle")] HistogramDutyCycle,
      [ScpiName("HFTIMe"), EnumGuiName("PulseResultDataHistogramFallTime")] HistogramFallTime,
      [ScpiName("HFEDGe"), EnumGuiName("PulseResultDataHistogramFallingEdge")] HistogramFallingEdge,
      [ScpiName("HFDEViation"), EnumGuiName("PulseResultDataHistogramFrequencyPeakToPeakDeviation")] HistogramFrequencyPeakToPeakDeviation,
      [ScpiName("HFDIFference"), EnumGuiName("PulseResultDataHistogramFrequencyPulseToPulseDifference")] HistogramFrequencyPulseToPulseDifference,
      [ScpiName("HFMean"), EnumGuiName("PulseResultDataHistogramFrequencyMean")] HistogramFrequencyMean,
      [ScpiName("HFELocation"), EnumGuiName("PulseResultDataHistogramFrequencyErrorPeakLocation")] HistogramFrequencyErrorPeakLocation,
      [ScpiName("HFEPeak"), EnumGuiName("PulseResultDataHistogramFrequencyErrorPeak")] HistogramFrequencyErrorPeak,
      [ScpiName("HPELocation"), EnumGuiName("PulseResultDataHistogramPhaseErrorPeakLocation")] HistogramPhaseErrorPeakLocation,
      [ScpiName("HPEPeak"), EnumGuiName("PulseResultDataHistogramPhaseErrorPeak")] HistogramPhaseErrorPeak,
      [ScpiName("HMLEVel"), EnumGuiName("PulseResultDataHistogramMeanLevel")] HistogramMeanLevel,
      [ScpiName("HOFF"), EnumGuiName("PulseResultDataHistogramOffTime")] HistogramOffTime,
      [ScpiName("HOLEVel"), EnumGuiName("PulseResultDataHistogramOnLevel")] HistogramOnLevel,
      [ScpiName("HODB"), EnumGuiName("PulseResultDataHistogramOvershootDb")] HistogramOvershootDb,
      [ScpiName("HOPERcent"), EnumGuiName("PulseResultDataHistogramOvershootPercent")] HistogramOvershootPercent,
      [ScpiName("HPLEVel"), EnumGuiName("PulseResultDataHistogramPeakLevel")] HistogramPeakLevel,
      [ScpiName("HPTARatio"), EnumGuiName("PulseResultDataHistogramPeakToAverage")] HistogramPeakToAvereage,
      [ScpiName("HPDEViation"), EnumGuiName("PulseResultDataHistogramPhasePeakToPeakDeviation")] HistogramPhasePeakToPeakDeviation,
      [ScpiName("HPDIFference"), EnumGuiName("PulseResultDataHistogramPhasePulseToPulseDifference")] HistogramPhasePulseToPulseDifference,
      [ScpiName("HPMean"), EnumGuiName("PulseResultDataHistogramPhaseMean")] HistogramPhaseMean,
      [ScpiName("HPRF"), EnumGuiName("PulseResultDataHistogramPrf")] HistogramPrf,
      [ScpiName("HPRI"), EnumGuiName("PulseResultDataHistogramPri")] HistogramPri,
      [ScpiName("HRDB"), EnumGuiName("PulseResultDataHistogramRippleDb")] HistogramRippleDb,
      [ScpiName("HRPERcent"), EnumGuiName("PulseResultDataHistogramRipplePercent")] HistogramRipplePercent,
      [ScpiName("HRTIMe"), EnumGuiName("PulseResultDataHistogramRiseTime")] HistogramRiseTime,
      [ScpiName("HREDGe"), EnumGuiName("PulseResultDataHistogramRisingEdge")] HistogramRisingEdge,
      [ScpiName("HFERMs"), EnumGuiName("PulseResultDataHistogramFrequencyErrorRms")] HistogramFrequencyErrorRms,
      [ScpiName("HPERMs"), EnumGuiName("PulseResultDataHistogramPhaseErrorRms")] HistogramPhaseErrorRms,
      [ScpiName("HTBRatio"), EnumGuiName("PulseResultDataHistogramTopBaseRatio")] HistogramTopBaseRatio,
      [ScpiName("HTLEVel"), EnumGuiName("PulseResultDataHistogramTopLevel")] HistogramTopLevel,
      [ScpiName("HWIDTh"), EnumGuiName("PulseResultDataHistogramPulseWidth")] HistogramPulseWidth,
      [ScpiName("HFMMean"), EnumGuiName("PulseResultDataHistogramBestFitFMMean")] HistogramBestFitFMMean,
      [ScpiName("HFM1"), EnumGuiName("PulseResultDataHistogramBestFitFMStart")] HistogramBestFitFMStart,
      [ScpiName("HFM2"), EnumGuiName("PulseResultDataHistogramBestFitFMStop")] HistogramBestFitFMStop,
      [ScpiName("HFMDeviation"), EnumGuiName("PulseResultDataHistogramBestFitFMPeakToPeakDeviation")] HistogramBestFitFMPeakToPeakDeviation,
      [ScpiName("HFMSLope"), EnumGuiName("PulseResultDataHistogramBestFitFMSlope")] HistogramBestFitFMSlope,
      [ScpiName("HFMNL"), EnumGuiName("PulseResultDataHistogramBestFitFMIntegralNonlinearity")] HistogramBestFitFMIntegralNonlinearity,

      /// <summary>
      /// A second trend-line block follows the histogram block, so neither family occupies one
      /// contiguous range of values. Code that tests family membership by comparing against range
      /// bounds has to account for both blocks.
      /// </summary>
      [ScpiName("TCC"), EnumGuiName("PulseResultDataTrendLineChipCount")] TrendLineChipCount,
      [ScpiName("TCWID"), EnumGuiName("PulseResultDataTrendLineChipWidth")] TrendLineChipWidth,
      [ScpiName("TCOFF"), EnumGuiName("PulseResultDataTrendLineChipOffset")] TrendLineChipOffset,
      /// <summary>
      /// The second best-fit FM set puts a 2 before the endpoint digit, giving TFM21 and TFM22
      /// beside TFM1 and TFM2. Slope and nonlinearity shorten to TFMS2 and TFMN2, not the longer
      /// TFMSLope-style spelling.
      /// </summary>
      [ScpiName("TFM21"), EnumGuiName("PulseResultDataTrendLineBestFitFMStart2")] TrendLineBestFitFMStart2,
      [ScpiName("TFM22"), EnumGuiName("PulseResultDataTrendLineBestFitFMStop2")] TrendLineBestFitFMStop2,
      [ScpiName("TFMS2"), EnumGuiName("PulseResultDataTrendLineBestFitFMSlope2")] TrendLineBestFitFMSlope2,
      [ScpiName("TFMN2"), EnumGuiName("PulseResultDataTrendLineBestFitFMIntegralNonlinearity2")] TrendLineBestFitFMIntegralNonlinearity2,
      /// <summary>
      /// The apex members end in F for apex frequency and T for apex offset time, matching the last
      /// word of their GUI keys.
      /// </summary>
      [ScpiName("TFMAF"), EnumGuiName("PulseResultDataTrendLineBestFitApexFrequency")] TrendLineBestFitApexFrequency,
      [ScpiName("TFMAT"), EnumGuiName("PulseResultDataTrendLineBestFitApexOffsetTime")] TrendLineBestFitApexOffsetTime,

      /// <summary>
      /// Histogram twins of the block just above, in the same order, with H in place of T in each
      /// token and Histogram in place of TrendLine in each key.
      /// </summary>
      [ScpiName("HCC"), EnumGuiName("PulseResultDataHistogramChipCount")] HistogramChipCount,
      [ScpiName("HCWID"), EnumGuiName("PulseResultDataHistogramChipWidth")] HistogramChipWidth,
      [ScpiName("HCOFF"), EnumGuiName("PulseResultDataHistogramChipOffset")] HistogramChipOffset,
      [ScpiName("HFM21"), EnumGuiName("PulseResultDataHistogramBestFitFMStart2")] HistogramBestFitFMStart2,
      [ScpiName("HFM22"), EnumGuiName("PulseResultDataHistogramBestFitFMStop2")] HistogramBestFitFMStop2,
      [ScpiName("HFMS2"), EnumGuiName("PulseResultDataHistogramBestFitFMSlope2")] HistogramBestFitFMSlope2,
      [ScpiName("HFMN2"), EnumGuiName("PulseResultDataHistogramBestFitFMIntegralNonlinearity2")] HistogramBestFitFMIntegralNonlinearity2,
      [ScpiName("HFMAF"), EnumGuiName("PulseResultDataHistogramBestFitApexFrequency")] HistogramBestFitApexFrequency,
      [ScpiName("HFMAT"), EnumGuiName("PulseResultDataHistogramBestFitApexOffsetTime")] HistogramBestFitApexOffsetTime,

      /// <summary>
      /// The two scatter members carry numbered tokens and have no trend-line or histogram
      /// counterpart.
      /// </summary>
      [ScpiName("SCAT1"), EnumGuiName("PulseResultDataScatter1")] Scatter1,
      [ScpiName("SCAT2"), EnumGuiName("PulseResultDataScatter2")] Scatter2,

      /// <summary>
      /// The last three members stand outside the T and H families. The two pulse-table items share
      /// the PT start in their tokens and PulseTable in their GUI keys.
      /// </summary>
      [ScpiName("PCORrelation"), EnumGuiName("PulseResultDataPowerCorrelation")] PowerCorrelation,
      [ScpiName("PTTRigger"), EnumGuiName("PulseResultDataPulseTableTrigger")] PulseTableTrigger,
      /// <summary>
      /// The trailing comma after the final member is legal C#, so a new member can be appended
      /// below without editing this line. Appending here, rather than inserting earlier, keeps
      /// every existing numeric value unchanged.
      /// </summary>
      [ScpiName("PTCFe"), EnumGuiName("PulseResultDataPulseTableCfe")] PulseTableCfe,
   }
}
