// Stand-in for the host platform's data model: IEscOpenShortCalHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IEscOpenShortCalHandler
    {
    }
}
