// Stand-in for the host platform's data model: IActiveDatabase (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IActiveDatabase
    {
        double this[string key] { get; set; }
    }
}
