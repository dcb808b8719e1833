// Stand-in for the host platform's data model: IContainer (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IContainer
    {
    }
}
