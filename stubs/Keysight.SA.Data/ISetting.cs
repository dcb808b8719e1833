// Stand-in for the host platform's data model: ISetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface ISetting
    {
    }
}
