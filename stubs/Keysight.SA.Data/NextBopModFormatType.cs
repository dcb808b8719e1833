// Stand-in for the host platform's data model: NextBopModFormatType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NextBopModFormatType
    {
    }
}
