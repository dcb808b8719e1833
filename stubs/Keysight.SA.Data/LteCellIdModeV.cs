// Stand-in for the host platform's data model: LteCellIdModeV (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCellIdModeV
    {
        public static int AutoCellId { get; set; }
        public static int UserDefined { get; set; }
    }
}
