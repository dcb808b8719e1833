// Stand-in for the host platform's data model: NumericParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NumericParameter<T>
    {
    }
}
