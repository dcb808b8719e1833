// Stand-in for the host platform's command (SCPI) and UI layer: RelativeSpecMarkerStepProvider (Keysight.Ccl.Api.Utility).
namespace Keysight.Ccl.Api.Utility
{
    public class RelativeSpecMarkerStepProvider
    {
        public RelativeSpecMarkerStepProvider(double a0, string a1, global::BriroDor.InstInterfaces.IDataDictionary a2) { }
    }
}
