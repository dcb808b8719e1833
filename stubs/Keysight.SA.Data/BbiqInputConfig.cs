// Stand-in for the host platform's data model: BbiqInputConfig (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum BbiqInputConfig
    {
        Diff,
        Single,
    }
}
