/*
 * Defines a fixed set of string constants that serve as names for CMMB EVM measurement results,
 * automation commands, measurement setup, view state and axis or display settings, grouped by
 * region. Each value is the literal text the name stands for; a member's name and its value often
 * differ, so any code that matches on text must use the value exactly as written here. Values come
 * in regular families such as a base quantity plus an "NAvg" companion, peak and peak-position
 * pairs, and per-view axis settings that combine an axis letter, a setting kind and a view.
 */
using System;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// Holds nothing but public const strings and is never instantiated for them; callers write
    /// NameStrings.Member. Because C# compiles a const's literal into every caller, editing a value
    /// here takes effect in another assembly only after that assembly is rebuilt as well.
    /// </summary>
    public class NameStrings
    {
        #region Result names
        /// <summary>
        /// Result-name values usually repeat the member name; where a member carries a "Res" prefix
        /// the value usually drops it, as with ResMER giving "MER". To find where a key is used by
        /// its text, search for the value rather than the member name.
        /// </summary>
        public const string IsResultsUpdated              = "IsResultsUpdated";
        public const string NeedSaveRawData               = "NeedSaveRawData";
        public const string MERDiffLimit                  = "MERDiffLimit";
        public const string SetupInfoBw                   = "SetupInfoBw";
        public const string ChannelPower                  = "ChannelPower";
        /// <summary>
        /// Averaged companions follow one rule: the value is the base value plus "NAvg". For
        /// example, "ChannelPower" pairs with "ChannelPowerNAvg" and "MER" with "MERNAvg". A new
        /// quantity that is averaged should keep this suffix.
        /// </summary>
        public const string ChannelPowerNAvg              = "ChannelPowerNAvg";
        public const string ResMER                        = "MER";
        public const string ResMERNAvg                    = "MERNAvg";
        /// <summary>
        /// Peak results come in pairs: the "pk" value holds the peak, and the "pkPos" value with
        /// the same stem names its position. This holds for MER, EVM, MagE and PE.
        /// </summary>
        public const string ResMERpk                      = "MERpk";
        public const string ResMERpkPos                   = "MERpkPos";
        public const string MERTest                       = "MERTest";
        public const string ResEVM                        = "EVM";
        public const string ResEVMNAvg                    = "EVMNAvg";
        public const string ResEVMpk                      = "EVMpk";
        public const string ResEVMpkPos                   = "EVMpkPos";
        public const string ResMagErms                    = "MagErms";
        public const string ResMagErmsNAvg                = "MagErmsNAvg";
        public const string ResMagEpk                     = "MagEpk";
        public const string ResMagEpkPos                  = "MagEpkPos";
        public const string ResPErms                      = "PErms";
        public const string ResPErmsNAvg                  = "PErmsNAvg";
        public const string ResPEpk                       = "PEpk";
        public const string ResPEpkPos                    = "PEpkPos";
        /// <summary>
        /// From here the values no longer match the shortened member names. ResFreqErr is
        /// "FrequencyError", ResAIdB is "GainImbalancedB", ResQE is "QuadErr" and ResTS is
        /// "TimingSkew". Each still has its own "NAvg" companion.
        /// </summary>
        public const string ResFreqErr                    = "FrequencyError";
        public const string ResFreqErrNAvg                = "FrequencyErrorNAvg";
        public const string ResAIdB                       = "GainImbalancedB";
        public const string ResAIdBNAvg                   = "GainImbalancedBNAvg";
        public const string ResQE                         = "QuadErr";
        public const string ResQENAvg                     = "QuadErrNAvg";
        public const string ResTS                         = "TimingSkew";
        public const string ResTSNAvg                     = "TimingSkewNAvg";
        public const string ResTrigDelay                  = "TrigDelay";
        public const string ResTrigDelayNAvg              = "TrigDelayNAvg";
        public const string SyncCurrentSlot               = "SyncCurrentSlot";
        public const string RegionIndex                   = "RegionIndex";
        public const string TransIndex                    = "TransIndex";
        /// <summary>
        /// Uses the underscore form "LCH_" that the LCH_ members below also use, so all of these
        /// values share one text prefix.
        /// </summary>
        public const string ResLCHNum                     = "LCH_Number";
        /// <summary>
        /// Three parts of the signal (Data, ContPilot and ScatPilot) are each given an EVM value
        /// and a MER value, and each of those has an "NAvg" companion, which makes twelve constants
        /// in all.
        /// </summary>
        public const string ResDataEVM                    = "DataEVM";
        public const string ResDataEVMNAvg                = "DataEVMNAvg";
        public const string ResContPilotEVM               = "ContPilotEVM";
        public const string ResContPilotEVMNAvg           = "ContPilotEVMNAvg";
        public const string ResScatPilotEVM               = "ScatPilotEVM";
        public const string ResScatPilotEVMNAvg           = "ScatPilotEVMNAvg";
        public const string ResDataMER                    = "DataMER";
        public const string ResDataMERNAvg                = "DataMERNAvg";
        public const string ResContPilotMER               = "ContPilotMER";
        public const string ResContPilotMERNAvg           = "ContPilotMERNAvg";
        public const string ResScatPilotMER               = "ScatPilotMER";
        public const string ResScatPilotMERNAvg           = "ScatPilotMERNAvg";
        /// <summary>
        /// Unlike the other Res members, these four keep "Res" inside their value, so
        /// "ResAmpvsFreqMaxSubCF" is the exact text to match, prefix included.
        /// </summary>
        public const string ResAmpvsFreqMaxSubCF          = "ResAmpvsFreqMaxSubCF";
        public const string ResAmpvsFreqMaxPos            = "ResAmpvsFreqMaxPos";
        public const string ResAmpvsFreqMinSubCF          = "ResAmpvsFreqMinSubCF";
        public const string ResAmpvsFreqMinPos            = "ResAmpvsFreqMinPos";
        /// <summary>
        /// Limit-test names for the two ends of flatness. They sit next to the max and min
        /// amplitude-versus-frequency results above, though the shown code does not link them.
        /// </summary>
        public const string MaxFlatnessTest               = "MaxFlatnessTest";
        public const string MinFlatnessTest               = "MinFlatnessTest";

        public const string MERLimit                      = "MERLimit";
        public const string MERLimitState                 = "MERLimitState";
        public const string ResIqRawData                  = "IqRawData";
        public const string ResIqMeas                     = "IqMeas";
        public const string ResIqRef                      = "IqRef";
        public const string ResEVMvsCarrier               = "EVMvsCarrier";
        public const string ResMERvsCarrier               = "MERvsCarrier";
        public const string ResMERvsLayer                 = "MERvsLayer";
        /// <summary>
        /// The value "ChanelAmpResponse" has no text in common with the member name ResAmpvsTime.
        /// Anything that compares or stores this key must use that exact spelling.
        /// </summary>
        public const string ResAmpvsTime                  = "ChanelAmpResponse";
        /// <summary>
        /// LCH_ values for start, length, modulation type, RS, LDPC, scrambling and interleaving,
        /// together with "LCH_Number" above.
        /// </summary>
        public const string ResLCHStart                   = "LCH_Start";
        public const string ResLCHLen                      = "LCH_Length";
        public const string ResLCHModType                 = "LCH_ModType";
        public const string ResLCHRS                      = "LCH_RS";
        public const string ResLCHLDPC                    = "LCH_LDPC";
        public const string ResLCHScramb                  = "LCH_Scramble";
        public const string ResLCHIntlv                   = "LCH_Interleaving";
        public const string ResAmpvsCarrier               = "AmpvsCarrier";
        public const string ResPhasevsCarrier             = "PhasevsCarrier";
        public const string ResGDvsCarrier                = "GDvsCarrier";
        /// <summary>
        /// MeasReadFetch and MeasReadFetchInvalidResults are separate keys. The second value is a
        /// phrase containing slashes and spaces, not a variant of the first, so it cannot be
        /// derived from it by appending text.
        /// </summary>
        public const string MeasReadFetch                 = "MeasReadFetch";
        public const string MeasReadFetchInvalidResults   = "MEAS/READ/FETC Invalid Results";
        /// <summary>
        /// Three invalid-state names: one for LCH and two for slots, with InvalidSlotFirst kept
        /// apart from InvalidSlot.
        /// </summary>
        public const string InvalidLCH                    = "InvalidLCH";
        public const string InvalidSlot                   = "InvalidSlot";
        public const string InvalidSlotFirst              = "InvalidSlotFirst";

        public const string LimitTest                     = "LimitTest";

        public const string MERvsSlot                     = "MERvsSlot";

        /// <summary>
        /// Peak-to-peak variation versus frequency for amplitude, phase and group delay. These
        /// mirror the AmpvsCarrier, PhasevsCarrier and GDvsCarrier trace names above.
        /// </summary>
        public const string ResPkToPkAmptdVsFreq          = "PkToPkAmptdVsFreq";
        public const string ResPkToPkPhaseVsFreq          = "PkToPkPhaseVsFreq";
        public const string ResPkToPkGroupDelayVsFreq     = "PkToPkGroupDelayVsFreq";
        #endregion
        #region Automation command
        /// <summary>
        /// Automation-command names; each value is spelled the same as its member.
        /// </summary>
        public const string IsFrameSync                   = "IsFrameSync";
        public const string ResetPeriod_Count             = "ResetPeriod_Count";
        public const string SyncTrigFlag                  = "SyncTrigFlag";
        #endregion
        #region Meas setup names
        /// <summary>
        /// Several setup values contain spaces, such as "EVM Meas Type", "SLCH Number", "Time Slot
        /// Start" and "Sample Rate". Others have none, such as "PLCHType" and "ModType". Text
        /// matching must respect the spaces exactly.
        /// </summary>
        public const string EVMMeasType                   = "EVM Meas Type";
        public const string PLCHType                      = "PLCHType";
        public const string SLCHNum                       = "SLCH Number";
        public const string PLCHModTypeDet                = "PLCHModTypeDet";
        public const string TimeSlotStart                 = "Time Slot Start";
        public const string TimeSlotLen                   = "Time Slot Len";
        public const string ModType                       = "ModType";
        /// <summary>
        /// The value is a full phrase, "EVM calculation reference", not an abbreviation like the
        /// member name.
        /// </summary>
        public const string EVMRef                        = "EVM calculation reference";
        /// <summary>
        /// The member is spelled MirroSpectrum while its value is "MirrorSpectrum". Callers use the
        /// member, and any stored or matched text uses the value.
        /// </summary>
        public const string MirroSpectrum                 = "MirrorSpectrum";
        public const string NumDemodSymbols               = "NumDemodSymbols";
        public const string SampleRate                    = "Sample Rate";
        public const string SampleRateState               = "Sample Rate State";
        /// <summary>
        /// These setup values have no spaces and repeat their member names.
        /// </summary>
        public const string OutofBandFilteringFlag        = "OutofBandFilteringFlag";
        public const string Equalization                  = "Equalization";
        public const string FFTStartPos                   = "FFTStartPos";
        public const string FrameTracking                 = "FrameTracking";
        public const string DetcTrigDelay                 = "DetcTrigDelay";
        #endregion
        #region View names
        /// <summary>
        /// View-name values mix forms: DispViewType repeats its member name, VecConstln maps to
        /// "VecAndConstln", and the display toggles and carrier or timeslot bounds use spaced
        /// phrases such as "Start Carrier Number".
        /// </summary>
        public const string DispViewType                  = "DispViewType";
        public const string DispViewTypeNum               = "DispViewTypeNum";
        public const string WindowFocus_IQ                = "WindowFocus_IQ";
        public const string WindowFocus_FR                = "WindowFocus_FR";
        public const string WindowFocus_SF                = "WindowFocus_SF";
        public const string VecConstln                    = "VecAndConstln";
        /// <summary>
        /// The value spells EVM as "Evm" and adds spaces, so it does not match the member name
        /// GraticuleOn.
        /// </summary>
        public const string GraticuleOn                   = "Evm Graticule On";
        public const string BarGraphOn                    = "Bar Graph On";
        public const string StartCarrNum                  = "Start Carrier Number";
        public const string StopCarrNum                   = "Stop Carrier Number";
        public const string TSIndex                       = "Timeslot Index";
        public const string CurrentTSStart                = "Current TS Start";
        public const string CurrentTSStop                 = "Current TS Stop";
        #endregion
        #region close setup name
        /// <summary>
        /// Per-view axis settings follow a grid: an axis letter (X or Y), then a kind (RefValue,
        /// ScaleDiv, RefPosition or AutoScaling), then a view such as EVMVsSubcarr. For example,
        /// XRefValueEVMVsSubcarr belongs to the EVM-versus-subcarrier view.
        /// </summary>
        public const string Aperture                      = "Aperture";
        public const string XScaleType                    = "XScaleType";
        /// <summary>
        /// A separate X scale type for the CirView, apart from XScaleType above.
        /// </summary>
        public const string XScaleTypeForCirView          = "XScaleTypeForCirView";
        public const string XRefValueMERVsFreq            = "XRefValueMERVsFreq";
        public const string XScaleDivMERVsFreq            = "XScaleDivMERVsFreq";
        public const string XRefValueEVMVsSubcarr         = "XRefValueEVMVsSubcarr";
        public const string XScaleDivEVMVsSubcarr         = "XScaleDivEVMVsSubcarr";
        public const string XRefPositionEVMVsSubcarr      = "XRefPositionEVMVsSubcarr";
        public const string XAutoScalingEVMVsSubcarr      = "XAutoScalingEVMVsSubcarr";
        public const string XRefValueMERVsSubcarr         = "XRefValueMERVsSubcarr";
        public const string XScaleDivMERVsSubcarr         = "XScaleDivMERVsSubcarr";
        public const string XRefPositionMERVsSubcarr      = "XRefPositionMERVsSubcarr";
        public const string XAutoScalingMERVsSubcarr      = "XAutoScalingMERVsSubcarr";
        public const string XRefValueAmpVsSubcarr         = "XRefValueAmpVsSubcarr";
        public const string XScaleDivAmpVsSubcarr         = "XScaleDivAmpVsSubcarr";
        public const string XRefPositionAmpVsSubcarr      = "XRefPositionAmpVsSubcarr";
        public const string XAutoScalingAmpVsSubcarr      = "XAutoScalingAmpVsSubcarr";
        public const string XRefValuePhaseVsSubcarr       = "XRefValuePhaseVsSubcarr";
        public const string XScaleDivPhaseVsSubcarr       = "XScaleDivPhaseVsSubcarr";
        public const string XRefPositionPhaseVsSubcarr    = "XRefPositionPhaseVsSubcarr";
        public const string XAutoScalingPhaseVsSubcarr    = "XAutoScalingPhaseVsSubcarr";
        public const string XRefValueGDVsSubcarr          = "XRefValueGDVsSubcarr";
        public const string XScaleDivGDVsSubcarr          = "XScaleDivGDVsSubcarr";
        public const string XRefPositionGDVsSubcarr       = "XRefPositionGDVsSubcarr";
        public const string XAutoScalingGDVsSubcarr       = "XAutoScalingGDVsSubcarr";
        /// <summary>
        /// The X grid holds all four kinds for amplitude versus time. AmpVsDistance, just below,
        /// has only RefValue and ScaleDiv.
        /// </summary>
        public const string XRefValueAmpVsTime            = "XRefValueAmpVsTime";
        public const string XScaleDivAmpVsTime            = "XScaleDivAmpVsTime";
        public const string XRefPositionAmpVsTime         = "XRefPositionAmpVsTime";
        public const string XAutoScalingAmpVsTime         = "XAutoScalingAmpVsTime";
        public const string XRefValueAmpVsDistance        = "XRefValueAmpVsDistance";
        public const string XScaleDivAmpVsDistance        = "XScaleDivAmpVsDistance";
        /// <summary>
        /// Spectrum and MER versus time each have all four X kinds.
        /// </summary>
        public const string XRefValueSpectrum             = "XRefValueSpectrum";
        public const string XScaleDivSpectrum             = "XScaleDivSpectrum";
        public const string XRefPositionSpectrum          = "XRefPositionSpectrum";
        public const string XAutoScalingSpectrum          = "XAutoScalingSpectrum";
        public const string XRefValueMERVsTime            = "XRefValueMERVsTime";
        public const string XScaleDivMERVsTime            = "XScaleDivMERVsTime";
        public const string XRefPositionMERVsTime         = "XRefPositionMERVsTime";
        public const string XAutoScalingMERVsTime         = "XAutoScalingMERVsTime";
        /// <summary>
        /// Span and the minimum and maximum power-versus-time values set the X range directly, not
        /// through a reference value and a per-division scale.
        /// </summary>
        public const string Span                          = "Span";
        public const string XMinimumPowerVsTime           = "XMinimumPowerVsTime";
        public const string XMaximumPowerVsTime           = "XMaximumPowerVsTime";
        public const string YScaleType                    = "YScaleType";
        /// <summary>
        /// There are six one-shot auto-scale flags: EVM, MER, and amplitude, phase and group delay
        /// versus carrier, plus amplitude versus time.
        /// </summary>
        public const string EVMAutoScaleOnceFlag          = "EVMAutoScaleOnceFlag";
        public const string MERAutoScaleOnceFlag          = "MERAutoScaleOnceFlag";
        public const string AmpCarrAutoScaleOnceFlag      = "AmpCarrAutoScaleOnceFlag";
        public const string PhaseCarrAutoScaleOnceFlag    = "PhaseCarrAutoScaleOnceFlag";
        public const string GDCarrAutoScaleOnceFlag       = "GDCarrAutoScaleOnceFlag";
        public const string AmpTimeAutoScaleOnceFlag      = "AmpTimeAutoScaleOnceFlag";
        /// <summary>
        /// Y members add Lin or Log between the kind and the view, for example
        /// YRefValueLogMERVsSubcarr. Six views times four kinds gives twenty-four constants, and
        /// each view keeps the same Lin or Log tag across all four.
        /// </summary>
        public const string YRefValueLinEVMVsSubcarr      = "YRefValueLinEVMVsSubcarr";
        public const string YRefValueLogMERVsSubcarr      = "YRefValueLogMERVsSubcarr";
        public const string YRefValueLogAMPVsSubcarr      = "YRefValueLogAMPVsSubcarr";
        public const string YRefValueLinPhaseVsSubcarr    = "YRefValueLinPhaseVsSubcarr";
        public const string YRefValueLinGDVsSubcarr       = "YRefValueLinGDVsSubcarr";
        public const string YRefValueLogAMPVsTime         = "YRefValueLogAMPVsTime";
        /// <summary>
        /// ScaleDiv entries for the same six views, in the same order as the RefValue entries
        /// above.
        /// </summary>
        public const string YScaleDivLinEVMVsSubcarr      = "YScaleDivLinEVMVsSubcarr";
        public const string YScaleDivLogMERVsSubcarr      = "YScaleDivLogMERVsSubcarr";
        public const string YScaleDivLogAMPVsSubcarr      = "YScaleDivLogAMPVsSubcarr";
        public const string YScaleDivLinPhaseVsSubcarr    = "YScaleDivLinPhaseVsSubcarr";
        public const string YScaleDivLinGDVsSubcarr       = "YScaleDivLinGDVsSubcarr";
        public const string YScaleDivLogAMPVsTime         = "YScaleDivLogAMPVsTime";
        /// <summary>
        /// RefPosition entries for the same six views.
        /// </summary>
        public const string YRefPositionLinEVMVsSubcarr   = "YRefPositionLinEVMVsSubcarr";
        public const string YRefPositionLogMERVsSubcarr   = "YRefPositionLogMERVsSubcarr";
        public const string YRefPositionLogAMPVsSubcarr   = "YRefPositionLogAMPVsSubcarr";
        public const string YRefPositionLinPhaseVsSubcarr = "YRefPositionLinPhaseVsSubcarr";
        public const string YRefPositionLinGDVsSubcarr    = "YRefPositionLinGDVsSubcarr";
        public const string YRefPositionLogAMPVsTime      = "YRefPositionLogAMPVsTime";
        /// <summary>
        /// AutoScaling entries for the same six views. These complete the Y grid.
        /// </summary>
        public const string YAutoScalingLinEVMVsSubcarr   = "YAutoScalingLinEVMVsSubcarr";
        public const string YAutoScalingLogMERVsSubcarr   = "YAutoScalingLogMERVsSubcarr";
        public const string YAutoScalingLogAMPVsSubcarr   = "YAutoScalingLogAMPVsSubcarr";
        public const string YAutoScalingLinPhaseVsSubcarr = "YAutoScalingLinPhaseVsSubcarr";
        public const string YAutoScalingLinGDVsSubcarr    = "YAutoScalingLinGDVsSubcarr";
        public const string YAutoScalingLogAMPVsTime      = "YAutoScalingLogAMPVsTime";
        /// <summary>
        /// Per-division Y scale for the magnitude and IQ displays. These sit outside the Lin/Log
        /// grid.
        /// </summary>
        public const string YScalePerDivisionMag          = "YScalePerDivisionMag";
        public const string YScalePerDivisionIQ           = "YScalePerDivisionIQ";
        public const string MarkerXSubCarrier             = "MarkerXSubCarrier";
        /// <summary>
        /// Dither state for the ADC. It is the last constant and its value repeats the member name.
        /// </summary>
        public const string AdcDitherState                = "AdcDitherState";
        #endregion
    }
}
