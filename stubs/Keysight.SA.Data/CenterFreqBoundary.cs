// Stand-in for the host platform's data model: CenterFreqBoundary (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CenterFreqBoundary
    {
    }
}
