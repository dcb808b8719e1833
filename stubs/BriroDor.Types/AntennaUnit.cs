// Stand-in for the host platform's data model: AntennaUnit (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AntennaUnit
    {
    }
}
