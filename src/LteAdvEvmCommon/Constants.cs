/*
 * Shared constants for these measurements: the command tree root, the invalid-result markers, a 50
 * ohm impedance, and the LTE slot, subframe, half-frame and frame durations in seconds.
 */
namespace BriroDor.Measurements.LteAdvEvmCommon
{
  /// <summary>
  /// Measurement-wise Constants class
  /// </summary>
  public class Constants
  {
    public const string SCPI_ROOT = "CEVM"; /**< @brief Command Tree Root Template Setting*/
    public const int INVALID_RESULT_INTVALUE = -999;
    /// <summary>
    /// Cast from the int marker, so both forms equal -999.
    /// </summary>
    public const double INVALID_RESULT_VALUE = (double)INVALID_RESULT_INTVALUE;
    public const string INVALID_RESULT_STRING = "---";
    public const double IMPEDANCE = 50.0; // Ohms
    public const double SlotDuration = 0.5e-3;
    public const double SubframeDuration = 1.0e-3;
    public const double HalfFrameDuration = 5.0e-3;
    public const double FrameDuration = 10.0e-3;
  }
}
