// Stand-in for the host platform's data model: IApplicationInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IApplicationInfo
    {
    }
}
