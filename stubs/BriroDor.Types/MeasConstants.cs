// Stand-in for the host platform's data model: MeasConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MeasConstants
    {
        // Remote-command names of the analog demodulation measurements.
        public static class MeasNode
        {
            public const string AM = "AM";
            public const string FM = "FM";
            public const string PM = "PM";
            public const string FM_STEREO = "FMSTereo";
        }
    }
}
