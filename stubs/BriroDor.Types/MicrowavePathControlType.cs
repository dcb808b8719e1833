// Stand-in for the host platform's data model: MicrowavePathControlType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MicrowavePathControlType
    {
        MicrowavePresel15G,
        MicrowavePresel26G,
        MicrowavePathOptionHigh,
    }
}
