// Stand-in for the host platform's data model: AnalogOutDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class AnalogOutDepInfo
    {
        public class ActionEngine
        {
        }
    }
}
