// Stand-in for the host platform's data model: Enum_BOOL (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Enum_BOOL
    {
    }
}
