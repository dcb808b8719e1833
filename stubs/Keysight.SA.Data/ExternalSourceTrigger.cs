// Stand-in for the host platform's data model: ExternalSourceTrigger (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExternalSourceTrigger
    {
    }
}
