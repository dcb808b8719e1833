// Stand-in for the host platform's data model: AcpParameterNames (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AcpParameterNames
    {
    }
}
