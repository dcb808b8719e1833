// Stand-in for the host platform's data model: LossCompMode (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LossCompMode
    {
        Fixed,
        None,
        Table,
        TableBased,
        UserLoss,
    }
}
