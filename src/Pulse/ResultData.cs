/*
 * Defines the pulse-measurement result types as one enum, with values 0 through 119. Each member
 * carries two attribute strings: a SCPI mnemonic and a GUI name key. The members fall into blocks:
 * time, spectrum and table results (0–11), trend-line results (12–54), histogram results (55–97),
 * a second trend-line block (98–106) and a second histogram block (107–115), then scatter, long
 * pulse table and power correlation (116–119). Every member has an explicit value, so reordering
 * the source lines changes no number, and a new member must take a value not already used.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// The general enum that repersents all the data types across all the views.
    /// </summary>
    public enum ResultData
    {
        /// <summary>
        /// First member of the basic result block, 0 through 11. The SCPI mnemonics follow the
        /// standard SCPI mixed-case convention: the uppercase letters form the short form and the
        /// lowercase letters are the optional rest of the long form. So "AMPLitude" has the short
        /// form AMPL and the long form AMPLITUDE. The GUI key is a separate string, so a maintainer
        /// can change one without touching the other.
        /// </summary>
        [ScpiName("AMPLitude")]
        [EnumGuiName("PulseResultDataAmplitude")]
        AmplitudeTime = 0,

        [ScpiName("PHASe")]
        [EnumGuiName("PulseResultDataPhase")]
        PhaseTime = 1,

        /// <summary>
        /// Under the mixed-case convention, "FM" is all uppercase and is its own short form.
        /// "FMSPectrum" has the short form FMSP, so the two mnemonics stay distinct even though one
        /// starts with the other.
        /// </summary>
        [ScpiName("FM")]
        [EnumGuiName("PulseResultDataFMTime")]
        FMTime = 2,

        [ScpiName("FMSPectrum")]
        [EnumGuiName("PulseResultDataFMSpectrum")]
        FMSpectrum = 3,

        /// <summary>
        /// RawTime keeps value 4 between the phase and FM entries and the spectrum entries. Code
        /// that stores or compares the integer sees 4, whatever the position of the line.
        /// </summary>
        [ScpiName("RTIMe")]
        [EnumGuiName("PulseResultDataRawTime")]
        RawTime = 4,

        [ScpiName("SPECtrum")]
        [EnumGuiName("PulseResultDataSpectrum")]
        Spectrum = 5,

        /// <summary>
        /// Spectrogram and SpectrumDensity (6 and 7) have unrelated mnemonics, SGR and SDEN in
        /// short form, even though their member names share a prefix.
        /// </summary>
        [ScpiName("SGRam")]
        [EnumGuiName("PulseResultDataSpectrogram")]
        Spectrogram = 6,

        [ScpiName("SDENsity")]
        [EnumGuiName("PulseResultDataSpectrumDensity")]
        SpectrumDensity = 7,

        [ScpiName("PDF")]
        [EnumGuiName("PulseResultDataPdf")]
        Pdf = 8,

        /// <summary>
        /// Three table results occupy 9 through 11. The mnemonics "TABLe", "CURTable" and
        /// "CUMTable" give the short forms TABL, CURT and CUMT. CURT and CUMT differ only in their
        /// third letter.
        /// </summary>
        [ScpiName("TABLe")]
        [EnumGuiName("PulseResultDataPulseTable")]
        PulseTable = 9,

        [ScpiName("CURTable")]
        [EnumGuiName("PulseResultDataCurrentStats")]
        CurrentStats = 10,

        [ScpiName("CUMTable")]
        [EnumGuiName("PulseResultDataCumulativeStats")]
        CumulativeStats = 11,

        /// <summary>
        /// Start of the first trend-line block, 12 through 54. Every mnemonic here begins with "T".
        /// Its histogram counterpart at 55 through 97 uses the same remainder after an "H" prefix,
        /// in the same order. So TBLEVel (12) pairs with HBLEVel (55), a fixed offset of 43
        /// throughout this block.
        /// </summary>
        [ScpiName("TBLEVel")]
        [EnumGuiName("PulseResultDataTrendLineBaseLevel")]
        TrendLineBaseLevel = 12,

        [ScpiName("TDRRate")]
        [EnumGuiName("PulseResultDataTrendLineDroopRate")]
        TrendLineDroopRate = 13,

        [ScpiName("TDRDB")]
        [EnumGuiName("PulseResultDataTrendLineDroopDb")]
        TrendLineDroopDb = 14,

        [ScpiName("TDRPercent")]
        [EnumGuiName("PulseResultDataTrendLineDroopPercent")]
        TrendLineDroopPercent = 15,

        /// <summary>
        /// Digits such as the 1 in "TDR1" have no case. The mnemonic has no lowercase tail, so the
        /// whole string, TDR1, is both short and long form. TDR2 (17) is its pair.
        /// </summary>
        [ScpiName("TDR1")]
        [EnumGuiName("PulseResultDataTrendLineDroopStart")]
        TrendLineDroopStart = 16,

        [ScpiName("TDR2")]
        [EnumGuiName("PulseResultDataTrendLineDroopStop")]
        TrendLineDroopStop = 17,

        [ScpiName("TDUTY")]
        [EnumGuiName("PulseResultDataTrendLineDutyCycle")]
        TrendLineDutyCycle = 18,

        [ScpiName("TFTIMe")]
        [EnumGuiName("PulseResultDataTrendLineFallTime")]
        TrendLineFallTime = 19,

        [ScpiName("TFEDGe")]
        [EnumGuiName("PulseResultDataTrendLineFallingEdge")]
        TrendLineFallingEdge = 20,

        [ScpiName("TFDEViation")]
        [EnumGuiName("PulseResultDataTrendLineFrequencyPeakToPeakDeviation")]
        TrendLineFrequencyPeakToPeakDeviation = 21,

        [ScpiName("TFDIFference")]
        [EnumGuiName("PulseResultDataTrendLineFrequencyPulseToPulseDifference")]
        TrendLineFrequencyPulseToPulseDifference = 22,

        /// <summary>
        /// "TFMean" has the short form TFM. Other mnemonics such as "TFMMean" (49) and "TFM1" (50)
        /// start with those same letters but have longer uppercase parts, TFMM and TFM1.
        /// </summary>
        [ScpiName("TFMean")]
        [EnumGuiName("PulseResultDataTrendLineFrequencyMean")]
        TrendLineFrequencyMean = 23,

        [ScpiName("TFELocation")]
        [EnumGuiName("PulseResultDataTrendLineFrequencyErrorPeakLocation")]
        TrendLineFrequencyErrorPeakLocation = 24,

        [ScpiName("TFEPeak")]
        [EnumGuiName("PulseResultDataTrendLineFrequencyErrorPeak")]
        TrendLineFrequencyErrorPeak = 25,

        [ScpiName("TPELocation")]
        [EnumGuiName("PulseResultDataTrendLinePhaseErrorPeakLocation")]
        TrendLinePhaseErrorPeakLocation = 26,

        [ScpiName("TPEPeak")]
        [EnumGuiName("PulseResultDataTrendLinePhaseErrorPeak")]
        TrendLinePhaseErrorPeak = 27,

        [ScpiName("TMLEVel")]
        [EnumGuiName("PulseResultDataTrendLineMeanLevel")]
        TrendLineMeanLevel = 28,

        [ScpiName("TOFF")]
        [EnumGuiName("PulseResultDataTrendLineOffTime")]
        TrendLineOffTime = 29,

        [ScpiName("TOLEVel")]
        [EnumGuiName("PulseResultDataTrendLineOnLevel")]
        TrendLineOnLevel = 30,

        [ScpiName("TODB")]
        [EnumGuiName("PulseResultDataTrendLineOvershootDb")]
        TrendLineOvershootDb = 31,

        [ScpiName("TOPERcent")]
        [EnumGuiName("PulseResultDataTrendLineOvershootPercent")]
        TrendLineOvershootPercent = 32,

        [ScpiName("TPLEVel")]
        [EnumGuiName("PulseResultDataTrendLinePeakLevel")]
        TrendLinePeakLevel = 33,

        /// <summary>
        /// The GUI key here is "PulseResultDataTrendLinePeakToAverage", and the member name differs
        /// from it. Any lookup must use the attribute string, not a value built from the member
        /// name.
        /// </summary>
        [ScpiName("TPTARatio")]
        [EnumGuiName("PulseResultDataTrendLinePeakToAverage")]
        TrendLinePeakToAvereage = 34,

        [ScpiName("TPDEViation")]
        [EnumGuiName("PulseResultDataTrendLinePhasePeakToPeakDeviation")]
        TrendLinePhasePeakToPeakDeviation = 35,

        [ScpiName("TPDIFference")]
        [EnumGuiName("PulseResultDataTrendLinePhasePulseToPulseDifference")]
        TrendLinePhasePulseToPulseDifference = 36,

        [ScpiName("TPMean")]
        [EnumGuiName("PulseResultDataTrendLinePhaseMean")]
        TrendLinePhaseMean = 37,

        /// <summary>
        /// TrendLinePrf (38) and TrendLinePri (39) differ by one letter in both the member name and
        /// the mnemonic, TPRF versus TPRI. Their histogram partners are 81 and 82, that is, 38+43
        /// and 39+43.
        /// </summary>
        [ScpiName("TPRF")]
        [EnumGuiName("PulseResultDataTrendLinePrf")]
        TrendLinePrf = 38,

        [ScpiName("TPRI")]
        [EnumGuiName("PulseResultDataTrendLinePri")]
        TrendLinePri = 39,

        [ScpiName("TRDB")]
        [EnumGuiName("PulseResultDataTrendLineRippleDb")]
        TrendLineRippleDb = 40,

        [ScpiName("TRPERcent")]
        [EnumGuiName("PulseResultDataTrendLineRipplePercent")]
        TrendLineRipplePercent = 41,

        [ScpiName("TRTIMe")]
        [EnumGuiName("PulseResultDataTrendLineRiseTime")]
        TrendLineRiseTime = 42,

        [ScpiName("TREDGe")]
        [EnumGuiName("PulseResultDataTrendLineRisingEdge")]
        TrendLineRisingEdge = 43,

        [ScpiName("TFERMs")]
        [EnumGuiName("PulseResultDataTrendLineFrequencyErrorRms")]
        TrendLineFrequencyErrorRms = 44,

        [ScpiName("TPERMs")]
        [EnumGuiName("PulseResultDataTrendLinePhaseErrorRms")]
        TrendLinePhaseErrorRms = 45,

        [ScpiName("TTBRatio")]
        [EnumGuiName("PulseResultDataTrendLineTopBaseRatio")]
        TrendLineTopBaseRatio = 46,

        [ScpiName("TTLEVel")]
        [EnumGuiName("PulseResultDataTrendLineTopLevel")]
        TrendLineTopLevel = 47,

        [ScpiName("TWIDTh")]
        [EnumGuiName("PulseResultDataTrendLinePulseWidth")]
        TrendLinePulseWidth = 48,

        /// <summary>
        /// The best-fit FM entries run from 49 to 54 and all start with "TFM". Their mirrored
        /// histogram entries run from 92 to 97 with "HFM".
        /// </summary>
        [ScpiName("TFMMean")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMMean")]
        TrendLineBestFitFMMean = 49,

        [ScpiName("TFM1")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMStart")]
        TrendLineBestFitFMStart = 50,

        [ScpiName("TFM2")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMStop")]
        TrendLineBestFitFMStop = 51,

        [ScpiName("TFMDeviation")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMPeakToPeakDeviation")]
        TrendLineBestFitFMPeakToPeakDeviation = 52,

        [ScpiName("TFMSLope")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMSlope")]
        TrendLineBestFitFMSlope = 53,

        /// <summary>
        /// Last member of the first trend-line block. The next value, 55, opens the histogram block
        /// rather than continuing the trend-line entries, so trend-line members are not one
        /// contiguous range.
        /// </summary>
        [ScpiName("TFMNL")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMIntegralNonlinearity")]
        TrendLineBestFitFMIntegralNonlinearity = 54,



        /// <summary>
        /// Start of the first histogram block, 55 through 97. It repeats the trend-line list at 12
        /// through 54 in the same order, member for member, with "Histogram" in place of
        /// "TrendLine" and "H" in place of "T" in the mnemonic. Worked example: HistogramDutyCycle
        /// = 61 = 18 + 43, where TrendLineDutyCycle is 18.
        /// </summary>
        [ScpiName("HBLEVel")]
        [EnumGuiName("PulseResultDataHistogramBaseLevel")]
        HistogramBaseLevel = 55,

        [ScpiName("HDRRate")]
        [EnumGuiName("PulseResultDataHistogramDroopRate")]
        HistogramDroopRate = 56,

        [ScpiName("HDRDB")]
        [EnumGuiName("PulseResultDataHistogramDroopDb")]
        HistogramDroopDb = 57,

        [ScpiName("HDRPercent")]
        [EnumGuiName("PulseResultDataHistogramDroopPercent")]
        HistogramDroopPercent = 58,

        [ScpiName("HDR1")]
        [EnumGuiName("PulseResultDataHistogramDroopStart")]
        HistogramDroopStart = 59,

        [ScpiName("HDR2")]
        [EnumGuiName("PulseResultDataHistogramDroopStop")]
        HistogramDroopStop = 60,

        [ScpiName("HDUTY")]
        [EnumGuiName("PulseResultDataHistogramDutyCycle")]
        HistogramDutyCycle = 61,

        [ScpiName("HFTIMe")]
        [EnumGuiName("PulseResultDataHistogramFallTime")]
        HistogramFallTime = 62,

        [ScpiName("HFEDGe")]
        [EnumGuiName("PulseResultDataHistogramFallingEdge")]
        HistogramFallingEdge = 63,

        [ScpiName("HFDEViation")]
        [EnumGuiName("PulseResultDataHistogramFrequencyPeakToPeakDeviation")]
        HistogramFrequencyPeakToPeakDeviation = 64,

        [ScpiName("HFDIFference")]
        [EnumGuiName("PulseResultDataHistogramFrequencyPulseToPulseDifference")]
        HistogramFrequencyPulseToPulseDifference = 65,

        [ScpiName("HFMean")]
        [EnumGuiName("PulseResultDataHistogramFrequencyMean")]
        HistogramFrequencyMean = 66,

        [ScpiName("HFELocation")]
        [EnumGuiName("PulseResultDataHistogramFrequencyErrorPeakLocation")]
        HistogramFrequencyErrorPeakLocation = 67,

        [ScpiName("HFEPeak")]
        [EnumGuiName("PulseResultDataHistogramFrequencyErrorPeak")]
        HistogramFrequencyErrorPeak = 68,

        [ScpiName("HPELocation")]
        [EnumGuiName("PulseResultDataHistogramPhaseErrorPeakLocation")]
        HistogramPhaseErrorPeakLocation = 69,

        [ScpiName("HPEPeak")]
        [EnumGuiName("PulseResultDataHistogramPhaseErrorPeak")]
        HistogramPhaseErrorPeak = 70,

        [ScpiName("HMLEVel")]
        [EnumGuiName("PulseResultDataHistogramMeanLevel")]
        HistogramMeanLevel = 71,

        [ScpiName("HOFF")]
        [EnumGuiName("PulseResultDataHistogramOffTime")]
        HistogramOffTime = 72,

        [ScpiName("HOLEVel")]
        [EnumGuiName("PulseResultDataHistogramOnLevel")]
        HistogramOnLevel = 73,

        [ScpiName("HODB")]
        [EnumGuiName("PulseResultDataHistogramOvershootDb")]
        HistogramOvershootDb = 74,

        [ScpiName("HOPERcent")]
        [EnumGuiName("PulseResultDataHistogramOvershootPercent")]
        HistogramOvershootPercent = 75,

        [ScpiName("HPLEVel")]
        [EnumGuiName("PulseResultDataHistogramPeakLevel")]
        HistogramPeakLevel = 76,

        /// <summary>
        /// Mirrors TrendLinePeakToAvereage at 34, with 34 + 43 = 77. The member name keeps the same
        /// spelling as its trend-line partner, while the GUI key reads "PeakToAverage".
        /// </summary>
        [ScpiName("HPTARatio")]
        [EnumGuiName("PulseResultDataHistogramPeakToAverage")]
        HistogramPeakToAvereage = 77,

        [ScpiName("HPDEViation")]
        [EnumGuiName("PulseResultDataHistogramPhasePeakToPeakDeviation")]
        HistogramPhasePeakToPeakDeviation = 78,

        [ScpiName("HPDIFference")]
        [EnumGuiName("PulseResultDataHistogramPhasePulseToPulseDifference")]
        HistogramPhasePulseToPulseDifference = 79,

        [ScpiName("HPMean")]
        [EnumGuiName("PulseResultDataHistogramPhaseMean")]
        HistogramPhaseMean = 80,

        [ScpiName("HPRF")]
        [EnumGuiName("PulseResultDataHistogramPrf")]
        HistogramPrf = 81,

        [ScpiName("HPRI")]
        [EnumGuiName("PulseResultDataHistogramPri")]
        HistogramPri = 82,

        [ScpiName("HRDB")]
        [EnumGuiName("PulseResultDataHistogramRippleDb")]
        HistogramRippleDb = 83,

        [ScpiName("HRPERcent")]
        [EnumGuiName("PulseResultDataHistogramRipplePercent")]
        HistogramRipplePercent = 84,

        [ScpiName("HRTIMe")]
        [EnumGuiName("PulseResultDataHistogramRiseTime")]
        HistogramRiseTime = 85,

        [ScpiName("HREDGe")]
        [EnumGuiName("PulseResultDataHistogramRisingEdge")]
        HistogramRisingEdge = 86,

        [ScpiName("HFERMs")]
        [EnumGuiName("PulseResultDataHistogramFrequencyErrorRms")]
        HistogramFrequencyErrorRms = 87,

        [ScpiName("HPERMs")]
        [EnumGuiName("PulseResultDataHistogramPhaseErrorRms")]
        HistogramPhaseErrorRms = 88,

        [ScpiName("HTBRatio")]
        [EnumGuiName("PulseResultDataHistogramTopBaseRatio")]
        HistogramTopBaseRatio = 89,

        [ScpiName("HTLEVel")]
        [EnumGuiName("PulseResultDataHistogramTopLevel")]
        HistogramTopLevel = 90,

        [ScpiName("HWIDTh")]
        [EnumGuiName("PulseResultDataHistogramPulseWidth")]
        HistogramPulseWidth = 91,

        [ScpiName("HFMMean")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMMean")]
        HistogramBestFitFMMean = 92,

        [ScpiName("HFM1")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMStart")]
        HistogramBestFitFMStart = 93,

        [ScpiName("HFM2")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMStop")]
        HistogramBestFitFMStop = 94,

        [ScpiName("HFMDeviation")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMPeakToPeakDeviation")]
        HistogramBestFitFMPeakToPeakDeviation = 95,

        [ScpiName("HFMSLope")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMSlope")]
        HistogramBestFitFMSlope = 96,

        /// <summary>
        /// End of the first histogram block. Value 98 starts a second trend-line block instead of
        /// more histogram entries, so the mapping between trend-line and histogram values has two
        /// different offsets.
        /// </summary>
        [ScpiName("HFMNL")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMIntegralNonlinearity")]
        HistogramBestFitFMIntegralNonlinearity = 97,

        /// <summary>
        /// Second trend-line block, 98 through 106: chip and second best-fit entries. Its histogram
        /// partners sit at 107 through 115, an offset of 9 rather than 43. So TrendLineChipCount
        /// (98) pairs with HistogramChipCount (107). Any arithmetic that maps one kind to the other
        /// must check which block the value falls in.
        /// </summary>
        [ScpiName("TCC")]
        [EnumGuiName("PulseResultDataTrendLineChipCount")]
        TrendLineChipCount = 98,

        [ScpiName("TCWID")]
        [EnumGuiName("PulseResultDataTrendLineChipWidth")]
        TrendLineChipWidth = 99,

        [ScpiName("TCOFF")]
        [EnumGuiName("PulseResultDataTrendLineChipOffset")]
        TrendLineChipOffset = 100,

        /// <summary>
        /// "TFM21" and "TFM22" are all uppercase and digits, so each is its own short form. The
        /// trailing 1 or 2 parallels the "TDR1" and "TDR2" pattern, and the name suffix 2 matches
        /// the member's trailing 2.
        /// </summary>
        [ScpiName("TFM21")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMStart2")]
        TrendLineBestFitFMStart2 = 101,

        [ScpiName("TFM22")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMStop2")]
        TrendLineBestFitFMStop2 = 102,

        [ScpiName("TFMS2")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMSlope2")]
        TrendLineBestFitFMSlope2 = 103,

        [ScpiName("TFMN2")]
        [EnumGuiName("PulseResultDataTrendLineBestFitFMIntegralNonlinearity2")]
        TrendLineBestFitFMIntegralNonlinearity2 = 104,

        /// <summary>
        /// The apex entries at 105 and 106 close the second trend-line block. Their histogram
        /// partners are 114 and 115, each 9 higher.
        /// </summary>
        [ScpiName("TFMAF")]
        [EnumGuiName("PulseResultDataTrendLineBestFitApexFrequency")]
        TrendLineBestFitApexFrequency = 105,

        [ScpiName("TFMAT")]
        [EnumGuiName("PulseResultDataTrendLineBestFitApexOffsetTime")]
        TrendLineBestFitApexOffsetTime = 106,

        /// <summary>
        /// Second histogram block, 107 through 115. It mirrors 98 through 106 in the same order,
        /// and each "HC…" or "HFM…" mnemonic matches its "TC…" or "TFM…" partner after the first
        /// letter.
        /// </summary>
        [ScpiName("HCC")]
        [EnumGuiName("PulseResultDataHistogramChipCount")]
        HistogramChipCount = 107,

        [ScpiName("HCWID")]
        [EnumGuiName("PulseResultDataHistogramChipWidth")]
        HistogramChipWidth = 108,

        [ScpiName("HCOFF")]
        [EnumGuiName("PulseResultDataHistogramChipOffset")]
        HistogramChipOffset = 109,

        [ScpiName("HFM21")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMStart2")]
        HistogramBestFitFMStart2 = 110,

        [ScpiName("HFM22")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMStop2")]
        HistogramBestFitFMStop2 = 111,

        [ScpiName("HFMS2")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMSlope2")]
        HistogramBestFitFMSlope2 = 112,

        [ScpiName("HFMN2")]
        [EnumGuiName("PulseResultDataHistogramBestFitFMIntegralNonlinearity2")]
        HistogramBestFitFMIntegralNonlinearity2 = 113,

        [ScpiName("HFMAF")]
        [EnumGuiName("PulseResultDataHistogramBestFitApexFrequency")]
        HistogramBestFitApexFrequency = 114,

        /// <summary>
        /// Last histogram entry, 115. Its trend-line partner is TrendLineBestFitApexOffsetTime at
        /// 106, that is, 115 − 9.
        /// </summary>
        [ScpiName("HFMAT")]
        [EnumGuiName("PulseResultDataHistogramBestFitApexOffsetTime")]
        HistogramBestFitApexOffsetTime = 115,

        /// <summary>
        /// The scatter results, 116 and 117, have no trend-line or histogram partner. "SCAT1" and
        /// "SCAT2" are all uppercase plus a digit, so the whole string is the short form.
        /// </summary>
        [ScpiName("SCAT1")]
        [EnumGuiName("PulseResultDataScatter1")]
        Scatter1 = 116,

        [ScpiName("SCAT2")]
        [EnumGuiName("PulseResultDataScatter2")]
        Scatter2 = 117,

        /// <summary>
        /// LongPulseTable (118) is a fourth table-style result, separate from the three at 9
        /// through 11. Its mnemonic "FPTable" has the short form FPT.
        /// </summary>
        [ScpiName("FPTable")]
        [EnumGuiName("PulseResultDataLongPulseTable")]
        LongPulseTable = 118,
                
        /// <summary>
        /// Last and highest member. It has no trailing comma, so appending a member needs a comma
        /// here. The next free value is 120. Because C# lets two members share a value, reusing a
        /// number would make two names compare equal.
        /// </summary>
        [ScpiName("PCORrelation")]
        [EnumGuiName("PulseResultDataPowerCorrelation")]
        PowerCorrelation = 119

    }
}
