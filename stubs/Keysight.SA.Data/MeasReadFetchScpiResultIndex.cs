// Stand-in for the host platform's data model: MeasReadFetchScpiResultIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MeasReadFetchScpiResultIndex
    {
        public static int DVBTHAtten { get; set; }
        public static int DVBTHFailedPoints { get; set; }
        public static int DVBTHLeftAtten { get; set; }
        public static int DVBTHRightAtten { get; set; }
        public static int DVBTHSpecMask { get; set; }
        public static int Results { get; set; }
        public static int Self { get; set; }
    }
}
