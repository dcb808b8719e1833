// Stand-in for the host platform's data model: IAutoManParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IAutoManParameter
    {
    }
}
