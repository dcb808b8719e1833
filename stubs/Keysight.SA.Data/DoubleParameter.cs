// Stand-in for the host platform's data model: DoubleParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DoubleParameter
    {
    }
}
