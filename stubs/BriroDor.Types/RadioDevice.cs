// Stand-in for the host platform's data model: RadioDevice (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RadioDevice
    {
    }
}
