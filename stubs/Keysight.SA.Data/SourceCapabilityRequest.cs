// Stand-in for the host platform's data model: SourceCapabilityRequest (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SourceCapabilityRequest
    {
    }
}
