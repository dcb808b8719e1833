// Stand-in for the host platform's data model: Enum_RhoCdma1xev_Disp_DiaplayXAxis (Keysight.SA.Data.Generic).
namespace Keysight.SA.Data.Generic
{
    public class Enum_RhoCdma1xev_Disp_DiaplayXAxis
    {
        public static int HData { get; set; }
        public static int HPilot { get; set; }
        public static int IQChipXAxis { get; set; }
        public static int QPowerXAxis { get; set; }
        public static int SampleNumber { get; set; }
        public static int TService { get; set; }
    }
}
