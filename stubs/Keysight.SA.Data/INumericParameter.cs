// Stand-in for the host platform's data model: INumericParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface INumericParameter
    {
    }
    public interface INumericParameter<T>
    {
    }
}
