// Stand-in for the host platform's data model: InputPortDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class InputPortDepInfo
    {
        public InputPortDepInfo(object p0) { }
    }
}
