// Stand-in for the host platform's VSA engine: Enums (BriroDor.Vsa.HardwareExtensions.Interfaces).
namespace BriroDor.Vsa.HardwareExtensions.Interfaces
{
    public static class Enums
    {
        public enum SaveRecallTypes
        {
            None,
            MeasSetup,
            MeasSetupAndDataQuality,
        }
    }
}
