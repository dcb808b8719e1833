// Stand-in for the host platform's data model: LegacyActiveProperty (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LegacyActiveProperty
    {
    }
}
