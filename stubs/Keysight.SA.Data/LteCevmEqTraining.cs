// Stand-in for the host platform's data model: LteCevmEqTraining (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmEqTraining
    {
        public static int Off { get; set; }
        public static int Rs { get; set; }
        public static int RsD { get; set; }
    }
}
