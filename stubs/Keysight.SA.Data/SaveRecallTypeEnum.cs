// Stand-in for the host platform's data model: SaveRecallTypeEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SaveRecallTypeEnum
    {
        All,
        Application,
        DevicesReview,
        Instrument,
        MeasLocal,
        None,
        Setup,
        SetupOnly,
    }
}
