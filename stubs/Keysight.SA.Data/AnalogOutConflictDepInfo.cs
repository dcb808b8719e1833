// Stand-in for the host platform's data model: AnalogOutConflictDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AnalogOutConflictDepInfo
    {
        public class ActionEngine
        {
        }
    }
}
