// Stand-in for the host platform's data model: RadioStd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RadioStd
    {
        public static object Basic { get; set; }
        public static object EDR { get; set; }
        public static object LowEnergy { get; set; }
    }
}
