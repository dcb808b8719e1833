// Stand-in for the host platform's data model: MicrowavePathEnum (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MicrowavePathEnum
    {
    }
}
