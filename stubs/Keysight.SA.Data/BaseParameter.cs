// Stand-in for the host platform's data model: BaseParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BaseParameter
    {
    }
}
