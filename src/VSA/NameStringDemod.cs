/*
 * Holds the string keys for general demodulation settings and actions, which are shared by the VSA
 * measurement code. Every value begins with "Demod".
 */
using System.ComponentModel;

namespace BriroDor.Measurements.VSA
{
  [DesignerCategory("")] // suppress from GUI
  public class NameStringDemod
  {
    #region --- Demod Names ---

    /// <summary>
    /// The stored value is the key, not the field name. For example, CpmIndex holds "DemodCpmH" and
    /// EvmNormalizeRef holds "DemodNormRef", so any lookup must use these exact strings.
    /// </summary>
    public static readonly string ThreeGStd = "Demod3GStd";
    public static readonly string ApskRing2Ratio = "DemodApskRing2Ratio";
    public static readonly string ApskRing3Ratio = "DemodApskRing3Ratio";
    public static readonly string ClockDelayAdjust = "DemodClockDelayAdjust";
    public static readonly string CpmIndex = "DemodCpmH";
    public static readonly string CpmIndexAuto = "DemodCpmAutoH";
    public static readonly string CpmIndexUI = "DemodCpmIndexUI";
    public static readonly string EqualizerAdapt = "DemodEqualizerAdapt";
    public static readonly string EqualizerRunHold = "DemodEqualizerRunHold";
    public static readonly string EqualizerConvergence = "DemodEqualizerConvergence";
    public static readonly string EvmNormalizeRef = "DemodNormRef";
    public static readonly string NormEqConvergence = "DemodNormEqConvergence";
    public static readonly string EqualizerFilterLength = "DemodEqualizerFilterLength";
    public static readonly string EqualizerReset = "DemodEqualizerReset";
    public static readonly string EqualizerResetStrobe = "DemodEqualizerResetStrobe";
    public static readonly string EqualizerState = "DemodEqualizerState";
    public static readonly string FilterAlpha = "DemodFilterAlpha";
    public static readonly string LowSNR = "DemodLowSNR";
    public static readonly string MaxSamples = "DemodMaxSamples";
    public static readonly string MeasFilterReg = "DemodMeasFilterReg";
    public static readonly string MeasFilterType = "DemodMeasFilterType";
    public static readonly string MirrorSpectrum = "DemodMirrorSpectrum";

    /// <summary>
    /// static readonly strings are read at run time rather than copied into callers at compile
    /// time, so editing a value here changes it for every user of the field.
    /// </summary>
    public static readonly string MqamType = "DemodMqamType";
    public static readonly string Normalize = "DemodNormalize";
    public static readonly string NumSymbols = "DemodNumSymbols";
    public static readonly string OutputPtsPerSymbol = "DemodOutputPtsPerSymbol";
    public static readonly string PPSCoupled = "DemodPPSCoupled";
    public static readonly string PulseSearch = "DemodPulseSearch";
    public static readonly string RefFilterReg = "DemodRefFilterReg";
    public static readonly string RefFilterType = "DemodRefFilterType";
    public static readonly string SearchLength = "DemodSearchLength";
    public static readonly string SearchLengthUnit = "DemodSearchLengthUnit";
    public static readonly string SymbolRate = "DemodSymbolRate";
    public static readonly string SyncOffset = "DemodSyncOffset";
    public static readonly string SyncPattern = "DemodSyncPattern";
    public static readonly string SyncSearch = "DemodSyncSearch";
    /// <summary>
    /// UserRotateStepProvider reads DataDictionary under this key as an IEnumParameter and casts
    /// its Value to Format to pick a rotation step.
    /// </summary>
    public static readonly string Type = "DemodType";
    public static readonly string UserRotate = "DemodUserRotate";

    /// <summary>
    /// This string equals NameStringDemodIden.PresetToStandard, so both fields name the same entry.
    /// </summary>
    public static readonly string PresetToStandard = "DemodPresetToStandard";
    public static readonly string PresetView = "DemodPresetView";

    /// <summary>
    /// Unlike the other fields here, these two have names that repeat their values exactly.
    /// </summary>
    public static readonly string DemodFSKDevRefAuto = "DemodFSKDevRefAuto";
    public static readonly string DemodFSKDevRef = "DemodFSKDevRef";

    #endregion
  }
}
