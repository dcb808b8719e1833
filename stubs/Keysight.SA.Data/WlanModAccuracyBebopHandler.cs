// Stand-in for the host platform's data model: WlanModAccuracyBebopHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// Holds nested enums only; three are empty, and StdModeEnum lists the standard modes.
    /// </summary>
    public class WlanModAccuracyBebopHandler
    {
        public enum DescrType
        {
        }
        public enum MeasFilterType
        {
        }
        public enum RefFilterType
        {
        }
        public enum StdModeEnum
        {
            StdModeUnknown,
            StdModeNA,
            StdModeNonHt,
            StdModeHT_MM,
            StdModeHT_GF,
            StdModeVHT,
            StdModeHE_SU,
            StdModeHE_MU,
            StdModeHE_EXT,
            StdModeHE_TRIG_BASED,
        }
    }
}
