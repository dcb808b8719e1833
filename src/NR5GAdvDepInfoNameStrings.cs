/*
 * Holds dependency-info name strings for advanced NR5G settings. Each value repeats its
 * identifier, so a constant and its text can stand in for each other.
 */
namespace BriroDor.Measurements
{
    static public class NR5GAdvDepInfoNameStrings
    {
        public const string ChpIntegBwDepInfo = "ChpIntegBwDepInfo";
        public const string SemIntegBwDepInfo = "SemIntegBwDepInfo";
        public const string AcpMeasurementNoiseBwDepInfo = "AcpMeasurementNoiseBwDepInfo";
        public const string ModeOfOperationsDepInfo = "ModeOfOperationsDepInfo";
    }
}
