// Stand-in for the host platform's data model: AutoManParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AutoManParameter
    {
    }
}
