// Stand-in for the host platform's data model: ExpRepeatParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExpRepeatParameter
    {
        public class ExpRepeat
        {
        }
    }
}
