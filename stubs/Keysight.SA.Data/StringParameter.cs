// Stand-in for the host platform's data model: StringParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StringParameter
    {
    }
}
