// Stand-in for the host platform's services: MeasEnumSupportLevel (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum MeasEnumSupportLevel
    {
    }
}
