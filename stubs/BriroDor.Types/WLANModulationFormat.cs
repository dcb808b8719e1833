// Stand-in for the host platform's data model: WLANModulationFormat (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLANModulationFormat
    {
    }
}
