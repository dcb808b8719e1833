// Stand-in for the host platform's data model: Result (Keysight.SA.Data.FlexCap.Cellular).
namespace Keysight.SA.Data.FlexCap.Cellular
{
    public class Result
    {
    }
}
