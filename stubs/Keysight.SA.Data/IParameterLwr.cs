// Stand-in for the host platform's data model: IParameterLwr (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IParameterLwr
    {
    }
}
