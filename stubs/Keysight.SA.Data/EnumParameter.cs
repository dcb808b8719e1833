// Stand-in for the host platform's data model: EnumParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumParameter<T>
    {
    }
}
