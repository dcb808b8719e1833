// Stand-in for the host platform's data model: AnalogModulation (BriroDor.Data).
namespace BriroDor.Data
{
    public enum AnalogModulation
    {
        AM,
        FM,
        PM,
    }
}
