// Stand-in for the host platform's data model: IMccDemodSetting (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMccDemodSetting
    {
    }
}
