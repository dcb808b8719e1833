// Stand-in for the host platform's data model: SaveRecallBehaviorTypes (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public enum SaveRecallBehaviorTypes
    {
        Measurement,
        Preset,
    }
}
