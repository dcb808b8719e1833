// Stand-in for the host platform's data model: ExternalDifReadyDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExternalDifReadyDepInfo
    {
    }
}
