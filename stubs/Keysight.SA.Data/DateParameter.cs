// Stand-in for the host platform's data model: DateParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DateParameter
    {
    }
}
