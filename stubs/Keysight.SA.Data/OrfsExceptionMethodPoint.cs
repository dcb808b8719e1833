// Stand-in for the host platform's data model: OrfsExceptionMethodPoint (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OrfsExceptionMethodPoint
    {
    }
}
