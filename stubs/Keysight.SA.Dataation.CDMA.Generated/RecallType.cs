// Stand-in for the host platform's data model: RecallType (Keysight.SA.Dataation.CDMA.Generated),
// the save/recall kind of the CDMA marker arrays; it converts to SaveRecallType by member name.
namespace Keysight.SA.Dataation.CDMA.Generated
{
    public enum RecallType
    {
        NoSettingChecking,
    }
}
