/*
 * Static readonly key strings. Each field's value is the text used for lookup, and it can differ
 * from the field name: AcqPoints holds ActualAcqPoints.
 */
namespace BriroDor.Measurements.PowerStep
{
    public class NameStringDataAcq
    {
        public NameStringDataAcq() { }
        public static readonly string AdcDither = "AdcDither";
        public static readonly string AcqPoints = "ActualAcqPoints";
        public static readonly string MaxPwr = "MaxPwr";
        public static readonly string MinPwr = "MinPwr";
        public static readonly string MeanPwr = "MeanPwr";
        public static readonly string PeakToMean = "PeakToMean";
        public static readonly string MaxPhase = "MaxPhase"; 
    }
}
