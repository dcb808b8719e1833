namespace BriroDor.Measurements
{
  /// <summary>
  /// Defines IQCommon_ constant strings used to name some IQCommon state objects.
  /// </summary>
  [System.ComponentModel.DesignerCategory("")] 
  public class NameStringIQCommon
  {
    /// <summary>
    /// These keys name the parameters in the shared state, so renaming a value breaks lookups by
    /// that key.
    /// </summary>
    public const string SampleInterval = "IQCommon_SampleInterval";
    public const string SampleRate = "IQCommon_SampleRate";
    public const string CaptureTime = "IQCommon_CaptureTime";
    /// <summary>
    /// The constant's name and its string differ; code outside this class looks it up by the
    /// string.
    /// </summary>
    public const string IFFilterShape = "IQCommon_IFFilterType";
    public const string IFGainState = "IQCommon_IFGainState";
    public const string IFGainAuto = "IQCommon_IFGainAuto";
  }
}
