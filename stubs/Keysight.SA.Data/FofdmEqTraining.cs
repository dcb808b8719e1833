// Stand-in for the host platform's data model: FofdmEqTraining (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FofdmEqTraining
    {
        public static int Demodulated { get; set; }
        public static int Off { get; set; }
        public static int Pilots { get; set; }
    }
}
