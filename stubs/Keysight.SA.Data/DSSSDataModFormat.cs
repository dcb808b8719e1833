// Stand-in for the host platform's data model: DSSSDataModFormat (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DSSSDataModFormat
    {
    }
}
