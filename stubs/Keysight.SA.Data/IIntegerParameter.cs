// Stand-in for the host platform's data model: IIntegerParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IIntegerParameter
    {
    }
}
