// Stand-in for the host platform's data model: ParameterAttributes (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ParameterAttributes
    {
    }
}
