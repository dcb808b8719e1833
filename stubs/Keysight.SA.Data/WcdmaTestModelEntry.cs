// Stand-in for the host platform's data model: WcdmaTestModelEntry (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WcdmaTestModelEntry
    {
        public class TestModelIdOf3gpp
        {
        }
    }
}
