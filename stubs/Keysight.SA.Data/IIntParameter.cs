// Stand-in for the host platform's data model: IIntParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IIntParameter : INumericParameter<int>
    {
    }
}
