// Stand-in for the host platform's data model: ListParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListParameter
    {
    }
}
