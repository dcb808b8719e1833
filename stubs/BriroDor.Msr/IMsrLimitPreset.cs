// Stand-in for the host platform's services: IMsrLimitPreset (BriroDor.Msr).
namespace BriroDor.Msr
{
    public interface IMsrLimitPreset
    {
    }
}
