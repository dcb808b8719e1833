/*
 * Shared key strings naming the peak table's size parameter and its text list.
 */
namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringPeak
    {
        public const string PeakTableSize = "Peak Table Size";
        public const string PeakListT = "PeakListT";

        public NameStringPeak()
        {
        }
    }
}
