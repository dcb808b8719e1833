// Stand-in for the host platform's data model: GsmLimitMask (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class GsmLimitMask
    {
    }
}
