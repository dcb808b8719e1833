/*
 * Holds the string keys for iDEN demodulation settings and actions. DemodIdenStateFactory uses
 * these keys for its parameters and DataDictionary entries.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.VSA
{
  [DesignerCategory("")] // suppress from GUI
  public class NameStringDemodIden
  {
    public static readonly string ExtFreqLockRange = "DemodIDENExtFreqLockRange";
    public static readonly string FilterAlpha = "DemodIDENFilterAlpha";
    public static readonly string InclDroop = "DemodIDENInclDroop";
    public static readonly string InclHeaderSyms = "DemodIDENInclHeaderSyms";
    public static readonly string InclSyncPilotSyms = "DemodIDENInclSyncPilotSyms";
    public static readonly string MirrorSpectrum = "DemodIDENMirrorSpectrum";
    public static readonly string Normalize = "DemodIDENNormalize";
    public static readonly string PilotTrk = "DemodIDENPilotTrk";
    public static readonly string ResLen = "DemodIDENResLen";
    public static readonly string SearchLen = "DemodIDENSearchLen";
    public static readonly string Slot = "DemodIDENSlot";

    public static readonly string BERLimit = "DemodIDENBerLimit";
    public static readonly string Subchan = "DemodIDENSubchan";
    /// <summary>
    /// This is the only key here without the "Demod" prefix. It backs _UIWCarrier, which is
    /// distinct from the WCarrier key below.
    /// </summary>
    public static readonly string UIWCarrier = "UIDemodIDENWidenCarrier";
    public static readonly string WCarrier = "DemodIDENWidenCarrier";

    public static readonly string TestBer = "DemodIDENBerEnable";
    public static readonly string TestEvm = "DemodIDENMQualEnable";
    public static readonly string TestPvt = "DemodIDENPvtEnable";
    public static readonly string TimeScaleFactor = "DemodIDENTimeScaleFactor";
    public static readonly string MqualLimit = "DemodIDENMQualLimit";

    /// <summary>
    /// This key is used to store the preset-view action in the measurement's DataDictionary.
    /// </summary>
    public static readonly string PresetView = "PresetIdenDemodView";

    /// <summary>
    /// Same string as NameStringDemod.PresetToStandard. The factory registers its action under
    /// PresetToStd instead.
    /// </summary>
    public static readonly string PresetToStandard = "DemodPresetToStandard";
    public static readonly string PresetToStd = "DemodPresetToStd";
  }
}
