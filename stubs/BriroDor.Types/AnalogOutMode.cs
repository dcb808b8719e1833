// Stand-in for the host platform's data model: AnalogOutMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AnalogOutMode
    {
    }
}
