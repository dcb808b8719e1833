// Stand-in for the host platform's data model: ISystemDataService (BriroDor.InstInterfaces), the
// platform's data container of system-wide settings.
namespace BriroDor.InstInterfaces
{
    public interface ISystemDataService : IDataContainer
    {
        object this[string key] { get; set; }
    }
}
