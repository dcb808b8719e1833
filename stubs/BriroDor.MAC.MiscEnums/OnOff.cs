// Stand-in for the host platform's measurement engines and signal processing: OnOff (BriroDor.MAC.MiscEnums).
namespace BriroDor.MAC.MiscEnums
{
    public class OnOff
    {
        public static object OFF { get; set; }
        public static object ON { get; set; }
        public static object Off { get; set; }
        public static BriroDor.MAC.MiscEnums.OnOff On { get; set; }
        public static object OnOff_OFF { get; set; }
        public static object OnOff_ON { get; set; }
    }
}
