// Stand-in for the host platform's data model: RpgTicksPerRev (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RpgTicksPerRev
    {
    }
}
