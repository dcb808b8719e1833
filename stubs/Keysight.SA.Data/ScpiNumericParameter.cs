// Stand-in for the host platform's data model: ScpiNumericParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ScpiNumericParameter<T>
    {
    }
}
